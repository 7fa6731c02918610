/*
 * Turns a token expression into a LaTeX string by parsing it and visiting the ANTLR parse tree.
 * Division, addition, subtraction, powers and negation wrap their operands in braces so LaTeX
 * groups them. Parentheses are kept as typed, and every other rule simply concatenates its
 * children, with terminals contributing their human display string. One shared instance is exposed
 * through Factory, and the visitor keeps no state between calls.
 */
using Antlr;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.ViewModelFactories

{
    public class LatexFactory : CalculatorExpressionParserBaseVisitor<string>
    {
        public static LatexFactory Factory { get; } = new LatexFactory();
        public string GetLatex(TokenExpression te)
        {
            var tree = te.ParseOutcome().MainExprContext;
            // A parse outcome without a main expression context produces an empty string instead
            // of null.
            var ret = tree?.Accept(this) ?? "";

            return ret;
        }

        public override string VisitPowExpr([Antlr4.Runtime.Misc.NotNull] CalculatorExpressionParser.PowExprContext context)
        { 
            return base.VisitPowExpr(context);
        }

        public override string VisitTerminal(Antlr4.Runtime.Tree.ITerminalNode node)
        {
            return node.AntlrSymbol().DisplayStringForHumans;
        }
        private string ApplyOperator(string left, string right, string op)
        {
            return WrapInBraces(left) + op + WrapInBraces(right);
        }

        private string WrapInBraces(string input)
        {
            return "{" + input + "}";
        }

        public override string VisitChildren(IRuleNode node)
        {
            string result = "";

            foreach (var child in node.GetChildren())
            {
                string childResult = child.Accept(this);
                result += childResult;
            }

            return result;
        }

        public override string VisitDivision(CalculatorExpressionParser.DivisionContext context)
        {
            var dividend = context.multDivExpr().Accept(this);
            var divisor = context.negationExpr().Accept(this);
            // For example, 1/2 becomes \frac{1}{2}: the parser's left operand is the dividend and
            // the right operand is the divisor.
            return @"\frac" + WrapInBraces(dividend) + WrapInBraces(divisor);
        }

        public override string VisitAddition(CalculatorExpressionParser.AdditionContext context)
        {
            var augend = context.addSubtractExpr().Accept(this);
            var addend = context.multDivExpr().Accept(this);
            // Braces around both operands keep nested results grouped; for operands rendering as
            // a, b and c, a+b+c gives {{a}+{b}}+{c}.
            return WrapInBraces(augend) + "+" + WrapInBraces(addend);
        }

        public override string VisitSubtraction(CalculatorExpressionParser.SubtractionContext context)
        {
            var minuend = context.addSubtractExpr().Accept(this);
            var subtrahend = context.multDivExpr().Accept(this);
            return WrapInBraces(minuend) + "-" + WrapInBraces(subtrahend);
        }

        public override string VisitPowRaise(CalculatorExpressionParser.PowRaiseContext context)
        {
            var left = context.powExpr().Accept(this);
            var right = context.negationExpr().Accept(this);
            return WrapInBraces(left) + "^" + WrapInBraces(right);
        }

        public override string VisitParens(CalculatorExpressionParser.ParensContext context)
        {
            var inner = context.addSubtractExpr().Accept(this);
            // The parentheses stay literal, and the inner expression is not braced because the
            // parentheses already group it.
            return "(" + inner + ")";
        }

        public override string VisitNegation(CalculatorExpressionParser.NegationContext context)
        {
            var inner = context.negationExpr().Accept(this);
            return "-" + WrapInBraces(inner);
        }

    }
}
