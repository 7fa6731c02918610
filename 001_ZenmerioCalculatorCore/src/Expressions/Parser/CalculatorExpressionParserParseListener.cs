using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using System;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    /// <summary>
    /// A type of ParseTreeListener used in parsing CalculatorExpression. It tracks an indentation prefix as the parsing proceeds.
    /// 
    /// Do not use this listener unless debugging or developing in this voume.
    /// </summary>
    internal class CalculatorExpressionParserParseListener : IParseTreeListener
    {
        public string Prefix
        {
            get;
            set;
        }

        public static string ShortName(ParserRuleContext ctx)
        {
            string fullString = ctx.GetType().ToString();
            int index = fullString.LastIndexOf("+");
            string result = fullString.Substring(index + 1);
            return result;
        }

        public void EnterEveryRule(ParserRuleContext ctx)
        {
            string prefix = Prefix;
            // Each rule adds two spaces and its exit removes two. Prefix must not be null when an
            // exit occurs, or Substring throws.
            Prefix = Prefix + "  ";
        }

        public void ExitEveryRule(ParserRuleContext ctx)
        {
            Prefix = Prefix.Substring(2);
        }

        public void VisitErrorNode(IErrorNode node)
        {
            
        }

        public void VisitTerminal(ITerminalNode node)
        {
            
        }
    }
}
