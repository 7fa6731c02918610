/*
 * Wraps a piece of text as an IAction value, kept in a settable Text property that the constructor
 * fills.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Actions
{
	public class SystemKeyboardInsertTextKeyPress:IAction
	{
		public SystemKeyboardInsertTextKeyPress (string text)
		{
			Text = text;
		}
		public string Text
		{
			get;
			set;
		}
	}
}
