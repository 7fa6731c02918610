using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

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

/// <summary>
/// This interface defines a complete generic visitor for a parse tree produced
/// by <see cref="CalculatorExpressionParser"/>.
/// </summary>
/// <typeparam name="Result">The return type of the visit operation.</typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
[System.CLSCompliant(false)]
public interface ICalculatorExpressionParserVisitor<Result> : IParseTreeVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.cAEMany"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.cAEOne"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.parens"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitParens([NotNull] CalculatorExpressionParser.ParensContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.variable"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitVariable([NotNull] CalculatorExpressionParser.VariableContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.eExpression"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.number"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNumber([NotNull] CalculatorExpressionParser.NumberContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.symbol"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSymbol([NotNull] CalculatorExpressionParser.SymbolContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.myConstant"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.list"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitList([NotNull] CalculatorExpressionParser.ListContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.boolean"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitBoolean([NotNull] CalculatorExpressionParser.BooleanContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.functionCall"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.null"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNull([NotNull] CalculatorExpressionParser.NullContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.emptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.negation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNegation([NotNull] CalculatorExpressionParser.NegationContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.t2"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitT2([NotNull] CalculatorExpressionParser.T2Context context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.compoundString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.singletonString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListEntry"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.subtraction"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.t1"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitT1([NotNull] CalculatorExpressionParser.T1Context context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.addition"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAddition([NotNull] CalculatorExpressionParser.AdditionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.mainRelation"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.t4"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitT4([NotNull] CalculatorExpressionParser.T4Context context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.powRaise"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.stringArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.multiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.division"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitDivision([NotNull] CalculatorExpressionParser.DivisionContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.implicitMultiplication"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.t3"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitT3([NotNull] CalculatorExpressionParser.T3Context context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.mainString"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMainString([NotNull] CalculatorExpressionParser.MainStringContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.mainTopLevel"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.t6"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitT6([NotNull] CalculatorExpressionParser.T6Context context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.greaterThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.lessThanOrEqual"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.lessThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitLessThan([NotNull] CalculatorExpressionParser.LessThanContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.greaterThan"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.equals"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEquals([NotNull] CalculatorExpressionParser.EqualsContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.compoundListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.singletonListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.mainExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.topLevelExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.listExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitListExpr([NotNull] CalculatorExpressionParser.ListExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.nonemptyListContent"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.commaAndExprList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.relationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.stringExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.functionArgument"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.addSubtractExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.multDivExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.negationExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.powExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.atom"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitAtom([NotNull] CalculatorExpressionParser.AtomContext context);
	/// <summary>
	/// Visit a parse tree produced by <see cref="CalculatorExpressionParser.eExpr"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	Result VisitEExpr([NotNull] CalculatorExpressionParser.EExprContext context);
}
} // namespace Antlr
