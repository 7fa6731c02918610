/*
 * Defines the base type for handlers of typed text keys, plus a set of ready-made handlers.
 * InsertToken and Calculator are single static instances shared by every caller, each with an
 * empty special-case table. ImplicitFunction and Inequality each build a new
 * InsertTokenExternalTextKeypressHandler on every call, with certain keys mapped to special
 * commands.
 */
using Zenmerio.Common.Commands;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Actions {
    public abstract class ExternalTextKeypressHandler {
        public abstract bool TryHandleTextKeypress(IAction keypress, IActionContext target);
    }

    public static class ExternalTextKeypressHandlers {
        private static ExternalTextKeypressHandler insertToken = new InsertTokenExternalTextKeypressHandler(
            new Dictionary<string, IGenericCommand>());
        /// <summary>
        /// SpecialCases is a settable public property, so changing it on this shared instance
        /// affects every user of InsertToken.
        /// </summary>
        public static ExternalTextKeypressHandler InsertToken{get{ return insertToken; }}

        public static ExternalTextKeypressHandler ImplicitFunction() {
            IGenericCommand cmd = CalculatorCommands.MoveCursorAfterEqualsAndClearRightSide();
            return new InsertTokenExternalTextKeypressHandler(new Dictionary<string, IGenericCommand> {
                {"=", cmd}
            });
        }

        public static ExternalTextKeypressHandler Inequality() {
            Dictionary<string, IGenericCommand> dict = new Dictionary<string, IGenericCommand>();
            List<string> strings = new List<string>();
            strings.Add("<");
            strings.Add(">");
            strings.Add("≤");
            strings.Add("≥");
            foreach(string str in strings) {
                dict.Add(str, CalculatorCommands.ChangeRelation(str));
            }
            // Here "<", ">", "≤" and "≥" each set the relation to that symbol, and "=" makes the
            // current inequality non-strict instead of being inserted as text.
            dict.Add("=", CalculatorCommands.MakeInequalityNonStrict());
            return new InsertTokenExternalTextKeypressHandler(dict);
        }

        private static ExternalTextKeypressHandler calculator =
            new CalculatorInsertTokenExternalKeypressHandler(new Dictionary<string, IGenericCommand>());
        public static ExternalTextKeypressHandler Calculator{get{ return calculator; }}
    }
}
