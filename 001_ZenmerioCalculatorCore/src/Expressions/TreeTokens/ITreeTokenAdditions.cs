/*
 * Supplies extension predicates and helpers on tree tokens for parsing and comparison code. Most
 * punctuation tests go through CheckTrimmedText, which matches text tokens after trimming and, on
 * request, string wrappers by exact payload. Rendering, encoding, searching and digit collection
 * each create a fresh visitor, run it over the token with Accept, then read its result.
 * EqualsEncoding and CountsEqual compare two trees: the first by encoding plus direct child count,
 * the second by recursing through the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Common;
using JetBrains.Annotations;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal static class ITreeTokenAdditions
    {
        /// <summary>
        /// Text tokens are trimmed before the comparison, so " ( " matches "(". String wrapper
        /// payloads are compared untrimmed and only when stringWrappersOK is set. Any other token
        /// type gives false.
        /// </summary>
        public static Boolean CheckTrimmedText([NotNull] this ITreeToken token, [NotNull] String testText, Boolean stringWrappersOK = false)
        {
            var returnValue = false;
            var tokenText = token as TreeTextToken;
            if (tokenText != null && tokenText.Text.Trim() == testText) returnValue = true;
            if (stringWrappersOK)
            {
                var stringWrapper = token as StringWrapper;
                if (stringWrapper != null && stringWrapper.GetPayload() == testText) returnValue = true;
            }

            return returnValue;
        }

        public static Boolean IsOpenParen([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText("(");
        }

        public static Boolean IsCloseParen([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText(")");
        }

        public static Boolean IsOpenBrace([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText("{");
        }

        public static Boolean IsBrace([CanBeNull] this ITreeToken token)
        {
            return IsOpenBrace(token) || IsCloseBrace(token);
        }

        public static Boolean IsCloseBrace([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText("}");
        }

        public static Boolean IsComma([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText(",");
        }

        public static Boolean IsNull([NotNull] this ITreeToken token)
        {
            return token is NullWrapper;
        }

        public static Boolean IsDecimalPoint([NotNull] this ITreeToken token)
        {
            return token.CheckTrimmedText(".");
        }

        /// <summary>
        /// With stringWrappersOK set, a StringWrapper whose payload is - counts as well as a text
        /// token.
        /// </summary>
        public static Boolean IsMinusSignOrSubtract([NotNull] this ITreeToken token, Boolean stringWrappersOK)
        {
            return token.CheckTrimmedText("-", stringWrappersOK);
        }


        public static Boolean IsEof([NotNull] this ITreeToken token)
        {
            return token.TokenType == TreeTokenType.EOF;
        }

        /// <summary>
        /// Without digitStringsOK, only a DigitToken counts. With it, a StringWrapper payload also
        /// counts when it parses as a finite number or as a BigInteger; for example "42" qualifies
        /// through BigInteger.TryParse.
        /// </summary>
        public static Boolean IsDigit([NotNull] this ITreeToken token, Boolean digitStringsOK = false)
        {
            var returnValue = token is DigitToken;
            if (digitStringsOK)
            {
                var str = (token as StringWrapper)?.GetPayload();
                BigInteger shouldBeUnused;
                if (str.TryParse().IsFinite() || BigInteger.TryParse(str, out shouldBeUnused))
                    returnValue = true;
            }

            return returnValue;
        }

        public static Boolean IsDivide([NotNull] this ITreeToken token)
        {
            return token.TokenType == TreeTokenType.DIVIDE;
        }

        /// <summary>
        /// Accepts only the ASCII digits 0 to 9, so any other character rejects the token. Text
        /// with no characters passes, since All over an empty sequence is true.
        /// </summary>
        public static bool IsPureDecimalDigits([CanBeNull] this ITreeToken token)
        {
            var digitToken = token as DigitToken;
            var retval = false;

            if (digitToken != null)
            {
                if (digitToken.Text.ToCharArray().All(c => '0' <= c && c <= '9'))
                {
                    retval = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// A BigIntegerWrapper always counts. A DoubleWrapper counts when its value equals its
        /// Int32 cast, so 3.0 gives true and 2.5 gives false, because 2.5 truncates to 2.
        /// </summary>
        public static Boolean IsInteger([NotNull] this ITreeToken token)
        {
            var returnValue = false;
            if (token is BigIntegerWrapper)
                returnValue = true;
            else
            {
                var doubleWrapper = token as DoubleWrapper;
                {
                    if (doubleWrapper != null)
                    {
                        if (doubleWrapper.GetPayload() == (Int32)doubleWrapper.GetPayload()) returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        public static String ToStringTree([NotNull] this ITreeToken token)
        {
            var visitor = new ToStringTreeVisitor();
            token.Accept(visitor);
            return visitor.Result;
        }



        public static String DisplayStringWithSettings([NotNull] this ITreeToken token, NumberDisplaySettings settings)
        {
            // Overrides specific to this token are applied to the settings before the visitor is
            // created.
            var visitor = new DisplayStringWithSettingsVisitor(settings.ApplyOverrides(token));
            token.Accept(visitor);
            return visitor.Result;
        }


        /// <summary>
        /// Reads the settings from the window model on each call, then delegates to
        /// DisplayStringWithSettings.
        /// </summary>
        public static string DisplayStringWithCurrentSettings([NotNull] this ITreeToken token, IGetWindowModel window)
        {
            var setting = window.GetNumberDisplaySettingsViaWM();
            return token.DisplayStringWithSettings(setting);
        }

        public static String TokenEncoding([NotNull] this ITreeToken token, EncodingAttributeHandling handling)
        {
            var visitor = new EncodingVisitor(handling);
            token.Accept(visitor);
            return visitor.GetResult();
        }

        /// <summary>
        /// A null provider falls back to TypicalExpression, whose attribute handling drives both
        /// encodings. The result needs equal encodings and equal counts of direct children; child
        /// counts are checked at the top level only.
        /// </summary>
        public static Boolean EqualsEncoding([NotNull] this ITreeToken treeToken, [NotNull] ITreeToken otherTreeToken, Boolean breakAtFailure = true, ExpressionValueProvider handling = null)
        {
            if (handling == null)
            {
                handling = ExpressionValueProviders.TypicalExpression;
            }
            var left = treeToken.TokenEncoding(handling.AttributeHandling);
            var right = otherTreeToken.TokenEncoding(handling.AttributeHandling);

            var treeNodes = treeToken.GetChildren().ToList();
            var otherTreeNodes = otherTreeToken.GetChildren().ToList();

            var tnCount = treeNodes.Count;
            var otherCount = otherTreeNodes.Count;

            var encodingsAreEqual = left == right;
            var countsAreEqual = tnCount == otherCount;
            // The non-short-circuit & evaluates both flags; the result is the same as with &&.
            var valueToReturn = encodingsAreEqual & countsAreEqual;

            // On a mismatch, both string trees are built and BreakCount is raised and lowered
            // again; none of this changes the returned value.
            if (breakAtFailure)
            {
                if (!valueToReturn)
                {
                    treeToken.ToStringTree();
                    otherTreeToken.ToStringTree();
                    BreakCount++;
                    BreakCount--;
                }
            }

            return valueToReturn;
        }


        public static ITreeToken FindDescendant([NotNull] this ITreeToken token, [NotNull] Func<ITreeToken, Boolean> predicate)
        {
            var visitor = new FindTokenVisitor(predicate);
            token.Accept(visitor);
            return visitor.GetResult();
        }


        /// <summary>
        /// Depth first: tests the token, then each child recursively. It returns true at the first
        /// error found and false only after the whole tree has been visited.
        /// </summary>
        public static Boolean ContainsError([NotNull] this ITreeToken token)
        {
            if (token.IsError()) return true;
            foreach (var child in token.GetChildren())
            {
                if (child.ContainsError()) return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the two child sequences pair by pair through EqualsEnumerable, applying
        /// CountsEqual to each pair, so the answer depends on the shape of both trees at every
        /// level and not on the token values.
        /// </summary>
        public static Boolean CountsEqual([NotNull] this ITreeToken t1, ITreeToken t2)
        {
            var returnValue = false;
            if (t1.GetChildren().EqualsEnumerable(t2.GetChildren(), (c1, c2) => c1.CountsEqual(c2))) returnValue = true;
            return returnValue;
        }

        /// <summary>
        /// Returns null for any token that is not an IWrapper.
        /// </summary>
        public static String GetStringPayload(this ITreeToken token)
        {
            var wrap = (token as IWrapper);
            return wrap?.StringPayload;
        }

        public static Boolean IsRelationToken(this ITreeToken token)
        {
            return token.TokenType.IsRelation();
        }

        /// <summary>
        /// Collects the digit strings by running GetEnteredDigitsVisitor over the whole token.
        /// </summary>
        public static List<String> GetDigitSequences([NotNull] this ITreeToken token)
        {
            var gdt = new GetEnteredDigitsVisitor();

            token.Accept(gdt);

            return gdt.GetResults();
        }

        /// <summary>
        /// Touched only by EqualsEncoding on a mismatch, where it is raised and then lowered, so it
        /// ends at its previous value.
        /// </summary>
        private static Int32 BreakCount;
    }
}
