/*
 * Bundles the four choices that govern setting a cursor into a path: a cursor mover, a legality
 * tester for candidate indices, and out-of-bounds handling for ordinary indices and separately for
 * the last index. The default variant moves left, accepts every index, gives up on out-of-bounds
 * indices but adjusts an out-of-bounds last index. The adjusted default swaps in only a different
 * tester. The shrink-list variant adjusts out-of-bounds indices in both cases.
 */
namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Calculator.Core.Commands;
    using Zenmerio.Calculator.Core.Commands.Executor;

    /// <summary>
    /// When the cursor is set into a path and index within the path by keypresses or arrow, its performance
    /// may vary.
    /// </summary>
    internal abstract class CursorIndexPathSetHandling
    {
        public abstract TokenExpressionCursorMover GetCursorMover();
        public abstract CursorIndexLegalityTester GetLegalityTester();
        public abstract IndexOutOfBoundsHandling GetOutOfBoundsHandling();
        public abstract IndexOutOfBoundsHandling GetLastIndexOutOfBoundsHandling();
    }

    /// <summary>
    /// Shared instances: callers get one reused object per variant instead of creating handlers.
    /// </summary>
    internal static class CursorIndexPathSetHandlings
    {
        /// <summary>
        /// Builds a new handler on each call; it differs from Default only in returning the given
        /// tester.
        /// </summary>
        public static CursorIndexPathSetHandling AdjustedDefault(CursorIndexLegalityTester tester)
        {
            return new AdjustedDefaultCursorIndexPathSetHandling(tester);
        }
        public static CursorIndexPathSetHandling Default { get; } = new DefaultCursorIndexPathSetHandling();
        /// <summary>
        /// The list-editor tester rejects an index that sits just after a close brace or just
        /// before an open brace.
        /// </summary>
        public static CursorIndexPathSetHandling ListEditor { get; } = new AdjustedDefaultCursorIndexPathSetHandling(CursorIndexLegalityTesters.ListEditor);
        public static CursorIndexPathSetHandling ShrinkList { get; } = new CursorIndexPathSetHandlingShrinkList();
    }

    /// <summary>
    /// Unlike Default, this adjusts an offending index instead of giving up when a non-last index
    /// is out of bounds.
    /// </summary>
    internal class CursorIndexPathSetHandlingShrinkList : CursorIndexPathSetHandling
    {
        public override CursorIndexLegalityTester GetLegalityTester()
        {
            return CursorIndexLegalityTesters.ListEditor;
        }

        public override IndexOutOfBoundsHandling GetOutOfBoundsHandling()
        {
            return IndexOutOfBoundsHandlings.AdjustOffendingIndex;
        }

        public override IndexOutOfBoundsHandling GetLastIndexOutOfBoundsHandling()
        {
            return IndexOutOfBoundsHandlings.AdjustOffendingIndex;
        }

        public override TokenExpressionCursorMover GetCursorMover()
        {
            return TokenExpressionCursorMovers.Left;
        }
    }

    internal class DefaultCursorIndexPathSetHandling : CursorIndexPathSetHandling
    {
        public override TokenExpressionCursorMover GetCursorMover()
        {
            return TokenExpressionCursorMovers.Left;
        }

        public override CursorIndexLegalityTester GetLegalityTester()
        {
            return CursorIndexLegalityTesters.Default;
        }

        public override IndexOutOfBoundsHandling GetOutOfBoundsHandling()
        {
            return IndexOutOfBoundsHandlings.GiveUp;
        }

        /// <summary>
        /// Only the last index is adjusted here; any other out-of-bounds index makes the set give
        /// up.
        /// </summary>
        public override IndexOutOfBoundsHandling GetLastIndexOutOfBoundsHandling()
        {
            return IndexOutOfBoundsHandlings.AdjustOffendingIndex;
        }
    }

    internal class AdjustedDefaultCursorIndexPathSetHandling : DefaultCursorIndexPathSetHandling
    {
        /// <summary>
        /// Returned unchanged by GetLegalityTester; the mover and out-of-bounds choices still come
        /// from the default base class.
        /// </summary>
        CursorIndexLegalityTester Tester { get; set; }
        public AdjustedDefaultCursorIndexPathSetHandling(CursorIndexLegalityTester tester)
        {
            Tester = tester;
        }

        public override CursorIndexLegalityTester GetLegalityTester()
        {
            return Tester;
        }
    }
}
