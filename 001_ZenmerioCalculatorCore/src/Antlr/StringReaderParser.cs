namespace Antlr {

	/// <summary>
	/// THIS IS A GENERATED FILE. PLEASE DO NOT EDIT. USE THE StringReaderParser.g4 file instead.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
	public partial class StringReaderParser : Antlr4.Runtime.Parser {
		#region Constants
		public const int AT = 1, OPENQUOTE = 2, OPENQUOTEGROUP = 3, NULL = 4, EQUALS = 5, 
			COMMA = 6, FUNC = 7, MYCONSTANT = 8, LEFTPAREN = 9, RIGHTPAREN = 10, LEFTBRACE = 11, 
			LESSTHAN = 12, GREATERTHAN = 13, LESSTHANOREQUAL = 14, GREATERTHANOREQUAL = 15, 
			LITTLEE = 16, PI = 17, MINUS = 18, PLUS = 19, TIMES = 20, DIVIDE = 21, 
			POW = 22, DECIMAL = 23, VARIABLE = 24, TRUE = 25, FALSE = 26, INFINITY = 27, 
			NAN = 28, COMPLEXNAN = 29, DIGIT = 30, IMAGINARYI = 31, SIGFIGMARKER = 32, 
			COMPLEXNUMBER = 33, BIGE = 34, WS = 35, RIGHTBRACE = 36, DICTIONARY = 37, 
			RIGHTBRACEATTRIBUTES = 38, QUOTECONTENT = 39, CLOSEQUOTE = 40, QUOTEGROUPCONTENT = 41, 
			CLOSEQUOTEGROUP = 42, DERIVATIVE = 43, LESSTHANOREQUALALT = 44, GREATERTHANOREQUALALT = 45;
		public const int
			RULE_antlrTreeToken = 0, RULE_tokenGroup = 1, RULE_mathTokenList = 2, 
			RULE_quotedString = 3, RULE_quotedStringGroup = 4, RULE_anyLessThanOrEqual = 5, 
			RULE_anyGreaterThanOrEqual = 6, RULE_listInBraces = 7, RULE_mathToken = 8, 
			RULE_attributedTokenGroup = 9;
		public static readonly string[] ruleNames = {
			"antlrTreeToken", "tokenGroup", "mathTokenList", "quotedString", "quotedStringGroup", 
			"anyLessThanOrEqual", "anyGreaterThanOrEqual", "listInBraces", "mathToken", 
			"attributedTokenGroup"
		};

		private static readonly string[] _LiteralNames = new string[] {
		};
		private static readonly string[] _SymbolicNames = new string[] {
			null, "AT", "OPENQUOTE", "OPENQUOTEGROUP", "NULL", "EQUALS", "COMMA", 
			"FUNC", "MYCONSTANT", "LEFTPAREN", "RIGHTPAREN", "LEFTBRACE", "LESSTHAN", 
			"GREATERTHAN", "LESSTHANOREQUAL", "GREATERTHANOREQUAL", "LITTLEE", "PI", 
			"MINUS", "PLUS", "TIMES", "DIVIDE", "POW", "DECIMAL", "VARIABLE", "TRUE", 
			"FALSE", "INFINITY", "NAN", "COMPLEXNAN", "DIGIT", "IMAGINARYI", "SIGFIGMARKER", 
			"COMPLEXNUMBER", "BIGE", "WS", "RIGHTBRACE", "DICTIONARY", "RIGHTBRACEATTRIBUTES", 
			"QUOTECONTENT", "CLOSEQUOTE", "QUOTEGROUPCONTENT", "CLOSEQUOTEGROUP", 
			"DERIVATIVE", "LESSTHANOREQUALALT", "GREATERTHANOREQUALALT"
		};
		public static readonly Antlr4.Runtime.IVocabulary DefaultVocabulary = new Antlr4.Runtime.Vocabulary(_LiteralNames, _SymbolicNames);

		[System.Obsolete("Use Vocabulary instead.")]
		public static readonly string[] tokenNames = GenerateTokenNames(DefaultVocabulary, _SymbolicNames.Length);

		private static string[] GenerateTokenNames(Antlr4.Runtime.IVocabulary vocabulary, int length) {
			var tokenNames = new string[length];
			for (int i = 0; i < tokenNames.Length; i++) {
				tokenNames[i] = vocabulary.GetLiteralName(i);
				if (tokenNames[i] == null) {
					tokenNames[i] = vocabulary.GetSymbolicName(i);
				}

				if (tokenNames[i] == null) {
					tokenNames[i] = "<INVALID>";
				}
			}

			return tokenNames;
		}

		[System.Obsolete("Use IRecognizer.Vocabulary instead.")]
		public override string[] TokenNames {
			get {
				return tokenNames;
			}
		}

		[Antlr4.Runtime.Misc.NotNull]
		public override Antlr4.Runtime.IVocabulary Vocabulary
		{
			get {
				return DefaultVocabulary;
			}
		}
		#endregion

		#region Constructors

		public StringReaderParser(Antlr4.Runtime.ITokenStream input)
			: base(input)
		{
			_interp = new Antlr4.Runtime.Atn.ParserATNSimulator(this,_ATN);
		}

		#endregion
		public override string GrammarFileName { get { return "StringReaderParser.g4"; } }

		public override string[] RuleNames { get { return ruleNames; } }

		public override string SerializedAtn { get { return _serializedATN; } }

		public static readonly string _serializedATN =
		"\x3\xAF6F\x8320\x479D\xB75C\x4880\x1605\x191C\xAB37\x3/z\x4\x2\t\x2\x4"+
		"\x3\t\x3\x4\x4\t\x4\x4\x5\t\x5\x4\x6\t\x6\x4\a\t\a\x4\b\t\b\x4\t\t\t\x4"+
		"\n\t\n\x4\v\t\v\x3\x2\x3\x2\x3\x2\x3\x2\x5\x2\x1B\n\x2\x3\x3\x3\x3\x3"+
		"\x4\x3\x4\x6\x4!\n\x4\r\x4\xE\x4\"\x3\x4\x5\x4&\n\x4\x3\x5\x3\x5\x3\x5"+
		"\x3\x5\x3\x5\x5\x5-\n\x5\x3\x6\x3\x6\x3\x6\x3\x6\x3\x6\x5\x6\x34\n\x6"+
		"\x3\a\x3\a\x3\b\x3\b\x3\t\x3\t\x3\t\x3\t\x3\t\x3\t\x5\t@\n\t\x3\n\x3\n"+
		"\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n"+
		"\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n\x3\n"+
		"\x3\n\x3\n\x3\n\x3\n\x5\n\x64\n\n\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3"+
		"\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x5\vx\n\v\x3\v\x2"+
		"\x2\x2\f\x2\x2\x4\x2\x6\x2\b\x2\n\x2\f\x2\xE\x2\x10\x2\x12\x2\x14\x2\x2"+
		"\x4\x4\x2\x10\x10..\x4\x2\x11\x11//\x99\x2\x1A\x3\x2\x2\x2\x4\x1C\x3\x2"+
		"\x2\x2\x6%\x3\x2\x2\x2\b,\x3\x2\x2\x2\n\x33\x3\x2\x2\x2\f\x35\x3\x2\x2"+
		"\x2\xE\x37\x3\x2\x2\x2\x10?\x3\x2\x2\x2\x12\x63\x3\x2\x2\x2\x14w\x3\x2"+
		"\x2\x2\x16\x1B\a\x2\x2\x3\x17\x18\x5\x4\x3\x2\x18\x19\a\x2\x2\x3\x19\x1B"+
		"\x3\x2\x2\x2\x1A\x16\x3\x2\x2\x2\x1A\x17\x3\x2\x2\x2\x1B\x3\x3\x2\x2\x2"+
		"\x1C\x1D\x5\x6\x4\x2\x1D\x5\x3\x2\x2\x2\x1E \x5\x12\n\x2\x1F!\x5\x12\n"+
		"\x2 \x1F\x3\x2\x2\x2!\"\x3\x2\x2\x2\" \x3\x2\x2\x2\"#\x3\x2\x2\x2#&\x3"+
		"\x2\x2\x2$&\x5\x12\n\x2%\x1E\x3\x2\x2\x2%$\x3\x2\x2\x2&\a\x3\x2\x2\x2"+
		"\'(\a\x4\x2\x2()\a)\x2\x2)-\a*\x2\x2*+\a\x4\x2\x2+-\a*\x2\x2,\'\x3\x2"+
		"\x2\x2,*\x3\x2\x2\x2-\t\x3\x2\x2\x2./\a\x5\x2\x2/\x30\a+\x2\x2\x30\x34"+
		"\a,\x2\x2\x31\x32\a\x5\x2\x2\x32\x34\a,\x2\x2\x33.\x3\x2\x2\x2\x33\x31"+
		"\x3\x2\x2\x2\x34\v\x3\x2\x2\x2\x35\x36\t\x2\x2\x2\x36\r\x3\x2\x2\x2\x37"+
		"\x38\t\x3\x2\x2\x38\xF\x3\x2\x2\x2\x39:\a\r\x2\x2:@\a&\x2\x2;<\a\r\x2"+
		"\x2<=\x5\x6\x4\x2=>\a&\x2\x2>@\x3\x2\x2\x2?\x39\x3\x2\x2\x2?;\x3\x2\x2"+
		"\x2@\x11\x3\x2\x2\x2\x41\x64\a \x2\x2\x42\x64\a\x6\x2\x2\x43\x64\a\xE"+
		"\x2\x2\x44\x64\a\xF\x2\x2\x45\x64\x5\f\a\x2\x46\x64\x5\xE\b\x2G\x64\a"+
		"\a\x2\x2H\x64\a\b\x2\x2I\x64\a\t\x2\x2J\x64\a\n\x2\x2K\x64\a\v\x2\x2L"+
		"\x64\a\f\x2\x2M\x64\a\x12\x2\x2N\x64\a$\x2\x2O\x64\a\x13\x2\x2P\x64\a"+
		"\x19\x2\x2Q\x64\a\x1A\x2\x2R\x64\a\x14\x2\x2S\x64\a\x15\x2\x2T\x64\a\x16"+
		"\x2\x2U\x64\a\x17\x2\x2V\x64\a\x18\x2\x2W\x64\a\x1B\x2\x2X\x64\a\x1C\x2"+
		"\x2Y\x64\a\x1D\x2\x2Z\x64\a\x1E\x2\x2[\x64\a\x1F\x2\x2\\\x64\a!\x2\x2"+
		"]\x64\a#\x2\x2^\x64\a\"\x2\x2_\x64\x5\x14\v\x2`\x64\x5\x10\t\x2\x61\x64"+
		"\x5\b\x5\x2\x62\x64\x5\n\x6\x2\x63\x41\x3\x2\x2\x2\x63\x42\x3\x2\x2\x2"+
		"\x63\x43\x3\x2\x2\x2\x63\x44\x3\x2\x2\x2\x63\x45\x3\x2\x2\x2\x63\x46\x3"+
		"\x2\x2\x2\x63G\x3\x2\x2\x2\x63H\x3\x2\x2\x2\x63I\x3\x2\x2\x2\x63J\x3\x2"+
		"\x2\x2\x63K\x3\x2\x2\x2\x63L\x3\x2\x2\x2\x63M\x3\x2\x2\x2\x63N\x3\x2\x2"+
		"\x2\x63O\x3\x2\x2\x2\x63P\x3\x2\x2\x2\x63Q\x3\x2\x2\x2\x63R\x3\x2\x2\x2"+
		"\x63S\x3\x2\x2\x2\x63T\x3\x2\x2\x2\x63U\x3\x2\x2\x2\x63V\x3\x2\x2\x2\x63"+
		"W\x3\x2\x2\x2\x63X\x3\x2\x2\x2\x63Y\x3\x2\x2\x2\x63Z\x3\x2\x2\x2\x63["+
		"\x3\x2\x2\x2\x63\\\x3\x2\x2\x2\x63]\x3\x2\x2\x2\x63^\x3\x2\x2\x2\x63_"+
		"\x3\x2\x2\x2\x63`\x3\x2\x2\x2\x63\x61\x3\x2\x2\x2\x63\x62\x3\x2\x2\x2"+
		"\x64\x13\x3\x2\x2\x2\x65\x66\a\r\x2\x2\x66g\x5\x4\x3\x2gh\a\x3\x2\x2h"+
		"i\a\'\x2\x2ij\a(\x2\x2jx\x3\x2\x2\x2kl\a\r\x2\x2lm\a\x3\x2\x2mn\a\'\x2"+
		"\x2nx\a(\x2\x2op\a\r\x2\x2pq\x5\x4\x3\x2qr\a\x3\x2\x2rs\a(\x2\x2sx\x3"+
		"\x2\x2\x2tu\a\r\x2\x2uv\a\x3\x2\x2vx\a(\x2\x2w\x65\x3\x2\x2\x2wk\x3\x2"+
		"\x2\x2wo\x3\x2\x2\x2wt\x3\x2\x2\x2x\x15\x3\x2\x2\x2\n\x1A\"%,\x33?\x63"+
		"w";

		public static readonly Antlr4.Runtime.Atn.ATN _ATN =
			new Antlr4.Runtime.Atn.ATNDeserializer().Deserialize(_serializedATN.ToCharArray());

		public partial class AntlrTreeTokenContext : Antlr4.Runtime.ParserRuleContext {
			public AntlrTreeTokenContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_antlrTreeToken; } }
			public AntlrTreeTokenContext() { }
			public virtual void CopyFrom(AntlrTreeTokenContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class NonemptyAntlrGroupContext : AntlrTreeTokenContext {
			public TokenGroupContext tokenGroup() {
				return GetRuleContext<TokenGroupContext>(0);
			}
			public Antlr4.Runtime.Tree.ITerminalNode Eof() { return GetToken(Antlr4.Runtime.TokenConstants.Eof, 0); }
			public NonemptyAntlrGroupContext(AntlrTreeTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterNonemptyAntlrGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitNonemptyAntlrGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitNonemptyAntlrGroup(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class EmptyAntlrGroupContext : AntlrTreeTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode Eof() { return GetToken(Antlr4.Runtime.TokenConstants.Eof, 0); }
			public EmptyAntlrGroupContext(AntlrTreeTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterEmptyAntlrGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitEmptyAntlrGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitEmptyAntlrGroup(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public AntlrTreeTokenContext antlrTreeToken() {
			AntlrTreeTokenContext _localctx = new AntlrTreeTokenContext(Context, State);
			EnterRule(_localctx, 0, RULE_antlrTreeToken);
			try {
				State = 24;
				ErrorHandler.Sync(this);
				switch (InputStream.La(1) ) {
				case -1:
					_localctx = new EmptyAntlrGroupContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 20; Match(Eof);
					}
					break;
				case OPENQUOTE:
				case OPENQUOTEGROUP:
				case NULL:
				case EQUALS:
				case COMMA:
				case FUNC:
				case MYCONSTANT:
				case LEFTPAREN:
				case RIGHTPAREN:
				case LEFTBRACE:
				case LESSTHAN:
				case GREATERTHAN:
				case LESSTHANOREQUAL:
				case GREATERTHANOREQUAL:
				case LITTLEE:
				case PI:
				case MINUS:
				case PLUS:
				case TIMES:
				case DIVIDE:
				case POW:
				case DECIMAL:
				case VARIABLE:
				case TRUE:
				case FALSE:
				case INFINITY:
				case NAN:
				case COMPLEXNAN:
				case DIGIT:
				case IMAGINARYI:
				case SIGFIGMARKER:
				case COMPLEXNUMBER:
				case BIGE:
				case LESSTHANOREQUALALT:
				case GREATERTHANOREQUALALT:
					_localctx = new NonemptyAntlrGroupContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 21; tokenGroup();
					State = 22; Match(Eof);
					}
					break;
				default:
					throw new Antlr4.Runtime.NoViableAltException(this);
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class TokenGroupContext : Antlr4.Runtime.ParserRuleContext {
			public TokenGroupContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_tokenGroup; } }
			public TokenGroupContext() { }
			public virtual void CopyFrom(TokenGroupContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class MathTokenGroupContext : TokenGroupContext {
			public MathTokenListContext mathTokenList() {
				return GetRuleContext<MathTokenListContext>(0);
			}
			public MathTokenGroupContext(TokenGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterMathTokenGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitMathTokenGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitMathTokenGroup(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public TokenGroupContext tokenGroup() {
			TokenGroupContext _localctx = new TokenGroupContext(Context, State);
			EnterRule(_localctx, 2, RULE_tokenGroup);
			try {
				_localctx = new MathTokenGroupContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 26; mathTokenList();
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class MathTokenListContext : Antlr4.Runtime.ParserRuleContext {
			public MathTokenListContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_mathTokenList; } }
			public MathTokenListContext() { }
			public virtual void CopyFrom(MathTokenListContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class CompoundMathTokensContext : MathTokenListContext {
			public MathTokenContext[] mathToken() {
				return GetRuleContexts<MathTokenContext>();
			}
			public MathTokenContext mathToken(int i) {
				return GetRuleContext<MathTokenContext>(i);
			}
			public CompoundMathTokensContext(MathTokenListContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterCompoundMathTokens(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitCompoundMathTokens(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitCompoundMathTokens(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class SingleMathTokenContext : MathTokenListContext {
			public MathTokenContext mathToken() {
				return GetRuleContext<MathTokenContext>(0);
			}
			public SingleMathTokenContext(MathTokenListContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterSingleMathToken(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitSingleMathToken(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitSingleMathToken(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public MathTokenListContext mathTokenList() {
			MathTokenListContext _localctx = new MathTokenListContext(Context, State);
			EnterRule(_localctx, 4, RULE_mathTokenList);
			int _la;
			try {
				State = 35;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,2,Context) ) {
				case 1:
					_localctx = new CompoundMathTokensContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 28; mathToken();
					State = 30;
					ErrorHandler.Sync(this);
					_la = TokenStream.La(1);
					do {
						{
						{
						State = 29; mathToken();
						}
						}
						State = 32;
						ErrorHandler.Sync(this);
						_la = TokenStream.La(1);
					} while ( ((_la) & ~0x3f) == 0 && ((1L << _la) & ((1L << OPENQUOTE) | (1L << OPENQUOTEGROUP) | (1L << NULL) | (1L << EQUALS) | (1L << COMMA) | (1L << FUNC) | (1L << MYCONSTANT) | (1L << LEFTPAREN) | (1L << RIGHTPAREN) | (1L << LEFTBRACE) | (1L << LESSTHAN) | (1L << GREATERTHAN) | (1L << LESSTHANOREQUAL) | (1L << GREATERTHANOREQUAL) | (1L << LITTLEE) | (1L << PI) | (1L << MINUS) | (1L << PLUS) | (1L << TIMES) | (1L << DIVIDE) | (1L << POW) | (1L << DECIMAL) | (1L << VARIABLE) | (1L << TRUE) | (1L << FALSE) | (1L << INFINITY) | (1L << NAN) | (1L << COMPLEXNAN) | (1L << DIGIT) | (1L << IMAGINARYI) | (1L << SIGFIGMARKER) | (1L << COMPLEXNUMBER) | (1L << BIGE) | (1L << LESSTHANOREQUALALT) | (1L << GREATERTHANOREQUALALT))) != 0 );
					}
					break;
				case 2:
					_localctx = new SingleMathTokenContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 34; mathToken();
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class QuotedStringContext : Antlr4.Runtime.ParserRuleContext {
			public QuotedStringContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_quotedString; } }
			public QuotedStringContext() { }
			public virtual void CopyFrom(QuotedStringContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class QuoteContext : QuotedStringContext {
			public Antlr4.Runtime.Tree.ITerminalNode OPENQUOTE() { return GetToken(StringReaderParser.OPENQUOTE, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode QUOTECONTENT() { return GetToken(StringReaderParser.QUOTECONTENT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode CLOSEQUOTE() { return GetToken(StringReaderParser.CLOSEQUOTE, 0); }
			public QuoteContext(QuotedStringContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterQuote(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitQuote(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitQuote(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class EmptyQuoteContext : QuotedStringContext {
			public Antlr4.Runtime.Tree.ITerminalNode OPENQUOTE() { return GetToken(StringReaderParser.OPENQUOTE, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode CLOSEQUOTE() { return GetToken(StringReaderParser.CLOSEQUOTE, 0); }
			public EmptyQuoteContext(QuotedStringContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterEmptyQuote(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitEmptyQuote(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitEmptyQuote(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public QuotedStringContext quotedString() {
			QuotedStringContext _localctx = new QuotedStringContext(Context, State);
			EnterRule(_localctx, 6, RULE_quotedString);
			try {
				State = 42;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,3,Context) ) {
				case 1:
					_localctx = new QuoteContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 37; Match(OPENQUOTE);
					State = 38; Match(QUOTECONTENT);
					State = 39; Match(CLOSEQUOTE);
					}
					break;
				case 2:
					_localctx = new EmptyQuoteContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 40; Match(OPENQUOTE);
					State = 41; Match(CLOSEQUOTE);
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class QuotedStringGroupContext : Antlr4.Runtime.ParserRuleContext {
			public QuotedStringGroupContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_quotedStringGroup; } }
			public QuotedStringGroupContext() { }
			public virtual void CopyFrom(QuotedStringGroupContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class EmptyQuoteGroupContext : QuotedStringGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode OPENQUOTEGROUP() { return GetToken(StringReaderParser.OPENQUOTEGROUP, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode CLOSEQUOTEGROUP() { return GetToken(StringReaderParser.CLOSEQUOTEGROUP, 0); }
			public EmptyQuoteGroupContext(QuotedStringGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterEmptyQuoteGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitEmptyQuoteGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitEmptyQuoteGroup(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class QuoteGroupContext : QuotedStringGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode OPENQUOTEGROUP() { return GetToken(StringReaderParser.OPENQUOTEGROUP, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode QUOTEGROUPCONTENT() { return GetToken(StringReaderParser.QUOTEGROUPCONTENT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode CLOSEQUOTEGROUP() { return GetToken(StringReaderParser.CLOSEQUOTEGROUP, 0); }
			public QuoteGroupContext(QuotedStringGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterQuoteGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitQuoteGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitQuoteGroup(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public QuotedStringGroupContext quotedStringGroup() {
			QuotedStringGroupContext _localctx = new QuotedStringGroupContext(Context, State);
			EnterRule(_localctx, 8, RULE_quotedStringGroup);
			try {
				State = 49;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,4,Context) ) {
				case 1:
					_localctx = new QuoteGroupContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 44; Match(OPENQUOTEGROUP);
					State = 45; Match(QUOTEGROUPCONTENT);
					State = 46; Match(CLOSEQUOTEGROUP);
					}
					break;
				case 2:
					_localctx = new EmptyQuoteGroupContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 47; Match(OPENQUOTEGROUP);
					State = 48; Match(CLOSEQUOTEGROUP);
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class AnyLessThanOrEqualContext : Antlr4.Runtime.ParserRuleContext {
			public Antlr4.Runtime.Tree.ITerminalNode LESSTHANOREQUAL() { return GetToken(StringReaderParser.LESSTHANOREQUAL, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode LESSTHANOREQUALALT() { return GetToken(StringReaderParser.LESSTHANOREQUALALT, 0); }
			public AnyLessThanOrEqualContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_anyLessThanOrEqual; } }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAnyLessThanOrEqual(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAnyLessThanOrEqual(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAnyLessThanOrEqual(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public AnyLessThanOrEqualContext anyLessThanOrEqual() {
			AnyLessThanOrEqualContext _localctx = new AnyLessThanOrEqualContext(Context, State);
			EnterRule(_localctx, 10, RULE_anyLessThanOrEqual);
			int _la;
			try {
				EnterOuterAlt(_localctx, 1);
				{
				State = 51;
				_la = TokenStream.La(1);
				if ( !(_la==LESSTHANOREQUAL || _la==LESSTHANOREQUALALT) ) {
				ErrorHandler.RecoverInline(this);
				}
				else {
					if (TokenStream.La(1) == Eof) matchedEOF = true;
					ErrorHandler.ReportMatch(this);
					Consume();
				}
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class AnyGreaterThanOrEqualContext : Antlr4.Runtime.ParserRuleContext {
			public Antlr4.Runtime.Tree.ITerminalNode GREATERTHANOREQUAL() { return GetToken(StringReaderParser.GREATERTHANOREQUAL, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode GREATERTHANOREQUALALT() { return GetToken(StringReaderParser.GREATERTHANOREQUALALT, 0); }
			public AnyGreaterThanOrEqualContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_anyGreaterThanOrEqual; } }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAnyGreaterThanOrEqual(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAnyGreaterThanOrEqual(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAnyGreaterThanOrEqual(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public AnyGreaterThanOrEqualContext anyGreaterThanOrEqual() {
			AnyGreaterThanOrEqualContext _localctx = new AnyGreaterThanOrEqualContext(Context, State);
			EnterRule(_localctx, 12, RULE_anyGreaterThanOrEqual);
			int _la;
			try {
				EnterOuterAlt(_localctx, 1);
				{
				State = 53;
				_la = TokenStream.La(1);
				if ( !(_la==GREATERTHANOREQUAL || _la==GREATERTHANOREQUALALT) ) {
				ErrorHandler.RecoverInline(this);
				}
				else {
					if (TokenStream.La(1) == Eof) matchedEOF = true;
					ErrorHandler.ReportMatch(this);
					Consume();
				}
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class ListInBracesContext : Antlr4.Runtime.ParserRuleContext {
			public ListInBracesContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_listInBraces; } }
			public ListInBracesContext() { }
			public virtual void CopyFrom(ListInBracesContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class EmptyListContext : ListInBracesContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACE() { return GetToken(StringReaderParser.RIGHTBRACE, 0); }
			public EmptyListContext(ListInBracesContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterEmptyList(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitEmptyList(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitEmptyList(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class NonemptyListContext : ListInBracesContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public MathTokenListContext mathTokenList() {
				return GetRuleContext<MathTokenListContext>(0);
			}
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACE() { return GetToken(StringReaderParser.RIGHTBRACE, 0); }
			public NonemptyListContext(ListInBracesContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterNonemptyList(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitNonemptyList(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitNonemptyList(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public ListInBracesContext listInBraces() {
			ListInBracesContext _localctx = new ListInBracesContext(Context, State);
			EnterRule(_localctx, 14, RULE_listInBraces);
			try {
				State = 61;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,5,Context) ) {
				case 1:
					_localctx = new EmptyListContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 55; Match(LEFTBRACE);
					State = 56; Match(RIGHTBRACE);
					}
					break;
				case 2:
					_localctx = new NonemptyListContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 57; Match(LEFTBRACE);
					State = 58; mathTokenList();
					State = 59; Match(RIGHTBRACE);
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class MathTokenContext : Antlr4.Runtime.ParserRuleContext {
			public MathTokenContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_mathToken; } }
			public MathTokenContext() { }
			public virtual void CopyFrom(MathTokenContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class QuoteGroupTokenContext : MathTokenContext {
			public QuotedStringGroupContext quotedStringGroup() {
				return GetRuleContext<QuotedStringGroupContext>(0);
			}
			public QuoteGroupTokenContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterQuoteGroupToken(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitQuoteGroupToken(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitQuoteGroupToken(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class LessThanContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode LESSTHAN() { return GetToken(StringReaderParser.LESSTHAN, 0); }
			public LessThanContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterLessThan(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitLessThan(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitLessThan(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class ComplexNumberContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode COMPLEXNUMBER() { return GetToken(StringReaderParser.COMPLEXNUMBER, 0); }
			public ComplexNumberContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterComplexNumber(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitComplexNumber(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitComplexNumber(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class FalseContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode FALSE() { return GetToken(StringReaderParser.FALSE, 0); }
			public FalseContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterFalse(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitFalse(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitFalse(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class SigFigMarkerContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode SIGFIGMARKER() { return GetToken(StringReaderParser.SIGFIGMARKER, 0); }
			public SigFigMarkerContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterSigFigMarker(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitSigFigMarker(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitSigFigMarker(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class ImaginaryIContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode IMAGINARYI() { return GetToken(StringReaderParser.IMAGINARYI, 0); }
			public ImaginaryIContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterImaginaryI(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitImaginaryI(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitImaginaryI(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class GreaterThanOrEqualContext : MathTokenContext {
			public AnyGreaterThanOrEqualContext anyGreaterThanOrEqual() {
				return GetRuleContext<AnyGreaterThanOrEqualContext>(0);
			}
			public GreaterThanOrEqualContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterGreaterThanOrEqual(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitGreaterThanOrEqual(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitGreaterThanOrEqual(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class DecimalContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode DECIMAL() { return GetToken(StringReaderParser.DECIMAL, 0); }
			public DecimalContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterDecimal(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitDecimal(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitDecimal(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class MyConstantContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode MYCONSTANT() { return GetToken(StringReaderParser.MYCONSTANT, 0); }
			public MyConstantContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterMyConstant(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitMyConstant(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitMyConstant(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class DigitContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode DIGIT() { return GetToken(StringReaderParser.DIGIT, 0); }
			public DigitContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterDigit(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitDigit(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitDigit(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class FuncContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode FUNC() { return GetToken(StringReaderParser.FUNC, 0); }
			public FuncContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterFunc(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitFunc(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitFunc(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class GreaterThanContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode GREATERTHAN() { return GetToken(StringReaderParser.GREATERTHAN, 0); }
			public GreaterThanContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterGreaterThan(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitGreaterThan(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitGreaterThan(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class BigEContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode BIGE() { return GetToken(StringReaderParser.BIGE, 0); }
			public BigEContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterBigE(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitBigE(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitBigE(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class DivideContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode DIVIDE() { return GetToken(StringReaderParser.DIVIDE, 0); }
			public DivideContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterDivide(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitDivide(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitDivide(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class ListContext : MathTokenContext {
			public ListInBracesContext listInBraces() {
				return GetRuleContext<ListInBracesContext>(0);
			}
			public ListContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterList(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitList(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitList(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class ComplexNaNContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode COMPLEXNAN() { return GetToken(StringReaderParser.COMPLEXNAN, 0); }
			public ComplexNaNContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterComplexNaN(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitComplexNaN(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitComplexNaN(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class LittleEContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode LITTLEE() { return GetToken(StringReaderParser.LITTLEE, 0); }
			public LittleEContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterLittleE(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitLittleE(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitLittleE(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class PlusContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode PLUS() { return GetToken(StringReaderParser.PLUS, 0); }
			public PlusContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterPlus(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitPlus(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitPlus(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class MinusContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode MINUS() { return GetToken(StringReaderParser.MINUS, 0); }
			public MinusContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterMinus(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitMinus(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitMinus(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class VariableContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode VARIABLE() { return GetToken(StringReaderParser.VARIABLE, 0); }
			public VariableContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterVariable(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitVariable(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitVariable(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class NaNContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode NAN() { return GetToken(StringReaderParser.NAN, 0); }
			public NaNContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterNaN(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitNaN(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitNaN(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class TimesContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode TIMES() { return GetToken(StringReaderParser.TIMES, 0); }
			public TimesContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterTimes(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitTimes(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitTimes(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class PiContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode PI() { return GetToken(StringReaderParser.PI, 0); }
			public PiContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterPi(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitPi(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitPi(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class LeftParenContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTPAREN() { return GetToken(StringReaderParser.LEFTPAREN, 0); }
			public LeftParenContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterLeftParen(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitLeftParen(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitLeftParen(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class LessThanOrEqualContext : MathTokenContext {
			public AnyLessThanOrEqualContext anyLessThanOrEqual() {
				return GetRuleContext<AnyLessThanOrEqualContext>(0);
			}
			public LessThanOrEqualContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterLessThanOrEqual(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitLessThanOrEqual(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitLessThanOrEqual(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class QuoteTokenContext : MathTokenContext {
			public QuotedStringContext quotedString() {
				return GetRuleContext<QuotedStringContext>(0);
			}
			public QuoteTokenContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterQuoteToken(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitQuoteToken(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitQuoteToken(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class InfinityContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode INFINITY() { return GetToken(StringReaderParser.INFINITY, 0); }
			public InfinityContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterInfinity(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitInfinity(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitInfinity(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class RightParenContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTPAREN() { return GetToken(StringReaderParser.RIGHTPAREN, 0); }
			public RightParenContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterRightParen(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitRightParen(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitRightParen(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class TrueContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode TRUE() { return GetToken(StringReaderParser.TRUE, 0); }
			public TrueContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterTrue(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitTrue(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitTrue(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class CommaContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode COMMA() { return GetToken(StringReaderParser.COMMA, 0); }
			public CommaContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterComma(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitComma(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitComma(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class EqualsContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode EQUALS() { return GetToken(StringReaderParser.EQUALS, 0); }
			public EqualsContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterEquals(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitEquals(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitEquals(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class GenericAttributedTokenGroupContext : MathTokenContext {
			public AttributedTokenGroupContext attributedTokenGroup() {
				return GetRuleContext<AttributedTokenGroupContext>(0);
			}
			public GenericAttributedTokenGroupContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterGenericAttributedTokenGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitGenericAttributedTokenGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitGenericAttributedTokenGroup(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class PowContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode POW() { return GetToken(StringReaderParser.POW, 0); }
			public PowContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterPow(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitPow(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitPow(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class NullContext : MathTokenContext {
			public Antlr4.Runtime.Tree.ITerminalNode NULL() { return GetToken(StringReaderParser.NULL, 0); }
			public NullContext(MathTokenContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterNull(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitNull(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitNull(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public MathTokenContext mathToken() {
			MathTokenContext _localctx = new MathTokenContext(Context, State);
			EnterRule(_localctx, 16, RULE_mathToken);
			try {
				State = 97;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,6,Context) ) {
				case 1:
					_localctx = new DigitContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 63; Match(DIGIT);
					}
					break;
				case 2:
					_localctx = new NullContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 64; Match(NULL);
					}
					break;
				case 3:
					_localctx = new LessThanContext(_localctx);
					EnterOuterAlt(_localctx, 3);
					{
					State = 65; Match(LESSTHAN);
					}
					break;
				case 4:
					_localctx = new GreaterThanContext(_localctx);
					EnterOuterAlt(_localctx, 4);
					{
					State = 66; Match(GREATERTHAN);
					}
					break;
				case 5:
					_localctx = new LessThanOrEqualContext(_localctx);
					EnterOuterAlt(_localctx, 5);
					{
					State = 67; anyLessThanOrEqual();
					}
					break;
				case 6:
					_localctx = new GreaterThanOrEqualContext(_localctx);
					EnterOuterAlt(_localctx, 6);
					{
					State = 68; anyGreaterThanOrEqual();
					}
					break;
				case 7:
					_localctx = new EqualsContext(_localctx);
					EnterOuterAlt(_localctx, 7);
					{
					State = 69; Match(EQUALS);
					}
					break;
				case 8:
					_localctx = new CommaContext(_localctx);
					EnterOuterAlt(_localctx, 8);
					{
					State = 70; Match(COMMA);
					}
					break;
				case 9:
					_localctx = new FuncContext(_localctx);
					EnterOuterAlt(_localctx, 9);
					{
					State = 71; Match(FUNC);
					}
					break;
				case 10:
					_localctx = new MyConstantContext(_localctx);
					EnterOuterAlt(_localctx, 10);
					{
					State = 72; Match(MYCONSTANT);
					}
					break;
				case 11:
					_localctx = new LeftParenContext(_localctx);
					EnterOuterAlt(_localctx, 11);
					{
					State = 73; Match(LEFTPAREN);
					}
					break;
				case 12:
					_localctx = new RightParenContext(_localctx);
					EnterOuterAlt(_localctx, 12);
					{
					State = 74; Match(RIGHTPAREN);
					}
					break;
				case 13:
					_localctx = new LittleEContext(_localctx);
					EnterOuterAlt(_localctx, 13);
					{
					State = 75; Match(LITTLEE);
					}
					break;
				case 14:
					_localctx = new BigEContext(_localctx);
					EnterOuterAlt(_localctx, 14);
					{
					State = 76; Match(BIGE);
					}
					break;
				case 15:
					_localctx = new PiContext(_localctx);
					EnterOuterAlt(_localctx, 15);
					{
					State = 77; Match(PI);
					}
					break;
				case 16:
					_localctx = new DecimalContext(_localctx);
					EnterOuterAlt(_localctx, 16);
					{
					State = 78; Match(DECIMAL);
					}
					break;
				case 17:
					_localctx = new VariableContext(_localctx);
					EnterOuterAlt(_localctx, 17);
					{
					State = 79; Match(VARIABLE);
					}
					break;
				case 18:
					_localctx = new MinusContext(_localctx);
					EnterOuterAlt(_localctx, 18);
					{
					State = 80; Match(MINUS);
					}
					break;
				case 19:
					_localctx = new PlusContext(_localctx);
					EnterOuterAlt(_localctx, 19);
					{
					State = 81; Match(PLUS);
					}
					break;
				case 20:
					_localctx = new TimesContext(_localctx);
					EnterOuterAlt(_localctx, 20);
					{
					State = 82; Match(TIMES);
					}
					break;
				case 21:
					_localctx = new DivideContext(_localctx);
					EnterOuterAlt(_localctx, 21);
					{
					State = 83; Match(DIVIDE);
					}
					break;
				case 22:
					_localctx = new PowContext(_localctx);
					EnterOuterAlt(_localctx, 22);
					{
					State = 84; Match(POW);
					}
					break;
				case 23:
					_localctx = new TrueContext(_localctx);
					EnterOuterAlt(_localctx, 23);
					{
					State = 85; Match(TRUE);
					}
					break;
				case 24:
					_localctx = new FalseContext(_localctx);
					EnterOuterAlt(_localctx, 24);
					{
					State = 86; Match(FALSE);
					}
					break;
				case 25:
					_localctx = new InfinityContext(_localctx);
					EnterOuterAlt(_localctx, 25);
					{
					State = 87; Match(INFINITY);
					}
					break;
				case 26:
					_localctx = new NaNContext(_localctx);
					EnterOuterAlt(_localctx, 26);
					{
					State = 88; Match(NAN);
					}
					break;
				case 27:
					_localctx = new ComplexNaNContext(_localctx);
					EnterOuterAlt(_localctx, 27);
					{
					State = 89; Match(COMPLEXNAN);
					}
					break;
				case 28:
					_localctx = new ImaginaryIContext(_localctx);
					EnterOuterAlt(_localctx, 28);
					{
					State = 90; Match(IMAGINARYI);
					}
					break;
				case 29:
					_localctx = new ComplexNumberContext(_localctx);
					EnterOuterAlt(_localctx, 29);
					{
					State = 91; Match(COMPLEXNUMBER);
					}
					break;
				case 30:
					_localctx = new SigFigMarkerContext(_localctx);
					EnterOuterAlt(_localctx, 30);
					{
					State = 92; Match(SIGFIGMARKER);
					}
					break;
				case 31:
					_localctx = new GenericAttributedTokenGroupContext(_localctx);
					EnterOuterAlt(_localctx, 31);
					{
					State = 93; attributedTokenGroup();
					}
					break;
				case 32:
					_localctx = new ListContext(_localctx);
					EnterOuterAlt(_localctx, 32);
					{
					State = 94; listInBraces();
					}
					break;
				case 33:
					_localctx = new QuoteTokenContext(_localctx);
					EnterOuterAlt(_localctx, 33);
					{
					State = 95; quotedString();
					}
					break;
				case 34:
					_localctx = new QuoteGroupTokenContext(_localctx);
					EnterOuterAlt(_localctx, 34);
					{
					State = 96; quotedStringGroup();
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}

		public partial class AttributedTokenGroupContext : Antlr4.Runtime.ParserRuleContext {
			public AttributedTokenGroupContext(Antlr4.Runtime.ParserRuleContext parent, int invokingState)
				: base(parent, invokingState)
			{
			}
			public override int RuleIndex { get { return RULE_attributedTokenGroup; } }
			public AttributedTokenGroupContext() { }
			public virtual void CopyFrom(AttributedTokenGroupContext context) {
				base.CopyFrom(context);
			}
		}
		public partial class AttributedEmptyGroupContext : AttributedTokenGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode AT() { return GetToken(StringReaderParser.AT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode DICTIONARY() { return GetToken(StringReaderParser.DICTIONARY, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACEATTRIBUTES() { return GetToken(StringReaderParser.RIGHTBRACEATTRIBUTES, 0); }
			public AttributedEmptyGroupContext(AttributedTokenGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAttributedEmptyGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAttributedEmptyGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAttributedEmptyGroup(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class AttributedGroupEmptyAttributesContext : AttributedTokenGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public TokenGroupContext tokenGroup() {
				return GetRuleContext<TokenGroupContext>(0);
			}
			public Antlr4.Runtime.Tree.ITerminalNode AT() { return GetToken(StringReaderParser.AT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACEATTRIBUTES() { return GetToken(StringReaderParser.RIGHTBRACEATTRIBUTES, 0); }
			public AttributedGroupEmptyAttributesContext(AttributedTokenGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAttributedGroupEmptyAttributes(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAttributedGroupEmptyAttributes(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAttributedGroupEmptyAttributes(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class AttributedGroupContext : AttributedTokenGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public TokenGroupContext tokenGroup() {
				return GetRuleContext<TokenGroupContext>(0);
			}
			public Antlr4.Runtime.Tree.ITerminalNode AT() { return GetToken(StringReaderParser.AT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode DICTIONARY() { return GetToken(StringReaderParser.DICTIONARY, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACEATTRIBUTES() { return GetToken(StringReaderParser.RIGHTBRACEATTRIBUTES, 0); }
			public AttributedGroupContext(AttributedTokenGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAttributedGroup(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAttributedGroup(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAttributedGroup(this);
				else return visitor.VisitChildren(this);
			}
		}
		public partial class AttributedEmptyGroupEmptyAttributesContext : AttributedTokenGroupContext {
			public Antlr4.Runtime.Tree.ITerminalNode LEFTBRACE() { return GetToken(StringReaderParser.LEFTBRACE, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode AT() { return GetToken(StringReaderParser.AT, 0); }
			public Antlr4.Runtime.Tree.ITerminalNode RIGHTBRACEATTRIBUTES() { return GetToken(StringReaderParser.RIGHTBRACEATTRIBUTES, 0); }
			public AttributedEmptyGroupEmptyAttributesContext(AttributedTokenGroupContext context) { CopyFrom(context); }
			public override void EnterRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.EnterAttributedEmptyGroupEmptyAttributes(this);
			}
			public override void ExitRule(Antlr4.Runtime.Tree.IParseTreeListener listener) {
				IStringReaderParserListener typedListener = listener as IStringReaderParserListener;
				if (typedListener != null) typedListener.ExitAttributedEmptyGroupEmptyAttributes(this);
			}
			public override TResult Accept<TResult>(Antlr4.Runtime.Tree.IParseTreeVisitor<TResult> visitor) {
				IStringReaderParserVisitor<TResult> typedVisitor = visitor as IStringReaderParserVisitor<TResult>;
				if (typedVisitor != null) return typedVisitor.VisitAttributedEmptyGroupEmptyAttributes(this);
				else return visitor.VisitChildren(this);
			}
		}

		[Antlr4.Runtime.RuleVersion(0)]
		public AttributedTokenGroupContext attributedTokenGroup() {
			AttributedTokenGroupContext _localctx = new AttributedTokenGroupContext(Context, State);
			EnterRule(_localctx, 18, RULE_attributedTokenGroup);
			try {
				State = 117;
				ErrorHandler.Sync(this);
				switch ( Interpreter.AdaptivePredict(TokenStream,7,Context) ) {
				case 1:
					_localctx = new AttributedGroupContext(_localctx);
					EnterOuterAlt(_localctx, 1);
					{
					State = 99; Match(LEFTBRACE);
					State = 100; tokenGroup();
					State = 101; Match(AT);
					State = 102; Match(DICTIONARY);
					State = 103; Match(RIGHTBRACEATTRIBUTES);
					}
					break;
				case 2:
					_localctx = new AttributedEmptyGroupContext(_localctx);
					EnterOuterAlt(_localctx, 2);
					{
					State = 105; Match(LEFTBRACE);
					State = 106; Match(AT);
					State = 107; Match(DICTIONARY);
					State = 108; Match(RIGHTBRACEATTRIBUTES);
					}
					break;
				case 3:
					_localctx = new AttributedGroupEmptyAttributesContext(_localctx);
					EnterOuterAlt(_localctx, 3);
					{
					State = 109; Match(LEFTBRACE);
					State = 110; tokenGroup();
					State = 111; Match(AT);
					State = 112; Match(RIGHTBRACEATTRIBUTES);
					}
					break;
				case 4:
					_localctx = new AttributedEmptyGroupEmptyAttributesContext(_localctx);
					EnterOuterAlt(_localctx, 4);
					{
					State = 114; Match(LEFTBRACE);
					State = 115; Match(AT);
					State = 116; Match(RIGHTBRACEATTRIBUTES);
					}
					break;
				}
			}
			catch (Antlr4.Runtime.RecognitionException re) {
				_localctx.exception = re;
				ErrorHandler.ReportError(this, re);
				ErrorHandler.Recover(this, re);
			}
			finally {
				ExitRule();
			}
			return _localctx;
		}
	}
} // namespace Antlr
