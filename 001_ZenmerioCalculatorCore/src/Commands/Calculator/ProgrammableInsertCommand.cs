/*
 * Inserts the tokens parsed from a stored programming string at the cursor of the current
 * expression. It then moves the cursor left either a set number of times or a number worked out
 * from the inserted tokens. The string is exposed through IProgrammable, and the undo handling is
 * a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class ProgrammableInsertCommand : CommandBase<ICurrentExpressionContext>, IProgrammable
    {
        /// <summary>
        /// -1 means the move count is worked out after inserting; any other value is the exact
        /// number of left moves, and 0 or less leaves the cursor after the inserted tokens.
        /// </summary>
        public int CursorMoveCountOverride { get; set; }

        public ProgrammableInsertCommand(string programmingString, int cursorMoveCountOverride = -1)
        {
            ProgrammingString = programmingString;
            CursorMoveCountOverride = cursorMoveCountOverride;
        }

        public string ProgrammingString { get; set; }

        /// <summary>
        /// Only inserts containing a parenthesis are considered. These are evaluated on their own
        /// as an expression, with the debug break count raised around the evaluation, and an error
        /// result means the cursor is moved left.
        /// </summary>
        private bool ShouldMoveCursorLeft(List<ITreeToken> tokens, ICurrentExpressionContext context)
        {
            bool result = false;
            if (tokens.Any(tkn => tkn.GetDisplayString().ContainsInvariant("(") || tkn.GetDisplayString().ContainsInvariant(")")))
            {
                TokenExpression exp = new TokenExpression(tokens);
                CommonDebug.IncrementBreakCount();
                IWrapper wrapper = exp.Evaluate(context);
                CommonDebug.DecrementBreakCount();
                result = wrapper.IsError();
            }
            return result;
        }

        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            if (really)
            {
                string text = ProgrammingString;
                TokenExpressionGenericPropertyStore current =
                    context.GetCurrentExpression();
                var tokens = current.Value;
                // An empty parse inserts nothing and skips the notification, but the command still
                // reports success.
                var inserts = text.ParsedFileString().ToList();
                int insertsCount = inserts.Count();
                if (insertsCount > 0)
                {
                    int c = CursorMoveCountOverride;
                    foreach (var insert in inserts)
                    {
                        tokens.InsertTokenAtCursorPosition(insert);
                    }

                    // For three inserted tokens whose evaluation gives an error, c becomes 2, so
                    // MoveCursorLeft is called twice; a successful evaluation leaves c at -1 and
                    // the loop does not run.
                    if (c == -1 && ShouldMoveCursorLeft(inserts, context))
                    {
                        c = insertsCount - 1;
                    }

                    for (int i = 0; i < c; ++i)
                    {
                        current.MoveCursorLeft(true, false);
                    }
                    current.Notify();
                }
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
