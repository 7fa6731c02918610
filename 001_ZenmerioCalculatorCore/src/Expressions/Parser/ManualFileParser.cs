/*
 * Builds tree tokens from text by running the StringReaderLexer over it and mapping each lexer
 * token to the matching CalculatorTokens item. The results are appended, in lexer order, to a list
 * the caller owns and may already have filled. Both ParseToken overloads end in the same lexing
 * loop. AddToken picks the token for each lexer type and hands complex numbers and quotes to the
 * public helpers, which can also be called directly on one token's text. No state is kept between
 * calls.
 */
using System.Collections.Generic;
using System.Numerics;
using Antlr;
using Antlr4.Runtime;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    /// <summary>
    /// Turns the text of StringReaderLexer tokens into tree tokens, the way the keyboard would
    /// have made them: digits one by one, "e" and "π" as symbols, "Matrix" and a name as the
    /// matrix, a name ending in "(" as a function.
    /// </summary>
    internal static class ManualFileParser
    {
        /// <summary>
        /// Only its length is used: AddToken cuts that many characters from the front of MYCONSTANT
        /// text.
        /// </summary>
        private const string MatrixPrefix = "Matrix";

        public static void ParseToken(ManualFileParserToken token, List<ITreeToken> buildingList)
        {
            // The stored token's Content goes through the full lexing, so one stored token may add
            // many tree tokens.
            ParseToken(token.Content, buildingList);
        }

        /// <summary>
        /// Lexes the text and adds a tree token for each token read; whitespace adds nothing and a
        /// quoted run adds one string per character.
        /// </summary>
        public static void ParseToken(string text, List<ITreeToken> buildingList)
        {
            // Only the lexer runs; no parser reads these tokens, so they are added flat, with no
            // grouping or nesting checked here.
            var lexer = new StringReaderLexer(new AntlrInputStream(text));
            // With the listeners removed, characters the lexer cannot match are dropped without
            // any console message, and the call goes on with the tokens it did read.
            lexer.RemoveErrorListeners();
            // GetAllTokens reads to the end of the text and stops before the end-of-file token, so
            // empty text adds nothing.
            foreach (var token in lexer.GetAllTokens())
            {
                AddToken(token, buildingList);
            }
        }

        private static void AddToken(IToken token, List<ITreeToken> buildingList)
        {
            string text = token.Text;
            // A type with no case below is skipped silently, so a new lexer rule needs a case here
            // before its text reaches the list.
            switch (token.Type)
            {
                case StringReaderParser.DIGIT:
                    // For example, "42" adds two digit tokens, "4" then "2", as two key presses
                    // would.
                    foreach (var digit in text)
                    {
                        buildingList.Add(CalculatorTokens.CreateDigitToken(digit.ToString()));
                    }
                    break;
                case StringReaderParser.DECIMAL:
                case StringReaderParser.SIGFIGMARKER:
                case StringReaderParser.IMAGINARYI:
                    buildingList.Add(CalculatorTokens.CreateDigitToken(text));
                    break;
                case StringReaderParser.BIGE:
                    buildingList.Add(CalculatorTokens.CreateBigEToken());
                    break;
                case StringReaderParser.LITTLEE:
                case StringReaderParser.PI:
                    buildingList.Add(CalculatorTokens.CreateSymbolToken(text));
                    break;
                case StringReaderParser.NULL:
                    buildingList.Add(new NullWrapper());
                    break;
                case StringReaderParser.TRUE:
                case StringReaderParser.FALSE:
                    buildingList.Add(CalculatorTokens.CreateBooleanToken(text));
                    break;
                case StringReaderParser.INFINITY:
                    buildingList.Add(CalculatorTokens.CreateNumberToken(double.PositiveInfinity));
                    break;
                case StringReaderParser.NAN:
                    buildingList.Add(CalculatorTokens.CreateNumberToken(double.NaN));
                    break;
                case StringReaderParser.COMPLEXNAN:
                    buildingList.Add(CalculatorTokens.CreateComplexNaNToken());
                    break;
                case StringReaderParser.COMPLEXNUMBER:
                    ParseComplexNumber(text, buildingList);
                    break;
                case StringReaderParser.EQUALS:
                case StringReaderParser.LESSTHAN:
                case StringReaderParser.GREATERTHAN:
                case StringReaderParser.LESSTHANOREQUAL:
                case StringReaderParser.GREATERTHANOREQUAL:
                case StringReaderParser.LESSTHANOREQUALALT:
                case StringReaderParser.GREATERTHANOREQUALALT:
                    buildingList.Add(CalculatorTokens.CreateRelationToken(text));
                    break;
                case StringReaderParser.COMMA:
                    buildingList.Add(CalculatorTokens.CreateCommaToken());
                    break;
                case StringReaderParser.LEFTPAREN:
                    buildingList.Add(CalculatorTokens.CreateOpenParenToken());
                    break;
                case StringReaderParser.RIGHTPAREN:
                    buildingList.Add(CalculatorTokens.CreateCloseParenToken());
                    break;
                case StringReaderParser.LEFTBRACE:
                    buildingList.Add(CalculatorTokens.CreateOpenBraceToken());
                    break;
                case StringReaderParser.RIGHTBRACE:
                    buildingList.Add(CalculatorTokens.CreateCloseBraceToken());
                    break;
                case StringReaderParser.PLUS:
                    buildingList.Add(CalculatorTokens.CreateAddToken());
                    break;
                case StringReaderParser.MINUS:
                    buildingList.Add(CalculatorTokens.CreateSubtractToken());
                    break;
                case StringReaderParser.TIMES:
                    buildingList.Add(CalculatorTokens.CreateMultiplyToken());
                    break;
                case StringReaderParser.DIVIDE:
                    buildingList.Add(CalculatorTokens.CreateDivideToken());
                    break;
                case StringReaderParser.POW:
                    buildingList.Add(CalculatorTokens.CreatePowerToken());
                    break;
                case StringReaderParser.FUNC:
                    buildingList.Add(CalculatorTokens.CreateFunctionToken(text));
                    break;
                case StringReaderParser.MYCONSTANT:
                    // Cuts the six characters of MatrixPrefix from the front, so "MatrixA" becomes
                    // "A"; text shorter than six characters would make Substring throw.
                    buildingList.Add(CalculatorTokens.CreateMatrixToken(text.Substring(MatrixPrefix.Length)));
                    break;
                case StringReaderParser.VARIABLE:
                    buildingList.Add(CalculatorTokens.CreateVariableToken(text));
                    break;
                case StringReaderParser.QUOTECONTENT:
                    // QUOTECONTENT is split into characters, while QUOTEGROUPCONTENT below stays
                    // one string; swapping the two handlers changes how many tokens a quote makes.
                    HandleMultipleQuote(text, buildingList);
                    break;
                case StringReaderParser.QUOTEGROUPCONTENT:
                    HandleSingleQuote(text, buildingList);
                    break;
            }
        }

        /// <summary>
        /// "Complex(re, im)", as ComplexWrapper encodes it, becomes one complex number.
        /// </summary>
        public static void ParseComplexNumber(string text, List<ITreeToken> buildingList)
        {
            // Takes the text between the first "(" and the last ")": "Complex(1.5, -2)" has open 7
            // and close 15, giving Substring(8, 7) = "1.5, -2".
            int open = text.IndexOf('(');
            int close = text.LastIndexOf(')');
            // Splitting on commas gives "1.5" and " -2"; only the first two parts are read, and
            // text with no comma inside the parentheses throws on parts[1].
            var parts = text.Substring(open + 1, close - open - 1).Split(',');
            // Trim drops the space after the comma before each part becomes the real or the
            // imaginary double.
            var real = DoubleAdditions.TryParse(parts[0].Trim());
            var imaginary = DoubleAdditions.TryParse(parts[1].Trim());
            buildingList.Add(CalculatorTokens.CreateNumberToken(new Complex(real, imaginary)));
        }

        /// <summary>
        /// Text of a plain quote, "abc", stands for one-character strings side by side.
        /// </summary>
        public static void HandleMultipleQuote(string quote, List<ITreeToken> buildingList)
        {
            // The loop walks the text UnescapeQuotesIf returns, not the raw quote, so each token
            // holds one character of that result; an empty quote adds nothing.
            var unescaped = StringAdditions.UnescapeQuotesIf(quote, true);
            foreach (var c in unescaped)
            {
                buildingList.Add(CalculatorTokens.CreateStringToken(c.ToString()));
            }
        }

        /// <summary>
        /// Text of a verbatim quote, @"abc", is one string.
        /// </summary>
        public static void HandleSingleQuote(string quote, List<ITreeToken> buildingList)
        {
            // Unlike the plain quote, the text is not unescaped here, and the whole run becomes
            // one StringWrapper.
            buildingList.Add(new StringWrapper(quote, true));
        }
    }
}
