/*
 * Flattens a token tree into the ANTLR token list the parser reads. Each non-digit leaf becomes
 * one token. Consecutive digit tokens collect in a buffer, which is emitted as one number token
 * when another token, a group boundary or the end token arrives. Every token passes through
 * SetupAntlrToken, which may first insert a zero-length null token and then stamps the running
 * column and token index. VisitAndPushEndToken is the entry point.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;
	using Zenmerio.Calculator.Core.Expressions.TreeVisitors;

	using Antlr4.Runtime;

	using System.Linq;
	using System.Collections.Generic;

	internal class TreeToAntlrTokenConverterVisitor : DefaultTreeTokenVisitor
	{
        public TreeToAntlrTokenConverterVisitor(ITokenSource tokenSource, ICharStream inputStream)
		{
            AntlrTokens = new List<IToken>();
			TokenSource = tokenSource;
			InputStream = inputStream;
			_NumberText = "";
		}

		/// <summary>
		/// TokenSourceImplementation reads this list after VisitAndPushEndToken returns.
		/// </summary>
		public List<IToken> AntlrTokens { get; private set; }
		private ITokenSource TokenSource { get; set; }
		private ICharStream InputStream { get; set; }
		/// <summary>
		/// Holds the sum of the ANTLR text lengths of all tokens emitted so far; null tokens add 0.
		/// </summary>
		private int CurrentCharIndex { get; set; }
		private int CurrentTokenIndex { get; set; }
        /// <summary>
        /// Holds digit text not yet emitted, which is flushed as a single number token.
        /// </summary>
        private string _NumberText { get; set; }

		/// <summary>
		/// The end token goes through CreateToken, so a trailing number is flushed before it.
		/// </summary>
		public void VisitAndPushEndToken(TokenExpression visitedToken)
		{
			this.Visit(visitedToken);
			this.CreateToken(new DummyEndExpressionToken());
		}

		public override void Visit(TreeTextToken visitedToken)
        {
			CreateToken(visitedToken);
		}

		public override void Visit(FunctionToken visitedToken)
        {
			CreateToken(visitedToken);
		}

		public override void Visit(VariableToken visitedToken)
        {
			CreateToken(visitedToken);
		}

        private void ApplyDigitText(string text)
        {
            _NumberText += text;
        }

        /// <summary>
        /// An "i" or "I" flushes the pending digits first, so "2" followed by "i" emits a number
        /// token "2" and leaves "i" in the buffer.
        /// </summary>
        public void ApplyNumericalText(DigitToken token)
		{
			var digitText = token.DigitText;

			if (digitText.ToLower() == "i")
			{
				FlushNumberToAntlr();
			}

            ApplyDigitText(digitText);
        }
        
		public override void Visit(DigitToken visitedToken)
        {
            ApplyNumericalText(visitedToken);
        }

		/// <summary>
		/// Flushing before and after the group keeps digits inside it from merging with digits
		/// outside it.
		/// </summary>
		private void VisitNamedGroup(TokenExpression visitedToken)
        {
			FlushNumberToAntlr();
            base.Visit(visitedToken);
			FlushNumberToAntlr();
		}

		public override void Visit(StringWrapper visitedToken)
        {
			CreateToken(visitedToken);
		}

		public override void Visit(ListWrapper visitedToken)
        {
			CreateToken(visitedToken);
		}

		public override void Visit(SigFigDoubleWrapper visitedToken)
        {
			CreateToken(visitedToken);
		}

		public override void Visit(TokenExpression visitedToken)
        {
            VisitNamedGroup(visitedToken);
		}

		public override void VisitWrapper(Wrapper visitedToken)
        {
			CreateToken(visitedToken);
		}

        /// <summary>
        /// Returns true when the previous type is LEFTBRACE, COMMA or NONE and the current type is
        /// EOF or COMMA. It also returns true when RIGHTBRACE follows COMMA or NONE. So "{1,}" gets
        /// a null before "}", while "{}" gets none.
        /// </summary>
        private bool ShouldInsertNullHack(TreeTokenType prevType, TreeTokenType currentType)
        {
            bool shouldInsertHack = false;

            switch(prevType)
            {
                case TreeTokenType.LEFTBRACE:
                case TreeTokenType.COMMA:
                case TreeTokenType.NONE:
                {
                    switch(currentType)
                    {
                        case TreeTokenType.EOF:
                        case TreeTokenType.COMMA:
                        {
                            shouldInsertHack = true;
                            break;
                        }

                        case TreeTokenType.RIGHTBRACE:
                        {
                            if(prevType != TreeTokenType.LEFTBRACE)
                            {
                                shouldInsertHack = true;
                            }

                            break;
                        }

                        default:
                        {
                            break;
                        }
                    }

                    break;
                }

                default:
                {
                    break;
                }
            }

            return shouldInsertHack;
        }

        private void NullHack(IToken antlrToken)
        {
            var prevToken = AntlrTokens.LastOrDefault();
            TreeTokenType currentType = (TreeTokenType)antlrToken.Type;
            // NONE is used when no token exists yet, so a leading comma also gets a null before
            // it.
            TreeTokenType prevType = (TreeTokenType)(prevToken == null ? (int)TreeTokenType.NONE : prevToken.Type);

            if(ShouldInsertNullHack(prevType, currentType))
            {
                var nullToken = new AntlrCalculatorToken(CalculatorTokens.NullWrapper);

                // The null token has zero length, so it leaves the current token's column
                // unchanged but still uses a token index.
                SetupAntlrToken(nullToken, 0);
            }
        }

		/// <summary>
		/// NullHack runs before stamping, so an inserted null takes the earlier token index.
		/// </summary>
		private void SetupAntlrToken<TToken>(TToken antlrToken, int charLength) where TToken: AntlrToken, IToken
		{
            // When we add an IExpressionToken, we generate an
            // IToken in Antlr... to properly parse the tokens
            NullHack(antlrToken);

			antlrToken.TokenSource = this.TokenSource;
			antlrToken.InputStream = this.InputStream;
			antlrToken.Column = this.CurrentCharIndex;
			CurrentCharIndex = CurrentCharIndex + charLength;
			antlrToken.TokenIndex = this.CurrentTokenIndex++;

			this.AntlrTokens.Add(antlrToken);
		}

		/// <summary>
		/// An empty or whitespace-only buffer emits no token.
		/// </summary>
		private void FlushNumberToAntlr()
        {
            var number = this._NumberText;

            if(!string.IsNullOrWhiteSpace(number))
            {
                var numberToken = new AntlrNumberToken(number);

                SetupAntlrToken(numberToken, number.Length);

                this._NumberText = "";
            }
		}

		/// <summary>
		/// Flushing first gives a pending number the lower index and column: "12" followed by a
		/// token places the number at column 0 and that token at column 2.
		/// </summary>
		public void CreateToken(IAntlrConvertable visitedToken)
        {
			FlushNumberToAntlr();

            var token = new AntlrCalculatorToken(visitedToken);
			var charLength = visitedToken.GetAntlrString().Length;

			SetupAntlrToken(token, charLength);
        }
	}
}
