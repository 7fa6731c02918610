namespace Antlr {
    // Generated from StringReader.g4 by ANTLR 4.6.5-SNAPSHOT
    using Antlr4.Runtime.Misc;
    using Antlr4.Runtime.Tree;

    /// <summary>
    /// This class provides an empty implementation of <see cref="IStringReaderParserListener"/>,
    /// which can be extended to create a listener which only needs to handle a subset
    /// of the available methods.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
    [System.CLSCompliant(false)]
    public class StringReaderParserBaseListener : IStringReaderParserListener {
        /// <summary>
        /// Enter a parse tree produced by the <c>SingleMathToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSingleMathToken([NotNull] StringReaderParser.SingleMathTokenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>SingleMathToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSingleMathToken([NotNull] StringReaderParser.SingleMathTokenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>CompoundMathTokens</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterCompoundMathTokens([NotNull] StringReaderParser.CompoundMathTokensContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>CompoundMathTokens</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitCompoundMathTokens([NotNull] StringReaderParser.CompoundMathTokensContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EmptyQuoteGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEmptyQuoteGroup([NotNull] StringReaderParser.EmptyQuoteGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EmptyQuoteGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEmptyQuoteGroup([NotNull] StringReaderParser.EmptyQuoteGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>QuoteGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuoteGroup([NotNull] StringReaderParser.QuoteGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>QuoteGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuoteGroup([NotNull] StringReaderParser.QuoteGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>QuoteGroupToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuoteGroupToken([NotNull] StringReaderParser.QuoteGroupTokenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>QuoteGroupToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuoteGroupToken([NotNull] StringReaderParser.QuoteGroupTokenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LessThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLessThan([NotNull] StringReaderParser.LessThanContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LessThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLessThan([NotNull] StringReaderParser.LessThanContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ComplexNumber</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterComplexNumber([NotNull] StringReaderParser.ComplexNumberContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ComplexNumber</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitComplexNumber([NotNull] StringReaderParser.ComplexNumberContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>False</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterFalse([NotNull] StringReaderParser.FalseContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>False</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitFalse([NotNull] StringReaderParser.FalseContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>SigFigMarker</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterSigFigMarker([NotNull] StringReaderParser.SigFigMarkerContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>SigFigMarker</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitSigFigMarker([NotNull] StringReaderParser.SigFigMarkerContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ImaginaryI</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterImaginaryI([NotNull] StringReaderParser.ImaginaryIContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ImaginaryI</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitImaginaryI([NotNull] StringReaderParser.ImaginaryIContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>GreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterGreaterThanOrEqual([NotNull] StringReaderParser.GreaterThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>GreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitGreaterThanOrEqual([NotNull] StringReaderParser.GreaterThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Decimal</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterDecimal([NotNull] StringReaderParser.DecimalContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Decimal</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitDecimal([NotNull] StringReaderParser.DecimalContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MyConstant</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMyConstant([NotNull] StringReaderParser.MyConstantContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MyConstant</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMyConstant([NotNull] StringReaderParser.MyConstantContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Digit</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterDigit([NotNull] StringReaderParser.DigitContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Digit</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitDigit([NotNull] StringReaderParser.DigitContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Func</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterFunc([NotNull] StringReaderParser.FuncContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Func</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitFunc([NotNull] StringReaderParser.FuncContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>GreaterThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterGreaterThan([NotNull] StringReaderParser.GreaterThanContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>GreaterThan</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitGreaterThan([NotNull] StringReaderParser.GreaterThanContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>BigE</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterBigE([NotNull] StringReaderParser.BigEContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>BigE</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitBigE([NotNull] StringReaderParser.BigEContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Divide</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterDivide([NotNull] StringReaderParser.DivideContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Divide</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitDivide([NotNull] StringReaderParser.DivideContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>List</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterList([NotNull] StringReaderParser.ListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>List</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitList([NotNull] StringReaderParser.ListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ComplexNaN</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterComplexNaN([NotNull] StringReaderParser.ComplexNaNContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ComplexNaN</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitComplexNaN([NotNull] StringReaderParser.ComplexNaNContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LittleE</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLittleE([NotNull] StringReaderParser.LittleEContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LittleE</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLittleE([NotNull] StringReaderParser.LittleEContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Plus</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterPlus([NotNull] StringReaderParser.PlusContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Plus</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitPlus([NotNull] StringReaderParser.PlusContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Minus</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMinus([NotNull] StringReaderParser.MinusContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Minus</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMinus([NotNull] StringReaderParser.MinusContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Variable</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterVariable([NotNull] StringReaderParser.VariableContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Variable</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitVariable([NotNull] StringReaderParser.VariableContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NaN</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNaN([NotNull] StringReaderParser.NaNContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NaN</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNaN([NotNull] StringReaderParser.NaNContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Times</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterTimes([NotNull] StringReaderParser.TimesContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Times</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitTimes([NotNull] StringReaderParser.TimesContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Pi</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterPi([NotNull] StringReaderParser.PiContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Pi</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitPi([NotNull] StringReaderParser.PiContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LeftParen</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLeftParen([NotNull] StringReaderParser.LeftParenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LeftParen</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLeftParen([NotNull] StringReaderParser.LeftParenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>LessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterLessThanOrEqual([NotNull] StringReaderParser.LessThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>LessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitLessThanOrEqual([NotNull] StringReaderParser.LessThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>QuoteToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuoteToken([NotNull] StringReaderParser.QuoteTokenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>QuoteToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuoteToken([NotNull] StringReaderParser.QuoteTokenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Infinity</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterInfinity([NotNull] StringReaderParser.InfinityContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Infinity</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitInfinity([NotNull] StringReaderParser.InfinityContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>RightParen</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterRightParen([NotNull] StringReaderParser.RightParenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>RightParen</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitRightParen([NotNull] StringReaderParser.RightParenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>True</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterTrue([NotNull] StringReaderParser.TrueContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>True</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitTrue([NotNull] StringReaderParser.TrueContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Comma</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterComma([NotNull] StringReaderParser.CommaContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Comma</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitComma([NotNull] StringReaderParser.CommaContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Equals</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEquals([NotNull] StringReaderParser.EqualsContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Equals</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEquals([NotNull] StringReaderParser.EqualsContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>GenericAttributedTokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterGenericAttributedTokenGroup([NotNull] StringReaderParser.GenericAttributedTokenGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>GenericAttributedTokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitGenericAttributedTokenGroup([NotNull] StringReaderParser.GenericAttributedTokenGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Pow</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterPow([NotNull] StringReaderParser.PowContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Pow</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitPow([NotNull] StringReaderParser.PowContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Null</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNull([NotNull] StringReaderParser.NullContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Null</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNull([NotNull] StringReaderParser.NullContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AttributedEmptyGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAttributedEmptyGroup([NotNull] StringReaderParser.AttributedEmptyGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AttributedEmptyGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAttributedEmptyGroup([NotNull] StringReaderParser.AttributedEmptyGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AttributedGroupEmptyAttributes</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAttributedGroupEmptyAttributes([NotNull] StringReaderParser.AttributedGroupEmptyAttributesContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AttributedGroupEmptyAttributes</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAttributedGroupEmptyAttributes([NotNull] StringReaderParser.AttributedGroupEmptyAttributesContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AttributedGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAttributedGroup([NotNull] StringReaderParser.AttributedGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AttributedGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAttributedGroup([NotNull] StringReaderParser.AttributedGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AttributedEmptyGroupEmptyAttributes</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAttributedEmptyGroupEmptyAttributes([NotNull] StringReaderParser.AttributedEmptyGroupEmptyAttributesContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AttributedEmptyGroupEmptyAttributes</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAttributedEmptyGroupEmptyAttributes([NotNull] StringReaderParser.AttributedEmptyGroupEmptyAttributesContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NonemptyAntlrGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNonemptyAntlrGroup([NotNull] StringReaderParser.NonemptyAntlrGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NonemptyAntlrGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNonemptyAntlrGroup([NotNull] StringReaderParser.NonemptyAntlrGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EmptyAntlrGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEmptyAntlrGroup([NotNull] StringReaderParser.EmptyAntlrGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EmptyAntlrGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEmptyAntlrGroup([NotNull] StringReaderParser.EmptyAntlrGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EmptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEmptyList([NotNull] StringReaderParser.EmptyListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EmptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEmptyList([NotNull] StringReaderParser.EmptyListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>NonemptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterNonemptyList([NotNull] StringReaderParser.NonemptyListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>NonemptyList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitNonemptyList([NotNull] StringReaderParser.NonemptyListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>Quote</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuote([NotNull] StringReaderParser.QuoteContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>Quote</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuote([NotNull] StringReaderParser.QuoteContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>EmptyQuote</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterEmptyQuote([NotNull] StringReaderParser.EmptyQuoteContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>EmptyQuote</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitEmptyQuote([NotNull] StringReaderParser.EmptyQuoteContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MathTokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMathTokenGroup([NotNull] StringReaderParser.MathTokenGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MathTokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMathTokenGroup([NotNull] StringReaderParser.MathTokenGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AntlrTreeToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAntlrTreeToken([NotNull] StringReaderParser.AntlrTreeTokenContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AntlrTreeToken</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAntlrTreeToken([NotNull] StringReaderParser.AntlrTreeTokenContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>TokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterTokenGroup([NotNull] StringReaderParser.TokenGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>TokenGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitTokenGroup([NotNull] StringReaderParser.TokenGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>MathTokenList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMathTokenList([NotNull] StringReaderParser.MathTokenListContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>MathTokenList</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMathTokenList([NotNull] StringReaderParser.MathTokenListContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>QuotedString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuotedString([NotNull] StringReaderParser.QuotedStringContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>QuotedString</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuotedString([NotNull] StringReaderParser.QuotedStringContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>QuotedStringGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterQuotedStringGroup([NotNull] StringReaderParser.QuotedStringGroupContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>QuotedStringGroup</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitQuotedStringGroup([NotNull] StringReaderParser.QuotedStringGroupContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AnyLessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAnyLessThanOrEqual([NotNull] StringReaderParser.AnyLessThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AnyLessThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAnyLessThanOrEqual([NotNull] StringReaderParser.AnyLessThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>AnyGreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAnyGreaterThanOrEqual([NotNull] StringReaderParser.AnyGreaterThanOrEqualContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>AnyGreaterThanOrEqual</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAnyGreaterThanOrEqual([NotNull] StringReaderParser.AnyGreaterThanOrEqualContext context) { }
        /// <summary>
        /// Enter a parse tree produced by the <c>ListInBraces</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterListInBraces([NotNull] StringReaderParser.ListInBracesContext context) { }
        /// <summary>
        /// Exit a parse tree produced by the <c>ListInBraces</c>
        /// labeled alternative.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitListInBraces([NotNull] StringReaderParser.ListInBracesContext context) { }
        /// <summary>
        /// Enter a parse tree of type <see cref="StringReaderParser.MathTokenContext"/>.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterMathToken([NotNull] StringReaderParser.MathTokenContext context) { }
        /// <summary>
        /// Exit a parse tree of type <see cref="StringReaderParser.MathTokenContext"/>.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitMathToken([NotNull] StringReaderParser.MathTokenContext context) { }
        /// <summary>
        /// Enter a parse tree of type <see cref="StringReaderParser.AttributedTokenGroupContext"/>.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void EnterAttributedTokenGroup([NotNull] StringReaderParser.AttributedTokenGroupContext context) { }
        /// <summary>
        /// Exit a parse tree of type <see cref="StringReaderParser.AttributedTokenGroupContext"/>.
        /// <para>The default implementation does nothing.</para>
        /// </summary>
        /// <param name="context">The parse tree.</param>
        public virtual void ExitAttributedTokenGroup([NotNull] StringReaderParser.AttributedTokenGroupContext context) { }
        /// <inheritdoc/>
        /// <para>The default implementation does nothing.</para>
        public virtual void EnterEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
        /// <inheritdoc/>
        /// <para>The default implementation does nothing.</para>
        public virtual void ExitEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
        /// <inheritdoc/>
        /// <para>The default implementation does nothing.</para>
        public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
        /// <inheritdoc/>
        /// <para>The default implementation does nothing.</para>
        public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
    }
} // namespace Antlr
