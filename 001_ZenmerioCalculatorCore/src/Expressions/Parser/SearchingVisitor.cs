/*
 * Base for parse-tree visitors that answer whether something occurs in an expression. Results
 * combine with OR across binary operators, aggregated children and function arguments. A function
 * call is true if any argument is true; otherwise HandleAtomicFunction decides from the function's
 * name. Null nodes give false, and list content throws BreakingException.
 */
using Antlr;
using Antlr4.Runtime.Misc;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal abstract class SearchingVisitor : FunctionDependentParserVisitor<bool>
    {
        public SearchingVisitor() { }
        public abstract bool HandleAtomicFunction(string functionName);

        public override bool VisitNull(CalculatorExpressionParser.NullContext context)
        {
            return false;
        }


        protected override bool HandleListContent(IEnumerable<bool> userParams)
        {
            throw new BreakingException();
        }

        protected override bool AggregateResult(bool aggregate, bool nextResult)
        {
            return aggregate || nextResult;
        }

        /// <summary>
        /// Arguments are checked first. In f(g(x)), a match on g returns true without asking about
        /// f.
        /// </summary>
        protected override bool HandleFunctionCall(string functionName, IEnumerable<bool> userParams)
        {
            foreach (var child in userParams)
            {
                if (child)
                {
                    return true;
                }
            }
            return HandleAtomicFunction(functionName);
        }

        protected override System.Func<bool, bool, bool> BinOp(Func<IWrapperFunction> f)
        {
            // Only the operands decide the result; the operator function f is never called.
            return (x,y) => x || y;
        }
    }
}
