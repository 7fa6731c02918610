namespace Antlr {
    using Antlr4.Runtime.Misc;
    using IErrorNode = Antlr4.Runtime.Tree.IErrorNode;
    using ITerminalNode = Antlr4.Runtime.Tree.ITerminalNode;

    /// <summary>
    /// This class provides an empty implementation of <see cref="ICalculatorExpressionParserListener"/>,
    /// which can be extended to create a listener which only needs to handle a subset
    /// of the available methods.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
    [System.CLSCompliant(false)]
    public partial class CalculatorExpressionParserBaseListener : ICalculatorExpressionParserListener {
        /// <summary>
        /// Enter a parse tree produced by the <c>CAEMany</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CAEMany</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCAEMany([NotNull] CalculatorExpressionParser.CAEManyContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CAEOne</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CAEOne</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCAEOne([NotNull] CalculatorExpressionParser.CAEOneContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Parens</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterParens([NotNull] CalculatorExpressionParser.ParensContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Parens</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitParens([NotNull] CalculatorExpressionParser.ParensContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Variable</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterVariable([NotNull] CalculatorExpressionParser.VariableContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Variable</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitVariable([NotNull] CalculatorExpressionParser.VariableContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EExpression</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EExpression</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEExpression([NotNull] CalculatorExpressionParser.EExpressionContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Number</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNumber([NotNull] CalculatorExpressionParser.NumberContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Number</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNumber([NotNull] CalculatorExpressionParser.NumberContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Symbol</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSymbol([NotNull] CalculatorExpressionParser.SymbolContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Symbol</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSymbol([NotNull] CalculatorExpressionParser.SymbolContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MyConstant</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MyConstant</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMyConstant([NotNull] CalculatorExpressionParser.MyConstantContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>List</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterList([NotNull] CalculatorExpressionParser.ListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>List</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitList([NotNull] CalculatorExpressionParser.ListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Boolean</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterBoolean([NotNull] CalculatorExpressionParser.BooleanContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Boolean</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitBoolean([NotNull] CalculatorExpressionParser.BooleanContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>FunctionCall</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>FunctionCall</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitFunctionCall([NotNull] CalculatorExpressionParser.FunctionCallContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Null</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNull([NotNull] CalculatorExpressionParser.NullContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Null</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNull([NotNull] CalculatorExpressionParser.NullContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EmptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EmptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEmptyList([NotNull] CalculatorExpressionParser.EmptyListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NonemptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NonemptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNonemptyList([NotNull] CalculatorExpressionParser.NonemptyListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Negation</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNegation([NotNull] CalculatorExpressionParser.NegationContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Negation</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNegation([NotNull] CalculatorExpressionParser.NegationContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>T2</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterT2([NotNull] CalculatorExpressionParser.T2Context context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>T2</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitT2([NotNull] CalculatorExpressionParser.T2Context context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CompoundString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CompoundString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCompoundString([NotNull] CalculatorExpressionParser.CompoundStringContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>SingletonString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>SingletonString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSingletonString([NotNull] CalculatorExpressionParser.SingletonStringContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NonemptyListEntry</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NonemptyListEntry</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNonemptyListEntry([NotNull] CalculatorExpressionParser.NonemptyListEntryContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Subtraction</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Subtraction</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSubtraction([NotNull] CalculatorExpressionParser.SubtractionContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>T1</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterT1([NotNull] CalculatorExpressionParser.T1Context context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>T1</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitT1([NotNull] CalculatorExpressionParser.T1Context context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Addition</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAddition([NotNull] CalculatorExpressionParser.AdditionContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Addition</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAddition([NotNull] CalculatorExpressionParser.AdditionContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MainRelation</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MainRelation</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMainRelation([NotNull] CalculatorExpressionParser.MainRelationContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>T4</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterT4([NotNull] CalculatorExpressionParser.T4Context context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>T4</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitT4([NotNull] CalculatorExpressionParser.T4Context context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>PowRaise</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>PowRaise</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitPowRaise([NotNull] CalculatorExpressionParser.PowRaiseContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AddSubtractArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AddSubtractArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAddSubtractArgument([NotNull] CalculatorExpressionParser.AddSubtractArgumentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>StringArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>StringArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitStringArgument([NotNull] CalculatorExpressionParser.StringArgumentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Multiplication</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Multiplication</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMultiplication([NotNull] CalculatorExpressionParser.MultiplicationContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Division</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterDivision([NotNull] CalculatorExpressionParser.DivisionContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Division</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitDivision([NotNull] CalculatorExpressionParser.DivisionContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ImplicitMultiplication</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ImplicitMultiplication</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitImplicitMultiplication([NotNull] CalculatorExpressionParser.ImplicitMultiplicationContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>T3</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterT3([NotNull] CalculatorExpressionParser.T3Context context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>T3</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitT3([NotNull] CalculatorExpressionParser.T3Context context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MainString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMainString([NotNull] CalculatorExpressionParser.MainStringContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MainString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMainString([NotNull] CalculatorExpressionParser.MainStringContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MainTopLevel</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MainTopLevel</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMainTopLevel([NotNull] CalculatorExpressionParser.MainTopLevelContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>T6</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterT6([NotNull] CalculatorExpressionParser.T6Context context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>T6</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitT6([NotNull] CalculatorExpressionParser.T6Context context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>GreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>GreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitGreaterThanOrEqual([NotNull] CalculatorExpressionParser.GreaterThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLessThanOrEqual([NotNull] CalculatorExpressionParser.LessThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LessThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLessThan([NotNull] CalculatorExpressionParser.LessThanContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LessThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLessThan([NotNull] CalculatorExpressionParser.LessThanContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>GreaterThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>GreaterThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitGreaterThan([NotNull] CalculatorExpressionParser.GreaterThanContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Equals</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEquals([NotNull] CalculatorExpressionParser.EqualsContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Equals</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEquals([NotNull] CalculatorExpressionParser.EqualsContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CompoundListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CompoundListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCompoundListContent([NotNull] CalculatorExpressionParser.CompoundListContentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>SingletonListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>SingletonListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSingletonListContent([NotNull] CalculatorExpressionParser.SingletonListContentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MainExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MainExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMainExpr([NotNull] CalculatorExpressionParser.MainExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>TopLevelExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>TopLevelExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitTopLevelExpr([NotNull] CalculatorExpressionParser.TopLevelExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ListExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterListExpr([NotNull] CalculatorExpressionParser.ListExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ListExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitListExpr([NotNull] CalculatorExpressionParser.ListExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NonemptyListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NonemptyListContent</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNonemptyListContent([NotNull] CalculatorExpressionParser.NonemptyListContentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CommaAndExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CommaAndExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCommaAndExpr([NotNull] CalculatorExpressionParser.CommaAndExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CommaAndExprList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CommaAndExprList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCommaAndExprList([NotNull] CalculatorExpressionParser.CommaAndExprListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>RelationExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>RelationExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitRelationExpr([NotNull] CalculatorExpressionParser.RelationExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>StringExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>StringExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitStringExpr([NotNull] CalculatorExpressionParser.StringExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>FunctionArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>FunctionArgument</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitFunctionArgument([NotNull] CalculatorExpressionParser.FunctionArgumentContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AddSubtractExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AddSubtractExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAddSubtractExpr([NotNull] CalculatorExpressionParser.AddSubtractExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MultDivExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MultDivExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMultDivExpr([NotNull] CalculatorExpressionParser.MultDivExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NegationExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NegationExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNegationExpr([NotNull] CalculatorExpressionParser.NegationExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>PowExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>PowExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitPowExpr([NotNull] CalculatorExpressionParser.PowExprContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Atom</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAtom([NotNull] CalculatorExpressionParser.AtomContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Atom</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAtom([NotNull] CalculatorExpressionParser.AtomContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEExpr([NotNull] CalculatorExpressionParser.EExprContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EExpr</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEExpr([NotNull] CalculatorExpressionParser.EExprContext context) { }

        /// <inheritdoc/>
        /// <remarks>The default implementation does nothing.</remarks>
        public virtual void EnterEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
        /// <inheritdoc/>
        /// <remarks>The default implementation does nothing.</remarks>
        public virtual void ExitEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
        /// <inheritdoc/>
        /// <remarks>The default implementation does nothing.</remarks>
        public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
        /// <inheritdoc/>
        /// <remarks>The default implementation does nothing.</remarks>
        public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
    }
}
