/*
 * Handles out-of-bounds indexes by remembering the first violation. Once an index falls below 0 or
 * above maxValue, that call and every later call on the same instance force the index to 0 or to
 * maxValue, even when it is in range. Before any violation, indexes pass through unchanged.
 */
using System;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Commands.Executor
{
    internal class IndexOOBHandlingAdjustOffendingIndexAndAllSuccessiveIndexes : IndexOutOfBoundsHandling
    {
        enum AdjustmentType:Int32
        {
            NoneYet = 0,
            ToMax = 1,
            ToZero = 2,
        }

        AdjustmentType Adjustment { get; set; }

        public IndexOOBHandlingAdjustOffendingIndexAndAllSuccessiveIndexes()
        {
            Adjustment = AdjustmentType.NoneYet;
        }

        public override void CheckIntForOutOfBounds(ref Int32 index, Int32 maxValue)
        {
            if (Adjustment == AdjustmentType.NoneYet)
            {
                var type = Adjustment;
                if (index < 0)
                {
                    type = AdjustmentType.ToZero;
                }

                if (index > maxValue)
                {
                    type = AdjustmentType.ToMax;
                }

                Adjustment = type;
            }

            var adjustment = Adjustment;
            switch (adjustment)
            {
                case AdjustmentType.ToMax:
                    // With maxValue 10, indexes 3, 12, 4 come out as 3, 10, 10.
                    index = maxValue;
                    break;
                case AdjustmentType.ToZero:
                    index = 0;
                    break;
            }
        }
    }
}
