/*
 * Walks a calculator expression parse tree and builds an unevaluated IWrapper tree. Numbers become
 * number wrappers, operators and named functions become function wrappers holding their argument
 * wrappers, lists become list wrappers, and variables stay symbolic. Nothing is computed, so the
 * result keeps the structure of the expression. Number text is read with the Deserialization
 * numeric strategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class NonEvaluatingParserVisitor : FunctionDependentParserVisitor<IWrapper> {
        public NonEvaluatingParserVisitor() {
        }

        private NumericalWrapperStrategy MyNumericalWrapperStrategy {
            get {
                return NumericalWrapperStrategies.Deserialization;
            }
        }

        /// <summary>
        /// A FormatException from the strategy is rethrown as CalculatorParserException, keeping
        /// the original as the inner exception.
        /// </summary>
        protected IWrapper _ParseGenericNumber(ParserRuleContext context) {
            try {
                return MyNumericalWrapperStrategy.Parse(context);
            }
            catch (FormatException e) {
                throw new CalculatorParserException(" Programmer error.  Please report!", e);
            }
        }

        public override IWrapper VisitEExpr(CalculatorExpressionParser.EExprContext context) {
            // The node's whole text, for example "1.5E3", goes to the numeric strategy as one
            // string.
            return _ParseGenericNumber(context);
        }

        ///I want to be careful with negative signs, since they can either be unary or binary operators
        public override IWrapper VisitNegation(CalculatorExpressionParser.NegationContext context) {
            // The operand is built first and then wrapped by Negate, which keeps unary minus apart
            // from binary subtraction, handled through BinOp.
            return FunctionWrappers.Negate(context.negationExpr().Accept(this));
        }

        protected override Func<IWrapper, IWrapper, IWrapper> BinOp(Func<IWrapperFunction> f) {
            // f is called each time the lambda runs, so every binary node gets the function object
            // f produces at that moment.
            return (w1, w2) => FunctionWrappers.FromFunctionAndArgs(f(), w1, w2);
        }

        protected override IWrapper HandleFunctionCall(
                string functionName,
                IEnumerable<IWrapper> userParams
                ) {
            // A name that FunctionLookups cannot resolve throws BreakingException instead of
            // producing a wrapper.
            IWrapperFunction f = FunctionLookups.FunctionNamed(functionName);
            if (f == null) {
                throw new BreakingException();
            }
            else {
                return FunctionWrappers.FromFunctionAndArgs(
                        f, userParams.ToArray()
                        );
            }
        }

        protected override IWrapper HandleListContent(IEnumerable<IWrapper> userParams) {
            return ListWrappers.FromArgs(userParams.ToArray());
        }

        public override IWrapper VisitVariable(CalculatorExpressionParser.VariableContext context) {
            return Wrappers.Variable(context.GetText());
        }

        public override IWrapper VisitTerminal(ITerminalNode node) {
            // Terminals that already carry a calculator wrapper return it as is; only the others
            // are read as numbers.
            IWrapper getCalculatorToken = node.GetIWrapper();
            if (getCalculatorToken != null) {
                return getCalculatorToken;
            }
            // This is the same strategy that Deserialization points to.
            IWrapper parsed = NumericalWrapperStrategies.BigIntExceptExponentialNotation.Parse(node);
            return parsed;
        }
    }
}
