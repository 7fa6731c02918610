/*
 * Supplies the strategies: AdjustOffendingIndexAndAllSuccessive builds a fresh stateful instance
 * on each access, while GiveUp and AdjustOffendingIndex are single stateless instances shared by
 * all callers.
 */
namespace Zenmerio.Calculator.Core.Commands.Executor
{
    internal static class IndexOutOfBoundsHandlings
    {
        public static IndexOutOfBoundsHandling AdjustOffendingIndexAndAllSuccessive =>
            new IndexOOBHandlingAdjustOffendingIndexAndAllSuccessiveIndexes();

        public static IndexOutOfBoundsHandling GiveUp { get; } =
            new IndexOOBHandlingGiveUp();

        public static IndexOutOfBoundsHandling AdjustOffendingIndex { get; } =
            new IndexOOBHandlingAdjustOffendingIndex();
    }
}
