using System;
using System.CodeDom.Compiler;

using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

namespace Antlr
{
    [CLSCompliant(false)]
    [GeneratedCode("ANTLR", "4.6.5-SNAPSHOT")]
    public interface IStringReaderParserVisitor<Result> : IParseTreeVisitor<Result>
    {
        Result VisitSingleMathToken([NotNull] StringReaderParser.SingleMathTokenContext context);
        Result VisitCompoundMathTokens([NotNull] StringReaderParser.CompoundMathTokensContext context);
        Result VisitEmptyQuoteGroup([NotNull] StringReaderParser.EmptyQuoteGroupContext context);
        Result VisitQuoteGroup([NotNull] StringReaderParser.QuoteGroupContext context);
        Result VisitQuoteGroupToken([NotNull] StringReaderParser.QuoteGroupTokenContext context);
        Result VisitLessThan([NotNull] StringReaderParser.LessThanContext context);
        Result VisitComplexNumber([NotNull] StringReaderParser.ComplexNumberContext context);
        Result VisitFalse([NotNull] StringReaderParser.FalseContext context);
        Result VisitSigFigMarker([NotNull] StringReaderParser.SigFigMarkerContext context);
        Result VisitImaginaryI([NotNull] StringReaderParser.ImaginaryIContext context);
        Result VisitGreaterThanOrEqual([NotNull] StringReaderParser.GreaterThanOrEqualContext context);
        Result VisitDecimal([NotNull] StringReaderParser.DecimalContext context);
        Result VisitMyConstant([NotNull] StringReaderParser.MyConstantContext context);
        Result VisitDigit([NotNull] StringReaderParser.DigitContext context);
        Result VisitFunc([NotNull] StringReaderParser.FuncContext context);
        Result VisitGreaterThan([NotNull] StringReaderParser.GreaterThanContext context);
        Result VisitBigE([NotNull] StringReaderParser.BigEContext context);
        Result VisitDivide([NotNull] StringReaderParser.DivideContext context);
        Result VisitList([NotNull] StringReaderParser.ListContext context);
        Result VisitComplexNaN([NotNull] StringReaderParser.ComplexNaNContext context);
        Result VisitLittleE([NotNull] StringReaderParser.LittleEContext context);
        Result VisitPlus([NotNull] StringReaderParser.PlusContext context);
        Result VisitMinus([NotNull] StringReaderParser.MinusContext context);
        Result VisitVariable([NotNull] StringReaderParser.VariableContext context);
        Result VisitNaN([NotNull] StringReaderParser.NaNContext context);
        Result VisitTimes([NotNull] StringReaderParser.TimesContext context);
        Result VisitPi([NotNull] StringReaderParser.PiContext context);
        Result VisitLeftParen([NotNull] StringReaderParser.LeftParenContext context);
        Result VisitLessThanOrEqual([NotNull] StringReaderParser.LessThanOrEqualContext context);
        Result VisitQuoteToken([NotNull] StringReaderParser.QuoteTokenContext context);
        Result VisitInfinity([NotNull] StringReaderParser.InfinityContext context);
        Result VisitRightParen([NotNull] StringReaderParser.RightParenContext context);
        Result VisitTrue([NotNull] StringReaderParser.TrueContext context);
        Result VisitComma([NotNull] StringReaderParser.CommaContext context);
        Result VisitEquals([NotNull] StringReaderParser.EqualsContext context);
        Result VisitGenericAttributedTokenGroup([NotNull] StringReaderParser.GenericAttributedTokenGroupContext context);
        Result VisitPow([NotNull] StringReaderParser.PowContext context);
        Result VisitNull([NotNull] StringReaderParser.NullContext context);
        Result VisitAttributedEmptyGroup([NotNull] StringReaderParser.AttributedEmptyGroupContext context);
        Result VisitAttributedGroupEmptyAttributes([NotNull] StringReaderParser.AttributedGroupEmptyAttributesContext context);
        Result VisitAttributedGroup([NotNull] StringReaderParser.AttributedGroupContext context);
        Result VisitAttributedEmptyGroupEmptyAttributes([NotNull] StringReaderParser.AttributedEmptyGroupEmptyAttributesContext context);
        Result VisitNonemptyAntlrGroup([NotNull] StringReaderParser.NonemptyAntlrGroupContext context);
        Result VisitEmptyAntlrGroup([NotNull] StringReaderParser.EmptyAntlrGroupContext context);
        Result VisitEmptyList([NotNull] StringReaderParser.EmptyListContext context);
        Result VisitNonemptyList([NotNull] StringReaderParser.NonemptyListContext context);
        Result VisitQuote([NotNull] StringReaderParser.QuoteContext context);
        Result VisitEmptyQuote([NotNull] StringReaderParser.EmptyQuoteContext context);
        Result VisitMathTokenGroup([NotNull] StringReaderParser.MathTokenGroupContext context);
        Result VisitAntlrTreeToken([NotNull] StringReaderParser.AntlrTreeTokenContext context);
        Result VisitTokenGroup([NotNull] StringReaderParser.TokenGroupContext context);
        Result VisitMathTokenList([NotNull] StringReaderParser.MathTokenListContext context);
        Result VisitQuotedString([NotNull] StringReaderParser.QuotedStringContext context);
        Result VisitQuotedStringGroup([NotNull] StringReaderParser.QuotedStringGroupContext context);
        Result VisitAnyLessThanOrEqual([NotNull] StringReaderParser.AnyLessThanOrEqualContext context);
        Result VisitAnyGreaterThanOrEqual([NotNull] StringReaderParser.AnyGreaterThanOrEqualContext context);
        Result VisitListInBraces([NotNull] StringReaderParser.ListInBracesContext context);
        Result VisitMathToken([NotNull] StringReaderParser.MathTokenContext context);
        Result VisitAttributedTokenGroup([NotNull] StringReaderParser.AttributedTokenGroupContext context);
    }
}
