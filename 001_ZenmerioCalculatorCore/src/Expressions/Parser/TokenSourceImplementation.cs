/*
 * Serves ANTLR tokens for a TokenExpression. The expression's ANTLR text backs the input stream,
 * and the converter visitor turns the tree into a token list ending in an end token. NextToken
 * then hands these tokens out in order.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	using Antlr4.Runtime;

	using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	internal class TokenSourceImplementation : ITokenSource
	{
		public TokenSourceImplementation(TokenExpression expression)
        {
			Initialize(expression);
		}

		private void Initialize(TokenExpression expression)
        {
			Expression = expression;
			var antlrString = expression.GetAntlrString();

			InputStream = new AntlrInputStream(antlrString);
			// The visitor gets this source and stream so that each token it builds refers back to
			// them.
			var visitor = new TreeToAntlrTokenConverterVisitor(this, this.InputStream);
			visitor.VisitAndPushEndToken(expression);
            AntlrTokens = visitor.AntlrTokens;
			// Starts at -1 so the first NextToken returns token 0; Column works only after that
			// first call.
			CurrentTokenIndex = -1;
			TokenFactory = new CommonTokenFactory();
		}

		private TokenExpression Expression { get; set; }
        private List<IToken> AntlrTokens { get; set; }
		private int CurrentTokenIndex {get;set;}

		public IToken NextToken()
        {
			// There is no bounds check, so callers must stop at the end token; reading past the
			// list throws.
			return AntlrTokens[++CurrentTokenIndex];
		}

		public int Line {get{return 1;}}

		public int Column { get {  return AntlrTokens[this.CurrentTokenIndex].Column; } }

		public ICharStream InputStream {get; set;}

		public string SourceName { get { return "Calculator Expression"; } }

		private ITokenFactory _TokenFactory { get; set; }

		public ITokenFactory TokenFactory
        {
			get
            {
                return _TokenFactory;
			}

			set
            {
				_TokenFactory = value;
			}
		}
	}
}
