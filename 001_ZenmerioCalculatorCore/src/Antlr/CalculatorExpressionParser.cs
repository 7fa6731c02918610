namespace Antlr {
using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using DFA = Antlr4.Runtime.Dfa.DFA;
using Antlr4.Runtime.Tree;
using DecisionInfo = Antlr4.Runtime.Atn.DecisionInfo;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public class CalculatorExpressionParser : Parser {
	public const int
		LEFTBRACE=1, RIGHTBRACE=2, COMMA=3, EQUALS=4, LESSTHAN=5, GREATERTHAN=6, 
		LESSTHANOREQUAL=7, GREATERTHANOREQUAL=8, STRING=9, ADD=10, SUBTRACT=11, 
		MULTIPLY=12, DIVIDE=13, POW=14, VARIABLE=15, NULL=16, SYMBOL=17, NUMBER=18, 
		LEFTPAREN=19, RIGHTPAREN=20, FUNC=21, BOOLEAN=22, MYCONSTANT=23, E=24;
	public const int
		RULE_mainExpr = 0, RULE_topLevelExpr = 1, RULE_listExpr = 2, RULE_nonemptyListContent = 3, 
		RULE_commaAndExpr = 4, RULE_commaAndExprList = 5, RULE_relationExpr = 6, 
		RULE_stringExpr = 7, RULE_functionArgument = 8, RULE_addSubtractExpr = 9, 
		RULE_multDivExpr = 10, RULE_negationExpr = 11, RULE_powExpr = 12, RULE_atom = 13, 
		RULE_eExpr = 14;
	public static readonly string[] ruleNames = {
		"mainExpr", "topLevelExpr", "listExpr", "nonemptyListContent", "commaAndExpr", 
		"commaAndExprList", "relationExpr", "stringExpr", "functionArgument", 
		"addSubtractExpr", "multDivExpr", "negationExpr", "powExpr", "atom", "eExpr"
	};

	private static string[] _LiteralNames = {
	};
	private static string[] _SymbolicNames = {
		null, "LEFTBRACE", "RIGHTBRACE", "COMMA", "EQUALS", "LESSTHAN", "GREATERTHAN", 
		"LESSTHANOREQUAL", "GREATERTHANOREQUAL", "STRING", "ADD", "SUBTRACT", 
		"MULTIPLY", "DIVIDE", "POW", "VARIABLE", "NULL", "SYMBOL", "NUMBER", "LEFTPAREN", 
		"RIGHTPAREN", "FUNC", "BOOLEAN", "MYCONSTANT", "E"
	};
	public static readonly IVocabulary DefaultVocabulary = new Vocabulary(_LiteralNames, _SymbolicNames);

	[NotNull]
	public override IVocabulary Vocabulary
	{
		get
		{
			return DefaultVocabulary;
		}
	}

	[System.Obsolete("Use Vocabulary instead.")]
	public static readonly string[] tokenNames = GenerateTokenNames(DefaultVocabulary, _SymbolicNames.Length);

	private static string[] GenerateTokenNames(IVocabulary vocabulary, int length) {
		string[] tokenNames = new string[length];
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

	[Obsolete("Use IRecognizer.Vocabulary instead.")]
	public override string[] TokenNames
	{
		get
	 	{
	 		return tokenNames;
	 	}
	}

	public override string GrammarFileName { get { return "CalculatorExpressionParser.g4"; } }

	public override string[] RuleNames {
		get {
			return ruleNames;
		}
	}

	public override string SerializedAtn { get { return _serializedATN; } }

	public CalculatorExpressionParser(ITokenStream input)
		: base(input)
	{
		Interpreter = new ParserATNSimulator(this,_ATN);
	}
	public class MainExprContext : ParserRuleContext {
		public MainExprContext() { }
		public MainExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_mainExpr; } }
		public virtual void CopyFrom(MainExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class MainRelationContext : MainExprContext {
		public TopLevelExprContext topLevelExpr() {
			return GetRuleContext<TopLevelExprContext>(0);
		}
		public MainRelationContext(MainExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterMainRelation(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitMainRelation(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitMainRelation(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class TopLevelExprContext : ParserRuleContext {
		public TopLevelExprContext() { }
		public TopLevelExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_topLevelExpr; } }
		public virtual void CopyFrom(TopLevelExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class MainStringContext : TopLevelExprContext {
		public StringExprContext stringExpr() {
			return GetRuleContext<StringExprContext>(0);
		}
		public MainStringContext(TopLevelExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterMainString(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitMainString(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitMainString(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class MainTopLevelContext : TopLevelExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public MainTopLevelContext(TopLevelExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterMainTopLevel(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitMainTopLevel(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitMainTopLevel(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class ListExprContext : ParserRuleContext {
		public ListExprContext() { }
		public ListExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_listExpr; } }
		public virtual void CopyFrom(ListExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class EmptyListContext : ListExprContext {
		public ITerminalNode LEFTBRACE() { return GetToken(CalculatorExpressionParser.LEFTBRACE, 0); }
		public ITerminalNode RIGHTBRACE() { return GetToken(CalculatorExpressionParser.RIGHTBRACE, 0); }
		public EmptyListContext(ListExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterEmptyList(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitEmptyList(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEmptyList(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class NonemptyListContext : ListExprContext {
		public ITerminalNode LEFTBRACE() { return GetToken(CalculatorExpressionParser.LEFTBRACE, 0); }
		public NonemptyListContentContext nonemptyListContent() {
			return GetRuleContext<NonemptyListContentContext>(0);
		}
		public ITerminalNode RIGHTBRACE() { return GetToken(CalculatorExpressionParser.RIGHTBRACE, 0); }
		public NonemptyListContext(ListExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterNonemptyList(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitNonemptyList(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNonemptyList(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class NonemptyListContentContext : ParserRuleContext {
		public NonemptyListContentContext() { }
		public NonemptyListContentContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_nonemptyListContent; } }
		public virtual void CopyFrom(NonemptyListContentContext context) {
			base.CopyFrom(context);
		}
	}

	public class CompoundListContentContext : NonemptyListContentContext {
		public TopLevelExprContext topLevelExpr() {
			return GetRuleContext<TopLevelExprContext>(0);
		}
		public CommaAndExprListContext commaAndExprList() {
			return GetRuleContext<CommaAndExprListContext>(0);
		}
		public CompoundListContentContext(NonemptyListContentContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterCompoundListContent(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitCompoundListContent(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCompoundListContent(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SingletonListContentContext : NonemptyListContentContext {
		public TopLevelExprContext topLevelExpr() {
			return GetRuleContext<TopLevelExprContext>(0);
		}
		public SingletonListContentContext(NonemptyListContentContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterSingletonListContent(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitSingletonListContent(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSingletonListContent(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class CommaAndExprContext : ParserRuleContext {
		public CommaAndExprContext() { }
		public CommaAndExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_commaAndExpr; } }
		public virtual void CopyFrom(CommaAndExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class NonemptyListEntryContext : CommaAndExprContext {
		public ITerminalNode COMMA() { return GetToken(CalculatorExpressionParser.COMMA, 0); }
		public TopLevelExprContext topLevelExpr() {
			return GetRuleContext<TopLevelExprContext>(0);
		}
		public NonemptyListEntryContext(CommaAndExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterNonemptyListEntry(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitNonemptyListEntry(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNonemptyListEntry(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class CommaAndExprListContext : ParserRuleContext {
		public CommaAndExprListContext() { }
		public CommaAndExprListContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_commaAndExprList; } }
		public virtual void CopyFrom(CommaAndExprListContext context) {
			base.CopyFrom(context);
		}
	}

	public class CAEManyContext : CommaAndExprListContext {
		public CommaAndExprContext[] commaAndExpr() {
			return GetRuleContexts<CommaAndExprContext>();
		}
		public CommaAndExprContext commaAndExpr(int i) {
			return GetRuleContext<CommaAndExprContext>(i);
		}
		public CAEManyContext(CommaAndExprListContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterCAEMany(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitCAEMany(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCAEMany(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class CAEOneContext : CommaAndExprListContext {
		public CommaAndExprContext commaAndExpr() {
			return GetRuleContext<CommaAndExprContext>(0);
		}
		public CAEOneContext(CommaAndExprListContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterCAEOne(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitCAEOne(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCAEOne(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class RelationExprContext : ParserRuleContext {
		public RelationExprContext() { }
		public RelationExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_relationExpr; } }
		public virtual void CopyFrom(RelationExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class T6Context : RelationExprContext {
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public T6Context(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterT6(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitT6(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitT6(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class GreaterThanOrEqualContext : RelationExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public ITerminalNode GREATERTHANOREQUAL() { return GetToken(CalculatorExpressionParser.GREATERTHANOREQUAL, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public GreaterThanOrEqualContext(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterGreaterThanOrEqual(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitGreaterThanOrEqual(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitGreaterThanOrEqual(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class LessThanOrEqualContext : RelationExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public ITerminalNode LESSTHANOREQUAL() { return GetToken(CalculatorExpressionParser.LESSTHANOREQUAL, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public LessThanOrEqualContext(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterLessThanOrEqual(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitLessThanOrEqual(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitLessThanOrEqual(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class LessThanContext : RelationExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public ITerminalNode LESSTHAN() { return GetToken(CalculatorExpressionParser.LESSTHAN, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public LessThanContext(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterLessThan(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitLessThan(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitLessThan(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class GreaterThanContext : RelationExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public ITerminalNode GREATERTHAN() { return GetToken(CalculatorExpressionParser.GREATERTHAN, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public GreaterThanContext(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterGreaterThan(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitGreaterThan(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitGreaterThan(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class EqualsContext : RelationExprContext {
		public RelationExprContext relationExpr() {
			return GetRuleContext<RelationExprContext>(0);
		}
		public ITerminalNode EQUALS() { return GetToken(CalculatorExpressionParser.EQUALS, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public EqualsContext(RelationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterEquals(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitEquals(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEquals(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class StringExprContext : ParserRuleContext {
		public StringExprContext() { }
		public StringExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_stringExpr; } }
		public virtual void CopyFrom(StringExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class CompoundStringContext : StringExprContext {
		public ITerminalNode STRING() { return GetToken(CalculatorExpressionParser.STRING, 0); }
		public StringExprContext stringExpr() {
			return GetRuleContext<StringExprContext>(0);
		}
		public CompoundStringContext(StringExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterCompoundString(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitCompoundString(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCompoundString(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SingletonStringContext : StringExprContext {
		public ITerminalNode STRING() { return GetToken(CalculatorExpressionParser.STRING, 0); }
		public SingletonStringContext(StringExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterSingletonString(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitSingletonString(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSingletonString(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class FunctionArgumentContext : ParserRuleContext {
		public FunctionArgumentContext() { }
		public FunctionArgumentContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_functionArgument; } }
		public virtual void CopyFrom(FunctionArgumentContext context) {
			base.CopyFrom(context);
		}
	}

	public class AddSubtractArgumentContext : FunctionArgumentContext {
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public AddSubtractArgumentContext(FunctionArgumentContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterAddSubtractArgument(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitAddSubtractArgument(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitAddSubtractArgument(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class StringArgumentContext : FunctionArgumentContext {
		public StringExprContext stringExpr() {
			return GetRuleContext<StringExprContext>(0);
		}
		public StringArgumentContext(FunctionArgumentContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterStringArgument(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitStringArgument(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitStringArgument(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class AddSubtractExprContext : ParserRuleContext {
		public AddSubtractExprContext() { }
		public AddSubtractExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_addSubtractExpr; } }
		public virtual void CopyFrom(AddSubtractExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class SubtractionContext : AddSubtractExprContext {
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public ITerminalNode SUBTRACT() { return GetToken(CalculatorExpressionParser.SUBTRACT, 0); }
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public SubtractionContext(AddSubtractExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterSubtraction(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitSubtraction(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSubtraction(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class T1Context : AddSubtractExprContext {
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public T1Context(AddSubtractExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterT1(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitT1(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitT1(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class AdditionContext : AddSubtractExprContext {
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public ITerminalNode ADD() { return GetToken(CalculatorExpressionParser.ADD, 0); }
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public AdditionContext(AddSubtractExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterAddition(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitAddition(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitAddition(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class MultDivExprContext : ParserRuleContext {
		public MultDivExprContext() { }
		public MultDivExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_multDivExpr; } }
		public virtual void CopyFrom(MultDivExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class MultiplicationContext : MultDivExprContext {
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public ITerminalNode MULTIPLY() { return GetToken(CalculatorExpressionParser.MULTIPLY, 0); }
		public NegationExprContext negationExpr() {
			return GetRuleContext<NegationExprContext>(0);
		}
		public MultiplicationContext(MultDivExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterMultiplication(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitMultiplication(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitMultiplication(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class DivisionContext : MultDivExprContext {
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public ITerminalNode DIVIDE() { return GetToken(CalculatorExpressionParser.DIVIDE, 0); }
		public NegationExprContext negationExpr() {
			return GetRuleContext<NegationExprContext>(0);
		}
		public DivisionContext(MultDivExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterDivision(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitDivision(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitDivision(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class ImplicitMultiplicationContext : MultDivExprContext {
		public MultDivExprContext multDivExpr() {
			return GetRuleContext<MultDivExprContext>(0);
		}
		public PowExprContext powExpr() {
			return GetRuleContext<PowExprContext>(0);
		}
		public ImplicitMultiplicationContext(MultDivExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterImplicitMultiplication(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitImplicitMultiplication(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitImplicitMultiplication(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class T3Context : MultDivExprContext {
		public NegationExprContext negationExpr() {
			return GetRuleContext<NegationExprContext>(0);
		}
		public T3Context(MultDivExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterT3(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitT3(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitT3(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class NegationExprContext : ParserRuleContext {
		public NegationExprContext() { }
		public NegationExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_negationExpr; } }
		public virtual void CopyFrom(NegationExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class NegationContext : NegationExprContext {
		public ITerminalNode SUBTRACT() { return GetToken(CalculatorExpressionParser.SUBTRACT, 0); }
		public NegationExprContext negationExpr() {
			return GetRuleContext<NegationExprContext>(0);
		}
		public NegationContext(NegationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterNegation(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitNegation(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNegation(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class T2Context : NegationExprContext {
		public PowExprContext powExpr() {
			return GetRuleContext<PowExprContext>(0);
		}
		public T2Context(NegationExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterT2(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitT2(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitT2(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class PowExprContext : ParserRuleContext {
		public PowExprContext() { }
		public PowExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_powExpr; } }
		public virtual void CopyFrom(PowExprContext context) {
			base.CopyFrom(context);
		}
	}

	public class T4Context : PowExprContext {
		public AtomContext atom() {
			return GetRuleContext<AtomContext>(0);
		}
		public T4Context(PowExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterT4(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitT4(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitT4(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class PowRaiseContext : PowExprContext {
		public PowExprContext powExpr() {
			return GetRuleContext<PowExprContext>(0);
		}
		public ITerminalNode POW() { return GetToken(CalculatorExpressionParser.POW, 0); }
		public NegationExprContext negationExpr() {
			return GetRuleContext<NegationExprContext>(0);
		}
		public PowRaiseContext(PowExprContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterPowRaise(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitPowRaise(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitPowRaise(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class AtomContext : ParserRuleContext {
		public AtomContext() { }
		public AtomContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_atom; } }
		public virtual void CopyFrom(AtomContext context) {
			base.CopyFrom(context);
		}
	}

	public class ParensContext : AtomContext {
		public ITerminalNode LEFTPAREN() { return GetToken(CalculatorExpressionParser.LEFTPAREN, 0); }
		public AddSubtractExprContext addSubtractExpr() {
			return GetRuleContext<AddSubtractExprContext>(0);
		}
		public ITerminalNode RIGHTPAREN() { return GetToken(CalculatorExpressionParser.RIGHTPAREN, 0); }
		public ParensContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterParens(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitParens(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitParens(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class VariableContext : AtomContext {
		public ITerminalNode VARIABLE() { return GetToken(CalculatorExpressionParser.VARIABLE, 0); }
		public VariableContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterVariable(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitVariable(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitVariable(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class EExpressionContext : AtomContext {
		public EExprContext eExpr() {
			return GetRuleContext<EExprContext>(0);
		}
		public EExpressionContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterEExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitEExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEExpression(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class NumberContext : AtomContext {
		public ITerminalNode NUMBER() { return GetToken(CalculatorExpressionParser.NUMBER, 0); }
		public NumberContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterNumber(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitNumber(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNumber(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SymbolContext : AtomContext {
		public ITerminalNode SYMBOL() { return GetToken(CalculatorExpressionParser.SYMBOL, 0); }
		public SymbolContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterSymbol(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitSymbol(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSymbol(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class MyConstantContext : AtomContext {
		public ITerminalNode MYCONSTANT() { return GetToken(CalculatorExpressionParser.MYCONSTANT, 0); }
		public MyConstantContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterMyConstant(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitMyConstant(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitMyConstant(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class ListContext : AtomContext {
		public ListExprContext listExpr() {
			return GetRuleContext<ListExprContext>(0);
		}
		public ListContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterList(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitList(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitList(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class BooleanContext : AtomContext {
		public ITerminalNode BOOLEAN() { return GetToken(CalculatorExpressionParser.BOOLEAN, 0); }
		public BooleanContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterBoolean(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitBoolean(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitBoolean(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class FunctionCallContext : AtomContext {
		public ITerminalNode FUNC() { return GetToken(CalculatorExpressionParser.FUNC, 0); }
		public FunctionArgumentContext[] functionArgument() {
			return GetRuleContexts<FunctionArgumentContext>();
		}
		public FunctionArgumentContext functionArgument(int i) {
			return GetRuleContext<FunctionArgumentContext>(i);
		}
		public ITerminalNode RIGHTPAREN() { return GetToken(CalculatorExpressionParser.RIGHTPAREN, 0); }
		public ITerminalNode[] COMMA() { return GetTokens(CalculatorExpressionParser.COMMA); }
		public ITerminalNode COMMA(int i) {
			return GetToken(CalculatorExpressionParser.COMMA, i);
		}
		public FunctionCallContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterFunctionCall(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitFunctionCall(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitFunctionCall(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class NullContext : AtomContext {
		public ITerminalNode NULL() { return GetToken(CalculatorExpressionParser.NULL, 0); }
		public NullContext(AtomContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterNull(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitNull(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNull(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class EExprContext : ParserRuleContext {
		public ITerminalNode[] NUMBER() { return GetTokens(CalculatorExpressionParser.NUMBER); }
		public ITerminalNode NUMBER(int i) {
			return GetToken(CalculatorExpressionParser.NUMBER, i);
		}
		public ITerminalNode E() { return GetToken(CalculatorExpressionParser.E, 0); }
		public ITerminalNode ADD() { return GetToken(CalculatorExpressionParser.ADD, 0); }
		public ITerminalNode SUBTRACT() { return GetToken(CalculatorExpressionParser.SUBTRACT, 0); }
		public EExprContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_eExpr; } }
		public override void EnterRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.EnterEExpr(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			ICalculatorExpressionParserListener typedListener = listener as ICalculatorExpressionParserListener;
			if (typedListener != null) typedListener.ExitEExpr(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICalculatorExpressionParserVisitor<TResult> typedVisitor = visitor as ICalculatorExpressionParserVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEExpr(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public MainExprContext mainExpr() {
		MainExprContext _localctx = new MainExprContext(_ctx, State);
		EnterRule(_localctx, 0, RULE_mainExpr);
		try {
			_localctx = new MainRelationContext(_localctx);
			EnterOuterAlt(_localctx, 1);
			{
			State = 30;
			topLevelExpr();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public TopLevelExprContext topLevelExpr() {
		TopLevelExprContext _localctx = new TopLevelExprContext(_ctx, State);
		EnterRule(_localctx, 2, RULE_topLevelExpr);
		try {
			State = 34;
			_errHandler.Sync(this);
			switch (_input.La(1)) {
			case LEFTBRACE:
			case SUBTRACT:
			case VARIABLE:
			case NULL:
			case SYMBOL:
			case NUMBER:
			case LEFTPAREN:
			case FUNC:
			case BOOLEAN:
			case MYCONSTANT:
				_localctx = new MainTopLevelContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 32;
				relationExpr(0);
				}
				break;
			case STRING:
				_localctx = new MainStringContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 33;
				stringExpr();
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public ListExprContext listExpr() {
		ListExprContext _localctx = new ListExprContext(_ctx, State);
		EnterRule(_localctx, 4, RULE_listExpr);
		try {
			State = 42;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,1,_ctx) ) {
			case 1:
				_localctx = new EmptyListContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 36;
				Match(LEFTBRACE);
				State = 37;
				Match(RIGHTBRACE);
				}
				break;
			case 2:
				_localctx = new NonemptyListContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 38;
				Match(LEFTBRACE);
				State = 39;
				nonemptyListContent();
				State = 40;
				Match(RIGHTBRACE);
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public NonemptyListContentContext nonemptyListContent() {
		NonemptyListContentContext _localctx = new NonemptyListContentContext(_ctx, State);
		EnterRule(_localctx, 6, RULE_nonemptyListContent);
		try {
			State = 48;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,2,_ctx) ) {
			case 1:
				_localctx = new SingletonListContentContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 44;
				topLevelExpr();
				}
				break;
			case 2:
				_localctx = new CompoundListContentContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 45;
				topLevelExpr();
				State = 46;
				commaAndExprList();
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public CommaAndExprContext commaAndExpr() {
		CommaAndExprContext _localctx = new CommaAndExprContext(_ctx, State);
		EnterRule(_localctx, 8, RULE_commaAndExpr);
		try {
			_localctx = new NonemptyListEntryContext(_localctx);
			EnterOuterAlt(_localctx, 1);
			{
			State = 50;
			Match(COMMA);
			State = 51;
			topLevelExpr();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public CommaAndExprListContext commaAndExprList() {
		CommaAndExprListContext _localctx = new CommaAndExprListContext(_ctx, State);
		EnterRule(_localctx, 10, RULE_commaAndExprList);
		int _la;
		try {
			State = 60;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,4,_ctx) ) {
			case 1:
				_localctx = new CAEOneContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 53;
				commaAndExpr();
				}
				break;
			case 2:
				_localctx = new CAEManyContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 54;
				commaAndExpr();
				State = 56;
				_errHandler.Sync(this);
				_la = _input.La(1);
				do {
					{
					{
					State = 55;
					commaAndExpr();
					}
					}
					State = 58;
					_errHandler.Sync(this);
					_la = _input.La(1);
				} while ( _la==COMMA );
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public RelationExprContext relationExpr() {
		return relationExpr(0);
	}

	private RelationExprContext relationExpr(int _p) {
		ParserRuleContext _parentctx = _ctx;
		int _parentState = State;
		RelationExprContext _localctx = new RelationExprContext(_ctx, _parentState);
		RelationExprContext _prevctx = _localctx;
		int _startState = 12;
		EnterRecursionRule(_localctx, 12, RULE_relationExpr, _p);
		try {
			int _alt;
			EnterOuterAlt(_localctx, 1);
			{
			{
			_localctx = new T6Context(_localctx);
			_ctx = _localctx;
			_prevctx = _localctx;

			State = 63;
			addSubtractExpr(0);
			}
			_ctx.stop = _input.Lt(-1);
			State = 82;
			_errHandler.Sync(this);
			_alt = Interpreter.AdaptivePredict(_input,6,_ctx);
			while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.InvalidAltNumber ) {
				if ( _alt==1 ) {
					if ( _parseListeners != null ) TriggerExitRuleEvent();
					_prevctx = _localctx;
					{
					State = 80;
					_errHandler.Sync(this);
					switch ( Interpreter.AdaptivePredict(_input,5,_ctx) ) {
					case 1:
						{
						_localctx = new EqualsContext(new RelationExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_relationExpr);
						State = 65;
						if (!(Precpred(_ctx, 6))) throw new FailedPredicateException(this, "Precpred(_ctx, 6)");
						State = 66;
						Match(EQUALS);
						State = 67;
						addSubtractExpr(0);
						}
						break;
					case 2:
						{
						_localctx = new LessThanContext(new RelationExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_relationExpr);
						State = 68;
						if (!(Precpred(_ctx, 5))) throw new FailedPredicateException(this, "Precpred(_ctx, 5)");
						State = 69;
						Match(LESSTHAN);
						State = 70;
						addSubtractExpr(0);
						}
						break;
					case 3:
						{
						_localctx = new GreaterThanContext(new RelationExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_relationExpr);
						State = 71;
						if (!(Precpred(_ctx, 4))) throw new FailedPredicateException(this, "Precpred(_ctx, 4)");
						State = 72;
						Match(GREATERTHAN);
						State = 73;
						addSubtractExpr(0);
						}
						break;
					case 4:
						{
						_localctx = new LessThanOrEqualContext(new RelationExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_relationExpr);
						State = 74;
						if (!(Precpred(_ctx, 3))) throw new FailedPredicateException(this, "Precpred(_ctx, 3)");
						State = 75;
						Match(LESSTHANOREQUAL);
						State = 76;
						addSubtractExpr(0);
						}
						break;
					case 5:
						{
						_localctx = new GreaterThanOrEqualContext(new RelationExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_relationExpr);
						State = 77;
						if (!(Precpred(_ctx, 2))) throw new FailedPredicateException(this, "Precpred(_ctx, 2)");
						State = 78;
						Match(GREATERTHANOREQUAL);
						State = 79;
						addSubtractExpr(0);
						}
						break;
					}
					} 
				}
				State = 84;
				_errHandler.Sync(this);
				_alt = Interpreter.AdaptivePredict(_input,6,_ctx);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			UnrollRecursionContexts(_parentctx);
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public StringExprContext stringExpr() {
		StringExprContext _localctx = new StringExprContext(_ctx, State);
		EnterRule(_localctx, 14, RULE_stringExpr);
		try {
			State = 88;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,7,_ctx) ) {
			case 1:
				_localctx = new SingletonStringContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 85;
				Match(STRING);
				}
				break;
			case 2:
				_localctx = new CompoundStringContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 86;
				Match(STRING);
				State = 87;
				stringExpr();
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public FunctionArgumentContext functionArgument() {
		FunctionArgumentContext _localctx = new FunctionArgumentContext(_ctx, State);
		EnterRule(_localctx, 16, RULE_functionArgument);
		try {
			State = 92;
			_errHandler.Sync(this);
			switch (_input.La(1)) {
			case LEFTBRACE:
			case SUBTRACT:
			case VARIABLE:
			case NULL:
			case SYMBOL:
			case NUMBER:
			case LEFTPAREN:
			case FUNC:
			case BOOLEAN:
			case MYCONSTANT:
				_localctx = new AddSubtractArgumentContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 90;
				addSubtractExpr(0);
				}
				break;
			case STRING:
				_localctx = new StringArgumentContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 91;
				stringExpr();
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public AddSubtractExprContext addSubtractExpr() {
		return addSubtractExpr(0);
	}

	private AddSubtractExprContext addSubtractExpr(int _p) {
		ParserRuleContext _parentctx = _ctx;
		int _parentState = State;
		AddSubtractExprContext _localctx = new AddSubtractExprContext(_ctx, _parentState);
		AddSubtractExprContext _prevctx = _localctx;
		int _startState = 18;
		EnterRecursionRule(_localctx, 18, RULE_addSubtractExpr, _p);
		try {
			int _alt;
			EnterOuterAlt(_localctx, 1);
			{
			{
			_localctx = new T1Context(_localctx);
			_ctx = _localctx;
			_prevctx = _localctx;

			State = 95;
			multDivExpr(0);
			}
			_ctx.stop = _input.Lt(-1);
			State = 105;
			_errHandler.Sync(this);
			_alt = Interpreter.AdaptivePredict(_input,10,_ctx);
			while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.InvalidAltNumber ) {
				if ( _alt==1 ) {
					if ( _parseListeners != null ) TriggerExitRuleEvent();
					_prevctx = _localctx;
					{
					State = 103;
					_errHandler.Sync(this);
					switch ( Interpreter.AdaptivePredict(_input,9,_ctx) ) {
					case 1:
						{
						_localctx = new AdditionContext(new AddSubtractExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_addSubtractExpr);
						State = 97;
						if (!(Precpred(_ctx, 3))) throw new FailedPredicateException(this, "Precpred(_ctx, 3)");
						State = 98;
						Match(ADD);
						State = 99;
						multDivExpr(0);
						}
						break;
					case 2:
						{
						_localctx = new SubtractionContext(new AddSubtractExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_addSubtractExpr);
						State = 100;
						if (!(Precpred(_ctx, 2))) throw new FailedPredicateException(this, "Precpred(_ctx, 2)");
						State = 101;
						Match(SUBTRACT);
						State = 102;
						multDivExpr(0);
						}
						break;
					}
					} 
				}
				State = 107;
				_errHandler.Sync(this);
				_alt = Interpreter.AdaptivePredict(_input,10,_ctx);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			UnrollRecursionContexts(_parentctx);
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public MultDivExprContext multDivExpr() {
		return multDivExpr(0);
	}

	private MultDivExprContext multDivExpr(int _p) {
		ParserRuleContext _parentctx = _ctx;
		int _parentState = State;
		MultDivExprContext _localctx = new MultDivExprContext(_ctx, _parentState);
		MultDivExprContext _prevctx = _localctx;
		int _startState = 20;
		EnterRecursionRule(_localctx, 20, RULE_multDivExpr, _p);
		try {
			int _alt;
			EnterOuterAlt(_localctx, 1);
			{
			{
			_localctx = new T3Context(_localctx);
			_ctx = _localctx;
			_prevctx = _localctx;

			State = 109;
			negationExpr();
			}
			_ctx.stop = _input.Lt(-1);
			State = 121;
			_errHandler.Sync(this);
			_alt = Interpreter.AdaptivePredict(_input,12,_ctx);
			while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.InvalidAltNumber ) {
				if ( _alt==1 ) {
					if ( _parseListeners != null ) TriggerExitRuleEvent();
					_prevctx = _localctx;
					{
					State = 119;
					_errHandler.Sync(this);
					switch ( Interpreter.AdaptivePredict(_input,11,_ctx) ) {
					case 1:
						{
						_localctx = new MultiplicationContext(new MultDivExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_multDivExpr);
						State = 111;
						if (!(Precpred(_ctx, 4))) throw new FailedPredicateException(this, "Precpred(_ctx, 4)");
						State = 112;
						Match(MULTIPLY);
						State = 113;
						negationExpr();
						}
						break;
					case 2:
						{
						_localctx = new DivisionContext(new MultDivExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_multDivExpr);
						State = 114;
						if (!(Precpred(_ctx, 3))) throw new FailedPredicateException(this, "Precpred(_ctx, 3)");
						State = 115;
						Match(DIVIDE);
						State = 116;
						negationExpr();
						}
						break;
					case 3:
						{
						_localctx = new ImplicitMultiplicationContext(new MultDivExprContext(_parentctx, _parentState));
						PushNewRecursionContext(_localctx, _startState, RULE_multDivExpr);
						State = 117;
						if (!(Precpred(_ctx, 2))) throw new FailedPredicateException(this, "Precpred(_ctx, 2)");
						State = 118;
						powExpr(0);
						}
						break;
					}
					} 
				}
				State = 123;
				_errHandler.Sync(this);
				_alt = Interpreter.AdaptivePredict(_input,12,_ctx);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			UnrollRecursionContexts(_parentctx);
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public NegationExprContext negationExpr() {
		NegationExprContext _localctx = new NegationExprContext(_ctx, State);
		EnterRule(_localctx, 22, RULE_negationExpr);
		try {
			State = 127;
			_errHandler.Sync(this);
			switch (_input.La(1)) {
			case SUBTRACT:
				_localctx = new NegationContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 124;
				Match(SUBTRACT);
				State = 125;
				negationExpr();
				}
				break;
			case LEFTBRACE:
			case VARIABLE:
			case NULL:
			case SYMBOL:
			case NUMBER:
			case LEFTPAREN:
			case FUNC:
			case BOOLEAN:
			case MYCONSTANT:
				_localctx = new T2Context(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 126;
				powExpr(0);
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public PowExprContext powExpr() {
		return powExpr(0);
	}

	private PowExprContext powExpr(int _p) {
		ParserRuleContext _parentctx = _ctx;
		int _parentState = State;
		PowExprContext _localctx = new PowExprContext(_ctx, _parentState);
		PowExprContext _prevctx = _localctx;
		int _startState = 24;
		EnterRecursionRule(_localctx, 24, RULE_powExpr, _p);
		try {
			int _alt;
			EnterOuterAlt(_localctx, 1);
			{
			{
			_localctx = new T4Context(_localctx);
			_ctx = _localctx;
			_prevctx = _localctx;

			State = 130;
			atom();
			}
			_ctx.stop = _input.Lt(-1);
			State = 137;
			_errHandler.Sync(this);
			_alt = Interpreter.AdaptivePredict(_input,14,_ctx);
			while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.InvalidAltNumber ) {
				if ( _alt==1 ) {
					if ( _parseListeners != null ) TriggerExitRuleEvent();
					_prevctx = _localctx;
					{
					{
					_localctx = new PowRaiseContext(new PowExprContext(_parentctx, _parentState));
					PushNewRecursionContext(_localctx, _startState, RULE_powExpr);
					State = 132;
					if (!(Precpred(_ctx, 2))) throw new FailedPredicateException(this, "Precpred(_ctx, 2)");
					State = 133;
					Match(POW);
					State = 134;
					negationExpr();
					}
					} 
				}
				State = 139;
				_errHandler.Sync(this);
				_alt = Interpreter.AdaptivePredict(_input,14,_ctx);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			UnrollRecursionContexts(_parentctx);
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public AtomContext atom() {
		AtomContext _localctx = new AtomContext(_ctx, State);
		EnterRule(_localctx, 26, RULE_atom);
		int _la;
		try {
			State = 163;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,16,_ctx) ) {
			case 1:
				_localctx = new VariableContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 140;
				Match(VARIABLE);
				}
				break;
			case 2:
				_localctx = new NullContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 141;
				Match(NULL);
				}
				break;
			case 3:
				_localctx = new SymbolContext(_localctx);
				EnterOuterAlt(_localctx, 3);
				{
				State = 142;
				Match(SYMBOL);
				}
				break;
			case 4:
				_localctx = new NumberContext(_localctx);
				EnterOuterAlt(_localctx, 4);
				{
				State = 143;
				Match(NUMBER);
				}
				break;
			case 5:
				_localctx = new EExpressionContext(_localctx);
				EnterOuterAlt(_localctx, 5);
				{
				State = 144;
				eExpr();
				}
				break;
			case 6:
				_localctx = new ParensContext(_localctx);
				EnterOuterAlt(_localctx, 6);
				{
				State = 145;
				Match(LEFTPAREN);
				State = 146;
				addSubtractExpr(0);
				State = 147;
				Match(RIGHTPAREN);
				}
				break;
			case 7:
				_localctx = new FunctionCallContext(_localctx);
				EnterOuterAlt(_localctx, 7);
				{
				State = 149;
				Match(FUNC);
				State = 150;
				functionArgument();
				State = 155;
				_errHandler.Sync(this);
				_la = _input.La(1);
				while (_la==COMMA) {
					{
					{
					State = 151;
					Match(COMMA);
					State = 152;
					functionArgument();
					}
					}
					State = 157;
					_errHandler.Sync(this);
					_la = _input.La(1);
				}
				State = 158;
				Match(RIGHTPAREN);
				}
				break;
			case 8:
				_localctx = new BooleanContext(_localctx);
				EnterOuterAlt(_localctx, 8);
				{
				State = 160;
				Match(BOOLEAN);
				}
				break;
			case 9:
				_localctx = new MyConstantContext(_localctx);
				EnterOuterAlt(_localctx, 9);
				{
				State = 161;
				Match(MYCONSTANT);
				}
				break;
			case 10:
				_localctx = new ListContext(_localctx);
				EnterOuterAlt(_localctx, 10);
				{
				State = 162;
				listExpr();
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public EExprContext eExpr() {
		EExprContext _localctx = new EExprContext(_ctx, State);
		EnterRule(_localctx, 28, RULE_eExpr);
		try {
			State = 176;
			_errHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,17,_ctx) ) {
			case 1:
				EnterOuterAlt(_localctx, 1);
				{
				State = 165;
				Match(NUMBER);
				State = 166;
				Match(E);
				State = 167;
				Match(NUMBER);
				}
				break;
			case 2:
				EnterOuterAlt(_localctx, 2);
				{
				State = 168;
				Match(NUMBER);
				State = 169;
				Match(E);
				State = 170;
				Match(ADD);
				State = 171;
				Match(NUMBER);
				}
				break;
			case 3:
				EnterOuterAlt(_localctx, 3);
				{
				State = 172;
				Match(NUMBER);
				State = 173;
				Match(E);
				State = 174;
				Match(SUBTRACT);
				State = 175;
				Match(NUMBER);
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			_errHandler.ReportError(this, re);
			_errHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public override bool Sempred(RuleContext _localctx, int ruleIndex, int predIndex) {
		switch (ruleIndex) {
		case 6: return relationExpr_sempred((RelationExprContext)_localctx, predIndex);

		case 9: return addSubtractExpr_sempred((AddSubtractExprContext)_localctx, predIndex);

		case 10: return multDivExpr_sempred((MultDivExprContext)_localctx, predIndex);

		case 12: return powExpr_sempred((PowExprContext)_localctx, predIndex);
		}
		return true;
	}
	private bool relationExpr_sempred(RelationExprContext _localctx, int predIndex) {
		switch (predIndex) {
		case 0: return Precpred(_ctx, 6);

		case 1: return Precpred(_ctx, 5);

		case 2: return Precpred(_ctx, 4);

		case 3: return Precpred(_ctx, 3);

		case 4: return Precpred(_ctx, 2);
		}
		return true;
	}
	private bool addSubtractExpr_sempred(AddSubtractExprContext _localctx, int predIndex) {
		switch (predIndex) {
		case 5: return Precpred(_ctx, 3);

		case 6: return Precpred(_ctx, 2);
		}
		return true;
	}
	private bool multDivExpr_sempred(MultDivExprContext _localctx, int predIndex) {
		switch (predIndex) {
		case 7: return Precpred(_ctx, 4);

		case 8: return Precpred(_ctx, 3);

		case 9: return Precpred(_ctx, 2);
		}
		return true;
	}
	private bool powExpr_sempred(PowExprContext _localctx, int predIndex) {
		switch (predIndex) {
		case 10: return Precpred(_ctx, 2);
		}
		return true;
	}

	public static readonly string _serializedATN =
		"\x3\xAF6F\x8320\x479D\xB75C\x4880\x1605\x191C\xAB37\x3\x1A\xB5\x4\x2\t"+
		"\x2\x4\x3\t\x3\x4\x4\t\x4\x4\x5\t\x5\x4\x6\t\x6\x4\a\t\a\x4\b\t\b\x4\t"+
		"\t\t\x4\n\t\n\x4\v\t\v\x4\f\t\f\x4\r\t\r\x4\xE\t\xE\x4\xF\t\xF\x4\x10"+
		"\t\x10\x3\x2\x3\x2\x3\x3\x3\x3\x5\x3%\n\x3\x3\x4\x3\x4\x3\x4\x3\x4\x3"+
		"\x4\x3\x4\x5\x4-\n\x4\x3\x5\x3\x5\x3\x5\x3\x5\x5\x5\x33\n\x5\x3\x6\x3"+
		"\x6\x3\x6\x3\a\x3\a\x3\a\x6\a;\n\a\r\a\xE\a<\x5\a?\n\a\x3\b\x3\b\x3\b"+
		"\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b\x3\b"+
		"\x3\b\a\bS\n\b\f\b\xE\bV\v\b\x3\t\x3\t\x3\t\x5\t[\n\t\x3\n\x3\n\x5\n_"+
		"\n\n\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\x3\v\a\vj\n\v\f\v\xE\vm\v"+
		"\v\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\x3\f\a\fz\n\f\f\f"+
		"\xE\f}\v\f\x3\r\x3\r\x3\r\x5\r\x82\n\r\x3\xE\x3\xE\x3\xE\x3\xE\x3\xE\x3"+
		"\xE\a\xE\x8A\n\xE\f\xE\xE\xE\x8D\v\xE\x3\xF\x3\xF\x3\xF\x3\xF\x3\xF\x3"+
		"\xF\x3\xF\x3\xF\x3\xF\x3\xF\x3\xF\x3\xF\x3\xF\a\xF\x9C\n\xF\f\xF\xE\xF"+
		"\x9F\v\xF\x3\xF\x3\xF\x3\xF\x3\xF\x3\xF\x5\xF\xA6\n\xF\x3\x10\x3\x10\x3"+
		"\x10\x3\x10\x3\x10\x3\x10\x3\x10\x3\x10\x3\x10\x3\x10\x3\x10\x5\x10\xB3"+
		"\n\x10\x3\x10\x2\x2\x6\xE\x14\x16\x1A\x11\x2\x2\x4\x2\x6\x2\b\x2\n\x2"+
		"\f\x2\xE\x2\x10\x2\x12\x2\x14\x2\x16\x2\x18\x2\x1A\x2\x1C\x2\x1E\x2\x2"+
		"\x2\xC4\x2 \x3\x2\x2\x2\x4$\x3\x2\x2\x2\x6,\x3\x2\x2\x2\b\x32\x3\x2\x2"+
		"\x2\n\x34\x3\x2\x2\x2\f>\x3\x2\x2\x2\xE@\x3\x2\x2\x2\x10Z\x3\x2\x2\x2"+
		"\x12^\x3\x2\x2\x2\x14`\x3\x2\x2\x2\x16n\x3\x2\x2\x2\x18\x81\x3\x2\x2\x2"+
		"\x1A\x83\x3\x2\x2\x2\x1C\xA5\x3\x2\x2\x2\x1E\xB2\x3\x2\x2\x2 !\x5\x4\x3"+
		"\x2!\x3\x3\x2\x2\x2\"%\x5\xE\b\x2#%\x5\x10\t\x2$\"\x3\x2\x2\x2$#\x3\x2"+
		"\x2\x2%\x5\x3\x2\x2\x2&\'\a\x3\x2\x2\'-\a\x4\x2\x2()\a\x3\x2\x2)*\x5\b"+
		"\x5\x2*+\a\x4\x2\x2+-\x3\x2\x2\x2,&\x3\x2\x2\x2,(\x3\x2\x2\x2-\a\x3\x2"+
		"\x2\x2.\x33\x5\x4\x3\x2/\x30\x5\x4\x3\x2\x30\x31\x5\f\a\x2\x31\x33\x3"+
		"\x2\x2\x2\x32.\x3\x2\x2\x2\x32/\x3\x2\x2\x2\x33\t\x3\x2\x2\x2\x34\x35"+
		"\a\x5\x2\x2\x35\x36\x5\x4\x3\x2\x36\v\x3\x2\x2\x2\x37?\x5\n\x6\x2\x38"+
		":\x5\n\x6\x2\x39;\x5\n\x6\x2:\x39\x3\x2\x2\x2;<\x3\x2\x2\x2<:\x3\x2\x2"+
		"\x2<=\x3\x2\x2\x2=?\x3\x2\x2\x2>\x37\x3\x2\x2\x2>\x38\x3\x2\x2\x2?\r\x3"+
		"\x2\x2\x2@\x41\b\b\x1\x2\x41\x42\x5\x14\v\x2\x42T\x3\x2\x2\x2\x43\x44"+
		"\f\b\x2\x2\x44\x45\a\x6\x2\x2\x45S\x5\x14\v\x2\x46G\f\a\x2\x2GH\a\a\x2"+
		"\x2HS\x5\x14\v\x2IJ\f\x6\x2\x2JK\a\b\x2\x2KS\x5\x14\v\x2LM\f\x5\x2\x2"+
		"MN\a\t\x2\x2NS\x5\x14\v\x2OP\f\x4\x2\x2PQ\a\n\x2\x2QS\x5\x14\v\x2R\x43"+
		"\x3\x2\x2\x2R\x46\x3\x2\x2\x2RI\x3\x2\x2\x2RL\x3\x2\x2\x2RO\x3\x2\x2\x2"+
		"SV\x3\x2\x2\x2TR\x3\x2\x2\x2TU\x3\x2\x2\x2U\xF\x3\x2\x2\x2VT\x3\x2\x2"+
		"\x2W[\a\v\x2\x2XY\a\v\x2\x2Y[\x5\x10\t\x2ZW\x3\x2\x2\x2ZX\x3\x2\x2\x2"+
		"[\x11\x3\x2\x2\x2\\_\x5\x14\v\x2]_\x5\x10\t\x2^\\\x3\x2\x2\x2^]\x3\x2"+
		"\x2\x2_\x13\x3\x2\x2\x2`\x61\b\v\x1\x2\x61\x62\x5\x16\f\x2\x62k\x3\x2"+
		"\x2\x2\x63\x64\f\x5\x2\x2\x64\x65\a\f\x2\x2\x65j\x5\x16\f\x2\x66g\f\x4"+
		"\x2\x2gh\a\r\x2\x2hj\x5\x16\f\x2i\x63\x3\x2\x2\x2i\x66\x3\x2\x2\x2jm\x3"+
		"\x2\x2\x2ki\x3\x2\x2\x2kl\x3\x2\x2\x2l\x15\x3\x2\x2\x2mk\x3\x2\x2\x2n"+
		"o\b\f\x1\x2op\x5\x18\r\x2p{\x3\x2\x2\x2qr\f\x6\x2\x2rs\a\xE\x2\x2sz\x5"+
		"\x18\r\x2tu\f\x5\x2\x2uv\a\xF\x2\x2vz\x5\x18\r\x2wx\f\x4\x2\x2xz\x5\x1A"+
		"\xE\x2yq\x3\x2\x2\x2yt\x3\x2\x2\x2yw\x3\x2\x2\x2z}\x3\x2\x2\x2{y\x3\x2"+
		"\x2\x2{|\x3\x2\x2\x2|\x17\x3\x2\x2\x2}{\x3\x2\x2\x2~\x7F\a\r\x2\x2\x7F"+
		"\x82\x5\x18\r\x2\x80\x82\x5\x1A\xE\x2\x81~\x3\x2\x2\x2\x81\x80\x3\x2\x2"+
		"\x2\x82\x19\x3\x2\x2\x2\x83\x84\b\xE\x1\x2\x84\x85\x5\x1C\xF\x2\x85\x8B"+
		"\x3\x2\x2\x2\x86\x87\f\x4\x2\x2\x87\x88\a\x10\x2\x2\x88\x8A\x5\x18\r\x2"+
		"\x89\x86\x3\x2\x2\x2\x8A\x8D\x3\x2\x2\x2\x8B\x89\x3\x2\x2\x2\x8B\x8C\x3"+
		"\x2\x2\x2\x8C\x1B\x3\x2\x2\x2\x8D\x8B\x3\x2\x2\x2\x8E\xA6\a\x11\x2\x2"+
		"\x8F\xA6\a\x12\x2\x2\x90\xA6\a\x13\x2\x2\x91\xA6\a\x14\x2\x2\x92\xA6\x5"+
		"\x1E\x10\x2\x93\x94\a\x15\x2\x2\x94\x95\x5\x14\v\x2\x95\x96\a\x16\x2\x2"+
		"\x96\xA6\x3\x2\x2\x2\x97\x98\a\x17\x2\x2\x98\x9D\x5\x12\n\x2\x99\x9A\a"+
		"\x5\x2\x2\x9A\x9C\x5\x12\n\x2\x9B\x99\x3\x2\x2\x2\x9C\x9F\x3\x2\x2\x2"+
		"\x9D\x9B\x3\x2\x2\x2\x9D\x9E\x3\x2\x2\x2\x9E\xA0\x3\x2\x2\x2\x9F\x9D\x3"+
		"\x2\x2\x2\xA0\xA1\a\x16\x2\x2\xA1\xA6\x3\x2\x2\x2\xA2\xA6\a\x18\x2\x2"+
		"\xA3\xA6\a\x19\x2\x2\xA4\xA6\x5\x6\x4\x2\xA5\x8E\x3\x2\x2\x2\xA5\x8F\x3"+
		"\x2\x2\x2\xA5\x90\x3\x2\x2\x2\xA5\x91\x3\x2\x2\x2\xA5\x92\x3\x2\x2\x2"+
		"\xA5\x93\x3\x2\x2\x2\xA5\x97\x3\x2\x2\x2\xA5\xA2\x3\x2\x2\x2\xA5\xA3\x3"+
		"\x2\x2\x2\xA5\xA4\x3\x2\x2\x2\xA6\x1D\x3\x2\x2\x2\xA7\xA8\a\x14\x2\x2"+
		"\xA8\xA9\a\x1A\x2\x2\xA9\xB3\a\x14\x2\x2\xAA\xAB\a\x14\x2\x2\xAB\xAC\a"+
		"\x1A\x2\x2\xAC\xAD\a\f\x2\x2\xAD\xB3\a\x14\x2\x2\xAE\xAF\a\x14\x2\x2\xAF"+
		"\xB0\a\x1A\x2\x2\xB0\xB1\a\r\x2\x2\xB1\xB3\a\x14\x2\x2\xB2\xA7\x3\x2\x2"+
		"\x2\xB2\xAA\x3\x2\x2\x2\xB2\xAE\x3\x2\x2\x2\xB3\x1F\x3\x2\x2\x2\x14$,"+
		"\x32<>RTZ^iky{\x81\x8B\x9D\xA5\xB2";
	public static readonly ATN _ATN =
		new ATNDeserializer().Deserialize(_serializedATN.ToCharArray());
}
} // namespace Antlr
