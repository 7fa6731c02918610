/*
 * Extension methods that merge two ContinuityType classifications. Combine merges the
 * classifications of side-by-side inputs, and Compose merges them for nested application. Compose
 * computes Combine first and uses it as its fallback. Because both methods compare members by
 * their numeric values, the declaration order of ContinuityType decides which member wins.
 */
using System;

namespace Zenmerio.Calculator.Core.Functions
{
    internal static class ContinuityTypeAdditions
    {
        public static ContinuityType Combine(this ContinuityType c1, ContinuityType c2)
        {
            ContinuityType result;
            // ParseError wins over every other member, whichever side it is on.
            if (ContinuityType.ParseError == c1 || ContinuityType.ParseError == c2)
            {
                result = ContinuityType.ParseError;
            }
            else if (c1 == ContinuityType.BooleanOpen && c2 == ContinuityType.BooleanClosed)
            {
                result = ContinuityType.BooleanUnknown;
            }
            else if (c1 == ContinuityType.BooleanClosed && c2 == ContinuityType.BooleanOpen)
            {
                result = ContinuityType.BooleanUnknown;
            }
            else
            {
                // In every other case the member with the larger byte value wins, so Combine is
                // symmetric: Combine(a, b) always equals Combine(b, a).
                result = (ContinuityType)Math.Max((byte)c1, (byte)c2);
            }

            return result;
        }

        /// <summary>
        /// Classifies applying one mapping to the result of another. ParseError still dominates,
        /// and a Constant member makes the whole composition Constant.
        /// </summary>
        public static ContinuityType Compose(this ContinuityType c1, ContinuityType c2)
        {
            // min and max are chosen by numeric value, so the checks below do not depend on
            // argument order.
            var min = c1 < c2 ? c1 : c2;
            var max = c1 < c2 ? c2 : c1;

            // Combine is computed before any branch is taken, but only the final branch uses it.
            var combine = Combine(c1, c2);

            ContinuityType result;
            if (max == ContinuityType.ParseError)
            {
                result = ContinuityType.ParseError;
            }
            else if (min == ContinuityType.Constant)
            {
                result = ContinuityType.Constant;
            }
            else if (min == ContinuityType.MaybeNotContinuous && max.IsBoolean())
            {
                result = ContinuityType.BooleanUnknown;
            }
            else
            {
                result = combine;
            }

            return result;
        }

        /// <summary>
        /// Not known to be continuous (and no Boolean kind).
        /// </summary>
        public static bool IsDiscontinuous(this ContinuityType mapping)
        {
            return mapping == ContinuityType.Discontinuous;
        }

        public static bool IsBoolean(this ContinuityType mapping)
        {
            switch (mapping)
            {
                case ContinuityType.BooleanOpen:
                case ContinuityType.BooleanClosed:
                case ContinuityType.BooleanOpenOfClosed:
                case ContinuityType.BooleanClosedOfOpen:
                    return true;
                default:
                    return false;
            }
        }
    }
}
