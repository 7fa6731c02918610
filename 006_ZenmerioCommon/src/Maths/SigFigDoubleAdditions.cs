/*
 * Reads and writes text in which an underscore follows the last significant digit. TryParse counts
 * the significant digits before the underscore, and InsertUnderscoreIntoEncodedString does the
 * reverse, placing the underscore after a given count and padding with a point and zeros when the
 * text has too few digits.
 */
using System;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Maths {
    public static class SigFigDoubleAdditions {
        public static SigFigDouble TryParse(string encoded) {
            var index = encoded.IndexOfInvariant("_");
            var noUnderscore = encoded.Replace("_","");
            var value = noUnderscore.TryParse(NumberParseHandling.Default);
            SigFigDouble result = null;
            // Any non-finite parse result yields null.
            if (value.IsFinite()) {
                int sigFigs;
                // Counts digits before the underscore, skipping leading zeros: "0.0120_" gives 3,
                // and "12_00" gives 2 for the value 1200. Without an underscore, or for zero,
                // every figure counts via int.MaxValue, the value SigFigDouble calls
                // AllFiguressAreSignificant.
                if (index != -1 && value != 0.0 && (value.IsFinite())) {
                    sigFigs = 0;
                    var doingLeadingZeros = true;
                    var chars = encoded.ToCharArray();
                    for (var i = 0; i < index; ++i)
                    {
                        var c = chars[i];
                        if (c >= '0' && c <= '9') {
                            if (c != '0') {
                                doingLeadingZeros = false;
                            }
                            if (!doingLeadingZeros) {
                                sigFigs ++;
                            }
                        }
                    }
                }
                else {
                    sigFigs = int.MaxValue;
                }
                result = new SigFigDouble(value, sigFigs);
            }
            return result;
        }

        public static string InsertUnderscoreIntoEncodedString(string encodedString, int sigFigs) {
            // Negative counts become 0, and counts at or above ManySigFigs leave the text
            // unchanged.
            sigFigs = Math.Max(sigFigs, 0);
            if (sigFigs < SigFigDouble.ManySigFigs) {
                var chars = encodedString.ToCharArray();
                var encounteredSignificantDigit = 0;
                var firstCharIndex = 0;
                var encounteredDecimalPoint = false;
                // Walks to just past the sigFigs-th significant digit, counting zeros only after
                // the first non-zero digit and stopping before an 'i' or 'E' so the mark comes
                // before an imaginary unit or exponent: "1234" with 2 becomes "12_34".
                foreach (var c in chars)
                {
                    if (c >= '1' && c <= '9') {
                        encounteredSignificantDigit ++;
                    }
                    else if (c == '0') {
                        if (encounteredSignificantDigit > 0) {
                            encounteredSignificantDigit ++;
                        }
                    }
                    else if (c == '.') {
                        encounteredDecimalPoint=true;
                    }
                    else if (c == 'i' || c=='E') {
                        break;
                    }
                    firstCharIndex++;
                    if (encounteredSignificantDigit == sigFigs && encounteredSignificantDigit > 0) {
                        break;
                    }
                    // With zero figures the walk backs up to just before the first non-zero digit,
                    // so "0.05" becomes "0.0_5".
                    if ((encounteredSignificantDigit== 1) && (sigFigs == 0))
                    {
                        firstCharIndex--;
                        encounteredSignificantDigit--;
                        break;
                    }
                }
                // Too few digits are padded after the last one, with a point added when there is
                // none: "12" with 4 gives "12.00_", and "1.5E3" with 3 gives "1.50_E3".
                if (encounteredSignificantDigit < sigFigs) {

                    // trailing spaces should be trimmed
                    while ((firstCharIndex > 0)
                        && (chars[firstCharIndex - 1] == ' '))
                    {
                        firstCharIndex--;
                    }

                    var N = sigFigs - encounteredSignificantDigit;
                    if (!encounteredDecimalPoint) {
                        encodedString = encodedString.Insert(firstCharIndex, ".");
                        firstCharIndex ++;
                    }

                    for (var i = 0; i < N; ++i)
                    {
                        encodedString = encodedString.Insert(firstCharIndex, "0");
                        firstCharIndex ++;
                    }

                }
                encodedString = encodedString.Insert(firstCharIndex, "_");
            }
            return encodedString;
        }
    }
}
