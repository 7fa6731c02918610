/*
 * Clamps an index into the inclusive range 0 to maxValue and keeps no state between calls; for
 * maxValue 5, -3 becomes 0, 9 becomes 5 and 4 stays 4.
 */
using System;
namespace Zenmerio.Calculator.Core.Commands.Executor
{
    internal class IndexOOBHandlingAdjustOffendingIndex : IndexOutOfBoundsHandling
    {
        public override void CheckIntForOutOfBounds(ref Int32 index, Int32 maxValue)
        {
            if (index < 0)
            {
                index = 0;
            }

            if (index > maxValue)
            {
                index = maxValue;
            }
        }

        public IndexOOBHandlingAdjustOffendingIndex() : base()
        {
        }
    }
}
