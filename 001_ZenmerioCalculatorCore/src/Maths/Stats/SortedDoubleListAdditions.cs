/*
 * Order statistics over a list that callers must already have sorted ascending, because modes,
 * median and quartiles read positions directly and never sort. Each quartile is the median of one
 * half of the list, leaving out the middle value when the count is odd.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    internal static class SortedDoubleListAdditions
    {
        /// <summary>
        /// Counts runs of equal values, which sit next to each other only in sorted input. A run
        /// that ties the best count is appended, and a longer run replaces the list. For
        /// [1,1,2,2,3] the result is [1,2], and an empty list gives an empty list.
        /// </summary>
        public static List<double> AllModes(this List<double> list)
        {
            List<double> soFarModes = new List<double>();
            if (list.Count > 0)
            {
                int soFarCount = 0;
                int maxCount = 0;
                double currentValue = list[0];
                bool   firstBatch   = true;
                foreach (double d in list)
                {
                    bool sameIndex = d == currentValue;
                    if (!firstBatch && sameIndex) {
                        ++soFarCount;
                    }
                    else
                    {
                        firstBatch  = false;
                        soFarCount   = 1;
                        currentValue = d;
                    }

                    if (soFarCount == maxCount)
                    {
                        soFarModes.Add(d);
                    }
                    else if (soFarCount > maxCount)
                    {
                        soFarModes.Clear();
                        soFarModes.Add(d);
                        maxCount = soFarCount;
                    }
                }
            }
            return soFarModes;
        }

        public static double Median(this List<double> list)
        {
            int count = list.Count;
            double answer;
            // Count 5 reads index 2; count 4 averages indices 1 and 2; an empty list gives NaN.
            if      (count == 0) answer = double.NaN;
            else if (count % 2 == 1) answer = list[count / 2];
            else
            {
                double a = list[count / 2 - 1];
                double b = list[count / 2];
                answer   = 0.5 * (a + b);
            }
            return answer;
        }

        public static double LowerQuartile(this List<double> list)
        {
            int count = list.Count;
            // The remainder mod 4 picks the index. Count 5 (rem 1) averages indices 0 and 1, the
            // median of the lower half [0,1]. Count 6 (rem 2) reads index 1, the middle of
            // [0,1,2]. A single value is its own quartile.
            int bigRem = count % 4;
            double answer;
            if (count == 0)      answer = double.NaN;
            else if (count == 1) answer = list[0];
            else if (bigRem == 0 || bigRem == 1)
            {
                int i = count / 4 - 1;
                answer = 0.5 * (list[i] + list[i + 1]);
            }
            else if (bigRem == 2 || bigRem == 3)
            {
                int i = count / 4;
                answer = list[i];
            }
            else throw new TheAuthorOfThisMethodScrewedUpException();
            return answer;
        }
        
        public static double UpperQuartile(this List<double> list)
        {
            int count = list.Count;
            // Mirrors LowerQuartile on the upper half: count 8 averages indices 5 and 6, count 9
            // averages 6 and 7, count 6 reads index 4, and count 7 reads index 5.
            int bigRem = count % 4;
            double answer;
            if (count == 0)      answer = double.NaN;
            else if (count == 1) answer = list[0];
            else switch (bigRem)
            {
                case 0:
                    {
                        int i = 3 * (count / 4) - 1;
                        answer = 0.5 * (list[i] + list[i + 1]);
                        break;
                    }
                case 1:
                    {
                        int i = 3 * (count / 4);
                        answer = 0.5 * (list[i] + list[i + 1]);
                        break;
                    }
                case 2:
                    {
                        int i = 3 * (count / 4) + 1;
                        answer = list[i];
                        break;
                    }
                case 3:
                    int i2 = 3 * (count / 4) + 2;
                    answer = list[i2];
                    break;
                default:
                    throw new TheAuthorOfThisMethodScrewedUpException();
            }
            return answer;
        }
    }
}
