/*
 * Merges runs of adjacent string tokens into one text, decodes it into tokens with
 * TokenExpression.Decode, and splices those tokens back among the non-string tokens in order. If
 * any run fails to decode, the input expression is returned unchanged. A
 * ParseInfoForHumansBuilderVisitor visits each decoded result and supplies the text returned
 * through infoForHumans. The debug break count is raised on entry and lowered on each return path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.StringStrategies {
    internal class TryLex : ExpressionStringHandling {
        public TryLex() {

        }

        /// <summary>
        /// Empty or whitespace-only text adds nothing and reports success. On a decode error
        /// nothing is added or visited, and false is returned.
        /// </summary>
        bool FlushString(TokenExpression expression, string s, ParseInfoForHumansBuilderVisitor visitor) {
            if (!String.IsNullOrWhiteSpace(s)) {
                List<string> errors = new List<string>();
                var token = TokenExpression.Decode(s, errors);
                if (errors.Count>0) {
                    return false;
                }
                token.Accept(visitor);
                expression.AddAll(token);
                return true;
            }
            return true;
        }

        public override TokenExpression HandleStrings(TokenExpression expression, out string infoForHumans) {

            ParseInfoForHumansBuilderVisitor visitor = new ParseInfoForHumansBuilderVisitor();
            CommonDebug.IncrementBreakCount();
            if(!expression.Any(token => token.IsString())) {
                infoForHumans = visitor.Info;
                CommonDebug.DecrementBreakCount();
                return expression;
            }
            bool success = true;
            TokenExpression modifiedExpression = new TokenExpression();
            string builderString = "";
            // For the tokens "s","i","n" followed by a non-string token, the run "sin" is decoded
            // and appended before that token.
            foreach (var token in expression) {
                if (token.IsString()) {
                    builderString += token.GetStringPayload();
                    continue;
                }
                
                success = FlushString(modifiedExpression, builderString, visitor);
                if (!success) {
                    // The visitor keeps what earlier runs added, so infoForHumans may still
                    // describe them even though the original expression is returned.
                    modifiedExpression = expression;
                    break;
                }
                builderString = "";
                modifiedExpression.Add(token);
            }
            // Flushes a run of string tokens at the end of the expression; skipped after an
            // earlier failure, which has already restored the original.
            if ((success && !FlushString(modifiedExpression, builderString, visitor))) {
                modifiedExpression = expression;
            }

            infoForHumans = visitor.Info;
            CommonDebug.DecrementBreakCount();
            return modifiedExpression;




        }

    }
}
