/*
 * Combines two continuity types by keeping the one with the larger byte value, so argument order
 * doesn't matter.
 */
using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public static class ContinuityTypeAdditions
    {
        public static ContinuityType Combine( this ContinuityType type1, ContinuityType type2 )
        {

            var result =
                (ContinuityType) Math.Max( (byte) type1, (byte) type2 );

            return result;
        }
    }
}
