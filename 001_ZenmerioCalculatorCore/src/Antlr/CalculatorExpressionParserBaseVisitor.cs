namespace Antlr {
    using Antlr4.Runtime;
    using Antlr4.Runtime.Misc;
    using Antlr4.Runtime.Tree;
    using IToken = Antlr4.Runtime.IToken;
    using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

    /// <summary>
    /// This is an implementation of {@see ICalculatorExpressionParserVisitor{Result}} that blindly
    /// visits all nodes in the tree and returns a default value.
    ///
    /// <p/>
    /// The default implementation of each node method is to simply call {@see #visitChildren}.
    /// This implementation is the result of applying the parser option <tt>-visitor</tt> to the
    /// CalculatorExpressionParser.g4 file. Subclasses may wish to override each method individually
    /// to introduce different behavior.
    /// </summary>
    /// <typeparam name="Result">The return type of the visit operation.</typeparam>
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
    [System.CLSCompliant(false)]
    public class CalculatorExpressionParserBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, ICalculatorExpressionParserVisitor<Result> {
        public virtual Result VisitCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context) { return VisitChildren(context); }
        public virtual Result VisitCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context) { return VisitChildren(context); }
        public virtual Result VisitParens([NotNull] CalculatorExpressionParser.ParensContext context) { return VisitChildren(context); }
        public virtual Result VisitVariable([NotNull] CalculatorExpressionParser.VariableContext context) { return VisitChildren(context); }
        public virtual Result VisitEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context) { return VisitChildren(context); }
        public virtual Result VisitNumber([NotNull] CalculatorExpressionParser.NumberContext context) { return VisitChildren(context); }
        public virtual Result VisitSymbol([NotNull] CalculatorExpressionParser.SymbolContext context) { return VisitChildren(context); }
        public virtual Result VisitMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context) { return VisitChildren(context); }
        public virtual Result VisitList([NotNull] CalculatorExpressionParser.ListContext context) { return VisitChildren(context); }
        public virtual Result VisitBoolean([NotNull] CalculatorExpressionParser.BooleanContext context) { return VisitChildren(context); }
        public virtual Result VisitFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context) { return VisitChildren(context); }
        public virtual Result VisitNull([NotNull] CalculatorExpressionParser.NullContext context) { return VisitChildren(context); }
        public virtual Result VisitEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context) { return VisitChildren(context); }
        public virtual Result VisitNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context) { return VisitChildren(context); }
        public virtual Result VisitNegation([NotNull] CalculatorExpressionParser.NegationContext context) { return VisitChildren(context); }
        public virtual Result VisitT2([NotNull] CalculatorExpressionParser.T2Context context) { return VisitChildren(context); }
        public virtual Result VisitCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context) { return VisitChildren(context); }
        public virtual Result VisitSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context) { return VisitChildren(context); }
        public virtual Result VisitNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context) { return VisitChildren(context); }
        public virtual Result VisitSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context) { return VisitChildren(context); }
        public virtual Result VisitT1([NotNull] CalculatorExpressionParser.T1Context context) { return VisitChildren(context); }
        public virtual Result VisitAddition([NotNull] CalculatorExpressionParser.AdditionContext context) { return VisitChildren(context); }
        public virtual Result VisitMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context) { return VisitChildren(context); }
        public virtual Result VisitT4([NotNull] CalculatorExpressionParser.T4Context context) { return VisitChildren(context); }
        public virtual Result VisitPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context) { return VisitChildren(context); }
        public virtual Result VisitAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context) { return VisitChildren(context); }
        public virtual Result VisitStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context) { return VisitChildren(context); }
        public virtual Result VisitMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context) { return VisitChildren(context); }
        public virtual Result VisitDivision([NotNull] CalculatorExpressionParser.DivisionContext context) { return VisitChildren(context); }
        public virtual Result VisitImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context) { return VisitChildren(context); }
        public virtual Result VisitT3([NotNull] CalculatorExpressionParser.T3Context context) { return VisitChildren(context); }
        public virtual Result VisitMainString([NotNull] CalculatorExpressionParser.MainStringContext context) { return VisitChildren(context); }
        public virtual Result VisitMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context) { return VisitChildren(context); }
        public virtual Result VisitT6([NotNull] CalculatorExpressionParser.T6Context context) { return VisitChildren(context); }
        public virtual Result VisitGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context) { return VisitChildren(context); }
        public virtual Result VisitLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context) { return VisitChildren(context); }
        public virtual Result VisitLessThan([NotNull] CalculatorExpressionParser.LessThanContext context) { return VisitChildren(context); }
        public virtual Result VisitGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context) { return VisitChildren(context); }
        public virtual Result VisitEquals([NotNull] CalculatorExpressionParser.EqualsContext context) { return VisitChildren(context); }
        public virtual Result VisitCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context) { return VisitChildren(context); }
        public virtual Result VisitSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context) { return VisitChildren(context); }
        public virtual Result VisitMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context) { return VisitChildren(context); }
        public virtual Result VisitTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context) { return VisitChildren(context); }
        public virtual Result VisitListExpr([NotNull] CalculatorExpressionParser.ListExprContext context) { return VisitChildren(context); }
        public virtual Result VisitNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context) { return VisitChildren(context); }
        public virtual Result VisitCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context) { return VisitChildren(context); }
        public virtual Result VisitCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context) { return VisitChildren(context); }
        public virtual Result VisitRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context) { return VisitChildren(context); }
        public virtual Result VisitStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context) { return VisitChildren(context); }
        public virtual Result VisitFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context) { return VisitChildren(context); }
        public virtual Result VisitAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context) { return VisitChildren(context); }
        public virtual Result VisitMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context) { return VisitChildren(context); }
        public virtual Result VisitNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context) { return VisitChildren(context); }
        public virtual Result VisitPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context) { return VisitChildren(context); }
        public virtual Result VisitAtom([NotNull] CalculatorExpressionParser.AtomContext context) { return VisitChildren(context); }
        public virtual Result VisitEExpr([NotNull] CalculatorExpressionParser.EExprContext context) { return VisitChildren(context); }
    }
} // namespace Antlr
