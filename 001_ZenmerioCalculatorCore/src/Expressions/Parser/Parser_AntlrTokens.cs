using Antlr4.Runtime;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class AntlrCalculatorToken : AntlrToken, IToken {
        public AntlrCalculatorToken(IAntlrConvertable treeToken) {
            TreeToken = treeToken;
        }

        public override IWrapper GetWrapper() {
            // Returns null when the wrapped token is not an IWrapper.
            return TreeToken as IWrapper;
        }

        public override string DisplayStringForHumans {
            get {
                // Falls back to Text when the token is not an ITreeToken or its display string is
                // null.
                return (TreeToken as ITreeToken)?.GetDisplayString() ?? Text;
            }
        }

        private IAntlrConvertable TreeToken { get; set; }

        public string Text {
            get {
                return TreeToken.GetAntlrString();
            }
        }

        public int Type {
            get {
                // The enum value is cast directly, so TokenType numbers must line up with the
                // grammar's token types.
                return (int)TreeToken.TokenType;
            }
        }

        public override void Accept(AntlrTokenVisitor visitor) {
            visitor.Visit(this);
        }
    }

    internal class AntlrNumberToken : AntlrToken, IToken {
        /// <summary>
        /// Every instance reports this one token type, whatever its text.
        /// </summary>
        private const int NumberTokenType = 18;

        public string Text { get; set; }

        public int Type {
            get {
                return NumberTokenType;
            }
        }

        public AntlrNumberToken(string text) {
            Text = text;
        }

        public override string DisplayStringForHumans {
            get {
                return Text;
            }
        }

        public override IWrapper GetWrapper() {
            // The text is parsed again on each call; the result is not cached.
            return Text.ParseRealComplexOrBigInt();
        }

        public override void Accept(AntlrTokenVisitor visitor) {
            visitor.Visit(this);
        }
    }

    internal abstract class AntlrToken : IGetWrapper {
        protected AntlrToken() {
        }

        public abstract IWrapper GetWrapper();

        public abstract string DisplayStringForHumans { get; }

        public abstract void Accept(AntlrTokenVisitor visitor);

        public int Line {
            get {
                return 1;
            }
        }

        public int Column { get; set; }

        /// <summary>
        /// Channel 0 is ANTLR's default channel, so token streams reading that channel see these
        /// tokens.
        /// </summary>
        public int Channel {
            get {
                return 0;
            }
        }

        public int TokenIndex { get; set; }

        /// <summary>
        /// -1 start and stop indexes mean the token has no character range in an input stream.
        /// </summary>
        public int StartIndex {
            get {
                return -1;
            }
        }

        public int StopIndex {
            get {
                return -1;
            }
        }

        public ITokenSource TokenSource { get; set; }

        public ICharStream InputStream { get; set; }
    }

    internal static class AntlrTokenAdditions {
        /// <summary>
        /// Accept calls the visitor overload for the token's concrete type, and the visitor keeps
        /// the result.
        /// </summary>
        public static AntlrFunctionTokenDisplayType GetFunctionDisplayType(this AntlrToken token) {
            AntlrTokenDisplayTypeVisitor visitor = new AntlrTokenDisplayTypeVisitor();
            token.Accept(visitor);
            return visitor.GetResult();
        }
    }

    internal class AntlrTokenDisplayTypeVisitor : AntlrTokenVisitor {
        private AntlrFunctionTokenDisplayType _Result { get; set; }

        public AntlrFunctionTokenDisplayType GetResult() {
            return _Result;
        }

        public AntlrTokenDisplayTypeVisitor() {
        }

        public override void Visit(AntlrNumberToken token) {
            _Result = AntlrFunctionTokenDisplayType.Other;
        }

        public override void Visit(AntlrCalculatorToken token) {
            // "sqrt" is matched ignoring case and "d/d" with case; for example, "SQRT(x)" gives
            // Root, "d/dx" gives Derivative, and a number token always gives Other.
            if (token.DisplayStringForHumans.StartsWithInvariantIgnoreCase("sqrt")) {
                _Result = AntlrFunctionTokenDisplayType.Root;
                return;
            }
            if (token.DisplayStringForHumans.StartsWithInvariant("d/d")) {
                _Result = AntlrFunctionTokenDisplayType.Derivative;
                return;
            }
            _Result = AntlrFunctionTokenDisplayType.Other;
        }
    }
}
