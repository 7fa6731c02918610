/*
 * Turns a parsed main expression into either an evaluation function, through GenericParserVisitor
 * bound to an EvaluationContext, or an unevaluated wrapper, through NonEvaluatingParserVisitor.
 * Each call builds a new visitor, and the tree's Accept drives it.
 */
using System;
using Antlr;
using Antlr4.Runtime.Tree;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Antlr.CalculatorExpressionParser;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    static class MainExprContextAdditions
    {
        public static Func<IEvaluationParameter, IWrapper>
            ToEvaluationFunction(
            this MainExprContext exprContext, EvaluationContext evalContext)
        {
            IParseTreeVisitor<Func<IEvaluationParameter, IWrapper>> visitor =
                new GenericParserVisitor(evalContext);

            return exprContext.Accept(visitor);
        }

        public static IWrapper ToUnevaluatedWrapper(this MainExprContext exprContext)
        {
            var visitor = new NonEvaluatingParserVisitor();

            return exprContext.Accept(visitor);
        }
    }
}
