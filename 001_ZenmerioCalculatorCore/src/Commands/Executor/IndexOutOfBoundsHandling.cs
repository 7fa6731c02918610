/*
 * Strategy base whose implementations may rewrite the index in place, treating maxValue as an
 * inclusive bound.
 */
using System;
namespace Zenmerio.Calculator.Core.Commands.Executor
{
    internal abstract class IndexOutOfBoundsHandling
    {
        public abstract void CheckIntForOutOfBounds(ref Int32 index, Int32 maxValue);
    }
}
