/*
 * Output-form function whose display name is "To MixedNumber".
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions
{
	public class ToMixedNumber : OutputFormFunction
	{
		public override string FunctionName
		{
			get { return "To MixedNumber"; }
		}
	}
}
