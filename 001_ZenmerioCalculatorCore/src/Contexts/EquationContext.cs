/*
 * Editing context for one user equation, which supplies the expression being edited, the binding
 * table, clear and deletion strategies, title and requirements. New constructs the context, then
 * Initialize assigns Equation before base.Initialize and StartHelp. StartHelp reads the equation's
 * variable names. Each change to the expression posts CurrentExpressionChanged with the equation.
 * The Clear+Save button clears input and posts ClearExpressionInput. SaveToTable writes back all
 * user equations of the equation's tab mode through the expression store.
 */
using System;
using System.Linq;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.Expressions;

using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	partial class EquationContext : EditableExpressionContext, ISave
	{
		public static EquationContext New(IGetWindowModel getModel, UserEquation equation)
		{
			var rval = new EquationContext(getModel);
			rval.Initialize(equation);
			return rval;
		}
		void Initialize(UserEquation equation)
		{
			// Must precede StartHelp, which dereferences Equation.
			Equation = equation;
			base.Initialize();
			StartHelp();
		}
		protected EquationContext(IGetWindowModel model)
			: base(model)	{ }

		public override Color GetBackgroundColor()
		{
			return Color.Black;
		}
        protected override string GetEnterKeypressHelpText()
        {
            return "Right paren if needed; otherwise save";
        }
		public void StartHelp()
		{
			// The typing intro is built from the equation's variable names.
			var names = Equation.VariableNames.ToArray();
			HelpManager.AddTypingIntro(names);
		}
		public override ICalculatorBindingTable GetCalculatorBindingTable()
		{
			var equation = Equation;
			// With no equation, no binding table is returned. Implicit functions and inequalities
			// get dedicated tables, and any other type falls back to the base table.
			if (equation == null)
			{
				return null;
			}
			switch (equation.EquationsTabType)
			{
				case UserExpressionType.Implicit_Function:
					return CalculatorBindingTables.ImplicitFunction;
				case UserExpressionType.Inequality:
					return CalculatorBindingTables.Inequality;
				default:
					return base.GetCalculatorBindingTable();
			}
		}
        public override void RightButtonPressed()
        {
            // The clear command runs and updates first; the notification is posted afterwards with
            // this context as sender.
            CalculatorCommands.Clear.ExecuteAndUpdate(this, null);
            WJNotificationCenter.DefaultCenter.Post(
                NotificationKey.ClearExpressionInput, this);
        }
		public override TokenExpression GetOrCreateTokenExpression()
		{
			// Returns the equation's own expression instead of the base's new empty one;
			// GetInitialTokenExpression then places its cursor.
			return Equation.Expression;
		}
     	public override bool CanUpdatePiKey()
		{
			// Unlike the base default of false, this asks the keyboard element; with no updateable
			// element the answer is false.
			return GetUpdateableKeyboardElement()?.CanUpdatePiKey() ?? false;
		}
		public void SaveToTable()
		{
			// Every user equation of this tab mode is saved, not only this one.
			var equationsTabMode = Equation.MyEquationsTabMode;
			GetExpressionStore().SaveUserEquationsOfType(equationsTabMode, GetWindowModel());
		}
        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return CalculatorAppEnvironment.GetPlatformCalculatorApp().EquationScreenAdPositioningStrategy();
        }
		protected override Func<IExpressionUIState, TokenExpression, IExpressionUIState> GetCustomConvert()
		{
			return (recycleMe, te) =>
			{
				// Each token expression is converted with the UserEquation factory, passing along
				// the state offered for recycling.
				var rval = ExpressionUIStateFactories.UserEquation(Equation).FromToken(te, this, true, recycleMe: recycleMe);
				return rval;
			};
		}
        public override Requirements LocalMetRequirements
        {
            get
            {
                var result = base.LocalMetRequirements;
                // Only a one-variable equation adds the one-variable requirement; other counts
                // keep the base requirements unchanged.
                switch (Equation.NVariables)
                {
                    case 1:
                        result.Add(RequirementKeys.OneVarableRequirementKey);
                    break;
                }
                return result;
            }
        }
        public override void OnPause()
        {
            // Leaving a Constants equation makes the parent screen do a major reload on its next
            // resume; this is skipped when no parent is found. base.OnPause runs in every case.
            if (Equation.EquationsTabType == UserExpressionType.Constants)
            {
                this.GetParentScreenContext(true)?.ForceMajorReloadNextResume();
            }
            base.OnPause();
        }
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var equation = Equation;
            var strings = equation.GetEditorContextTitles();
            var x = "Clear+Save";
            // Equations with editable titles get an editable title bar; others get buttons built
            // from their editor titles. Both use Clear+Save as the right button label.
            return equation is IEditableTitle editable
                ? TitleBarInfos.Editable(editable, x, null)
                : TitleBarInfos.WithButtons(strings, x, null);
        }
        protected override IElement CreateElement()
        {
            return new Graphics.EquationElement(null, this);
        }
        protected override Action GetCoreCallback()
        {
            return () =>
            {
                // Equation is read when the callback runs, not when it is created.
                var equation = Equation;
                WJNotificationCenter.DefaultCenter.Post(
                    NotificationKey.CurrentExpressionChanged,
                    this, equation);
            };
        }
        public override DeletionStrategy GetDeletionStrategy()
        {
            // Two-sided equations use the relation deletion strategy; all others use the default.
            if (Equation.IsTwoSided())
            {
                return DeletionStrategies.Relation;
            }
            return DeletionStrategies.Default;
        }
        public override ClearStrategy GetClearStrategy()
        {
            return Equation.GetClearStrategy();
        }
		public override IRightParenKeyUpdater GetRightParenKeyUpdater()
		{
			// Read by the base's UpdateEqualsRightParenKey and BitmapPathsToLoad.
			return RightParenKeyUpdaters.Equation;
		}
	}
}
