/*
 * Handles the calculator's evaluate key. If the current expression has an unmatched open paren, it
 * inserts a close paren at the cursor; otherwise it evaluates the expression, announces the
 * result, adds it to history, trims history to the display limit and clears the input. The really
 * flag separates a dry run, which only reports whether the command applies, from the run that
 * changes state. An empty expression returns false either way. The recents update and easter-egg
 * checks come before the really check.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	internal partial class EvaluateOrInsertCloseParenCommand : CommandBase<CalculatorContext>
	{
        private void HackPlayAccessibilityAnnouncement(IGetWindowModel context, TokenExpression te, IWrapper output)
        { //Plays a screen reader announcement of the evaluated result
            if (WJOperatingSystem.Current.ShouldDealWithAccessibility()) 
            {
                var super = ExpressionUIStateFactories.CalculatorTopLevel;
                var funcOutput = ExpressionUIStateWrapperFactories.CalculatorDisplayAnswer;

                // The raw output is converted through the output form the window model picks for
                // te, then wrapped by the display-answer factory.
                var output2 = context.GetOutputFormViaWM(te).F1(null, output);

                var calcElem = super.FromToken(te, context, true, null, null);
                var output3 = funcOutput.FromWrapper(output2, context);

                AccessibilityInfo ai = CalculatorAccessibilityInfos.Equation(calcElem, output3);

                WJOperatingSystem.Current.MakeAccessibilityAnnouncement(ai.GetAccessibilityLabel());
            }
        }

		public EvaluateOrInsertCloseParenCommand ()
		{
		}

		/// <summary>
		/// Typed and entered, these expressions turn on the developer options or start the
		/// stress test before the usual close-paren or evaluation runs.
		/// </summary>
		private const string DeveloperOptionsEasterEgg = "666/0";
		private const string StressTestEasterEgg = "6666/0";

		#region implemented abstract members of CommandBase

		public override bool DoExecute (CalculatorContext context, object data, bool really)
		{
			var te = context.GetCurrentExpression ().Value;
			// Returning here skips everything below, including the closing Notify.
			if (te.IsEmpty) {
				return false;
			}
            GlobalCalculatorSettings.G.UpdateRecents(te, true);
            // The expression's display string is compared with the two constants; this runs
            // whether or not really is set.
            if (te.GetDisplayString () == DeveloperOptionsEasterEgg) {
                GlobalCalculatorSettings.G.DeveloperOptionsEnabled = true;
			}
			if (te.GetDisplayString () == StressTestEasterEgg) {
				WJNotificationCenter.DefaultCenter.Post ("StressTest", this, null, false);
			}
		
			// Here the key acts as a close paren instead of evaluating: for "2*(3+4", a ")" is
			// inserted at the cursor and the expression stays in the input.
			if (te.HasUnmatchedOpenParen ()) {
				if (really) {
					te.InsertTokenAtCursorPosition (CalculatorTokens.CreateCloseParenToken ());
				}
			} else {
				if (context != null) {
					if (really) {
                        var calc = context as CalculatorContext;
                        if (calc != null) {
                            calc.PreEvaluationAnsHack();
                        }

						var ctx = EvaluationContexts.NullComplaining (context, null, true); //Use a NULL variable stack.
                        ctx.NumberStrategy = (context as IGetWindowModel).GetNumericalWrapperStrategyViaWM();
                        ctx.HackNumericalWrapperStrategy(context, te);
						// All strategy settings go onto ctx before Evaluate reads it.
						ctx.RequireThatOutputBeFreshObject = true;

						var output = te.Evaluate (ctx) as IWrapper;
                        var output2 = context.ResolveOutputViaWM(output, te);
                        
						// Since context is already typed CalculatorContext, the as cast above
						// cannot fail for a non-null context, so calc is non-null here.
						var hist = calc.History.HistoryStore;
						var item = new CalculatorHistoryEntry (te, output2);
                        HackPlayAccessibilityAnnouncement(calc, te, output2);

						hist.Add (item);
						int MAX_HISTORY_COUNT = AppEnvironment.MaxDisplayHistorySize;
						// Oldest entries are dropped from the front: with a limit of 50 and 53
						// entries, extra is 3 and the first three are removed before a single
						// Notify.
						var extra = hist.Value.Count - MAX_HISTORY_COUNT;
						if (extra > 0) {
							hist.RemoveFirst (extra);
						}

						hist.Notify ();

						// A new empty expression replaces the input, so the next key press starts
						// a fresh entry.
						calc.GetCurrentExpression ().Value = new TokenExpression ();


                    }
				}
			}
			if (really) { //Even if the evaluation failed.
				context.GetCurrentExpression ().Notify ();
			}
			return true;
		}

		public override UndoHandling GetUndoHandling (IActionContext target)
		{
			return UndoHandlings.Snapshot;
		}
		#endregion
	}
}
