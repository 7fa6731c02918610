/*
 * Represents a named variable as a text token whose text is the name; it reports the VARIABLE
 * token type and dispatches to the visitor's overload for variables.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using JetBrains.Annotations;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class VariableToken : TreeTextToken
    {
        protected VariableToken()
        {
        }

        public VariableToken([NotNull] String variableName) : base(variableName)
        {
            
        }

        public override TreeTokenType TokenType => TreeTokenType.VARIABLE;

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Clones through CalculatorTokens.CreateVariableToken with the same name rather than
        /// copying fields.
        /// </summary>
        public override ITreeToken Clone()
        {
            return CalculatorTokens.CreateVariableToken(Text);
        }

        public override int EncodingWantsSpaceAfter()
        {
            return 1;
        }

        public String VariableName => Text;
    }
}
