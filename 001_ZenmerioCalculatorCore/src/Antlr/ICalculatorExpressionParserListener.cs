using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Antlr {
using System;
using DFA = Antlr4.Runtime.Dfa.DFA;
using ATN = Antlr4.Runtime.Atn.ATN;
using ATNConfigSet = Antlr4.Runtime.Atn.ATNConfigSet;
using ATNDeserializer = Antlr4.Runtime.Atn.ATNDeserializer;
using ParserATNSimulator = Antlr4.Runtime.Atn.ParserATNSimulator;
using PredictionContextCache = Antlr4.Runtime.Atn.PredictionContextCache;
using DecisionInfo = Antlr4.Runtime.Atn.DecisionInfo;
using Antlr4.Runtime.Misc;
using System.CodeDom.Compiler;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using IToken = Antlr4.Runtime.IToken;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public interface ICalculatorExpressionParserListener : IParseTreeListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.cAEMany"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.cAEMany"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.cAEOne"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.cAEOne"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.parens"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterParens([NotNull] CalculatorExpressionParser.ParensContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.parens"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitParens([NotNull] CalculatorExpressionParser.ParensContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.variable"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVariable([NotNull] CalculatorExpressionParser.VariableContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.variable"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVariable([NotNull] CalculatorExpressionParser.VariableContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.eExpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.eExpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.number"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNumber([NotNull] CalculatorExpressionParser.NumberContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.number"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNumber([NotNull] CalculatorExpressionParser.NumberContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.symbol"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSymbol([NotNull] CalculatorExpressionParser.SymbolContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.symbol"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSymbol([NotNull] CalculatorExpressionParser.SymbolContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.myConstant"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.myConstant"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.list"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterList([NotNull] CalculatorExpressionParser.ListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.list"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitList([NotNull] CalculatorExpressionParser.ListContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.boolean"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBoolean([NotNull] CalculatorExpressionParser.BooleanContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.boolean"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBoolean([NotNull] CalculatorExpressionParser.BooleanContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.functionCall"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.functionCall"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.null"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNull([NotNull] CalculatorExpressionParser.NullContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.null"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNull([NotNull] CalculatorExpressionParser.NullContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.emptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.emptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.negation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNegation([NotNull] CalculatorExpressionParser.NegationContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.negation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNegation([NotNull] CalculatorExpressionParser.NegationContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.t2"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterT2([NotNull] CalculatorExpressionParser.T2Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.t2"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitT2([NotNull] CalculatorExpressionParser.T2Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.compoundString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.compoundString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.singletonString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.singletonString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListEntry"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListEntry"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.subtraction"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.subtraction"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.t1"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterT1([NotNull] CalculatorExpressionParser.T1Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.t1"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitT1([NotNull] CalculatorExpressionParser.T1Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.addition"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAddition([NotNull] CalculatorExpressionParser.AdditionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.addition"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAddition([NotNull] CalculatorExpressionParser.AdditionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.mainRelation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.mainRelation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.t4"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterT4([NotNull] CalculatorExpressionParser.T4Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.t4"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitT4([NotNull] CalculatorExpressionParser.T4Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.powRaise"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.powRaise"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.stringArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.stringArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.multiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.multiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.division"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterDivision([NotNull] CalculatorExpressionParser.DivisionContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.division"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitDivision([NotNull] CalculatorExpressionParser.DivisionContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.implicitMultiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.implicitMultiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.t3"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterT3([NotNull] CalculatorExpressionParser.T3Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.t3"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitT3([NotNull] CalculatorExpressionParser.T3Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.mainString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMainString([NotNull] CalculatorExpressionParser.MainStringContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.mainString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMainString([NotNull] CalculatorExpressionParser.MainStringContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.mainTopLevel"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.mainTopLevel"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.t6"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterT6([NotNull] CalculatorExpressionParser.T6Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.t6"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitT6([NotNull] CalculatorExpressionParser.T6Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.greaterThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.greaterThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.lessThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.lessThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.lessThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterLessThan([NotNull] CalculatorExpressionParser.LessThanContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.lessThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitLessThan([NotNull] CalculatorExpressionParser.LessThanContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.greaterThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.greaterThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.equals"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEquals([NotNull] CalculatorExpressionParser.EqualsContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.equals"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEquals([NotNull] CalculatorExpressionParser.EqualsContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.compoundListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.compoundListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.singletonListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.singletonListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.mainExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.mainExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.topLevelExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.topLevelExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.listExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterListExpr([NotNull] CalculatorExpressionParser.ListExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.listExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitListExpr([NotNull] CalculatorExpressionParser.ListExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExprList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExprList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.relationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.relationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.stringExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.stringExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.functionArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.functionArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.multDivExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.multDivExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.negationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.negationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.powExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.powExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.atom"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAtom([NotNull] CalculatorExpressionParser.AtomContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.atom"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAtom([NotNull] CalculatorExpressionParser.AtomContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="CalculatorExpressionParser.eExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEExpr([NotNull] CalculatorExpressionParser.EExprContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="CalculatorExpressionParser.eExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEExpr([NotNull] CalculatorExpressionParser.EExprContext context);
}
} // namespace Antlr
