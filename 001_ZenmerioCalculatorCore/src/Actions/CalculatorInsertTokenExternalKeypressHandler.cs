/*
 * Calculator-specific handling of typed text keys, layered on the generic token-inserting handler.
 * For the binary operators +, *, ^ and /, it first calls InsertAns(true) on the calculator context
 * and then lets the base handler insert the key. For -, it checks whether the current expression
 * is a single minus or subtract token; if so, it calls InsertAns(false) instead of inserting
 * another minus. Every other key goes straight to the base handler.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Actions {
    class CalculatorInsertTokenExternalKeypressHandler : InsertTokenExternalTextKeypressHandler {
        public CalculatorInsertTokenExternalKeypressHandler(
            Dictionary<string, IGenericCommand> commands) : base(commands)
        {
        }

        public override bool TryHandleTextKeypress(IAction action, IActionContext target) {
            string key = (action as KeyAction).Key.Name;

            // Targets other than CalculatorContext are left untouched, yet the method still
            // returns true. The base handler's result is ignored throughout, so this handler
            // always reports the key as handled.
            if (target is CalculatorContext calc) {
                switch (key) {
                    case "+":
                    case "*":
                    case "^":
                    case "/":
                        calc.InsertAns(true);
                        base.TryHandleTextKeypress(action, target);
                        break;
                    case "-":
                        bool handled = false;
                        TokenExpressionGenericPropertyStore store = calc.GetCurrentExpression();
                        TokenExpression te = store?.Value;
                        // A null store or expression, or any expression other than one lone minus
                        // or subtract token, falls through to a normal insert. store.Notify is
                        // called only on this path.
                        if (te != null && te.Count == 1 && te[0].IsMinusSignOrSubtract(true)) {
                            calc.InsertAns(false);
                            handled = true;
                            store.Notify();
                        }
                        if (!handled) {
                            base.TryHandleTextKeypress(action, target);
                        }
                        break;
                    default:
                        base.TryHandleTextKeypress(action, target);
                        break;
                }
            }
            return true;
        }
    }
}
