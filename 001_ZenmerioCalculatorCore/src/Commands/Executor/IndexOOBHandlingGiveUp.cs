/*
 * Leaves an in-range index alone and sets one below 0 or above maxValue to -1, keeping no state.
 */
using System;
namespace Zenmerio.Calculator.Core.Commands.Executor
{
    internal class IndexOOBHandlingGiveUp : IndexOutOfBoundsHandling
    {
        public override void CheckIntForOutOfBounds(ref Int32 index, Int32 maxValue)
        {
            if (index < 0 || index > maxValue)
            {
                index = -1;
            }
        }
    }
}
