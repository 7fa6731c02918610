/*
 * Opens a modal expression editor that asks for one number, showing the typed expression after the
 * Directions text. Pressing Enter maps to CloseOK, which evaluates the expression to a double,
 * passes it to the OK callback and pops the screen. Instances come from New, which runs Initialize
 * and then sets Directions, OK and Cancel. CreateElement passes the same three values to the
 * element it builds.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

using System;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal partial class DoubleInputModalScreenContext : EditableExpressionContext, ICloseOKContext
	{

		public static DoubleInputModalScreenContext New(IScreenContextParent parent, IGetWindowModel getStore, string directions, Action<double> ok, Action cancel)
		{
			// The constructor is protected, so callers go through this factory.
			var answer = new DoubleInputModalScreenContext(getStore);
			answer.Initialize();
			answer.Directions = directions;
			answer.OK = ok;
			answer.Cancel = cancel;
			return answer;
		}

		protected DoubleInputModalScreenContext(IGetWindowModel getStore) : base(getStore)
		{
		}

		/// <summary>
		/// The text shown before the typed value.
		/// </summary>
		public string Directions { get; set; }

		/// <summary>
		/// Gets the value when the user confirms; Cancel runs when the user backs out.
		/// </summary>
		public Action<double> OK { get; set; }
		public Action Cancel { get; set; }

		public void CloseOK()
		{
			// The current expression is evaluated with this context, and its DoublePayload is
			// taken as the result.
			var doubleValue = GetCurrentExpression().Value.
				Evaluate(this, null, null, null).DoublePayload;
			OK(doubleValue);
			// If a pop is already under way, a second one is avoided.
			if (!IsPopping)
			{
				this.Pop();
			}
		}


		protected virtual Zenmerio.Calculator.Core.Expressions.ExpressionUIStateFactory GetFactory()
		{
			// Directions is the prefix and the suffix is empty. Subclasses can override this to
			// change how tokens are shown.
			return ExpressionUIStateFactories.PrefixAndSuffix(Directions, "", false);
		}

		protected override Func<IExpressionUIState, TokenExpression, IExpressionUIState> GetCustomConvert()
		{
			// Each conversion calls GetFactory again and passes the previous UI state as
			// recycleMe.
			return (recycleMe, te) => GetFactory().FromToken(te, this, true, null, recycleMe);
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			// A null result means this modal supplies no title bar info.
			return null;
		}
		protected override IElement CreateElement()
		{
			return DoubleInputModalElements.Create(this, Directions, OK, Cancel);
		}
		public override IRightParenKeyUpdater GetRightParenKeyUpdater()
		{
			return RightParenKeyUpdaters.None;
		}

		public override IGenericCommand GetEnterKeypressCommand()
		{
			// Enter confirms the value through CloseOK.
			return CommonCommands.CloseOK;
		}
	}
}
