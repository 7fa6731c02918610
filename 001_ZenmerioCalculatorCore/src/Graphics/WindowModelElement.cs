/*
 * A bordered element that captures a calculator window model once at construction and returns it
 * to children through IGetWindowModel. The expression store is reached through that model.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Graphics
{
	public partial class WindowModelElement : BorderedElement, IWindowModelElement
	{
		private CalculatorWindowModel _WindowModel;

		public WindowModelElement(IElement parent, IGetWindowModel store) : base(parent)
		{
			_WindowModel = store.GetWindowModel();
		}

		public CalculatorWindowModel GetWindowModel() => _WindowModel;

		public UserExpressionStore GetExpressionStore() => this.GetExpressionStoreViaWM();

		/// <summary>
		/// The parent serves as both the layout parent and the source of the window model.
		/// </summary>
		public WindowModelElement(IWindowModelElement parent) : this(parent, parent)
		{
		}
	}
}
