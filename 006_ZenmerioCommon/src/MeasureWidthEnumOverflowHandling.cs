namespace Zenmerio.Common
{
    //used in ContentView.MeasureRowWidths
    public enum MeasureWidthEnumOverflowHandling {
        FirstFitting,
        /// <summary>
        /// Like FirstFitting, but the last candidate may exceed the width.
        /// </summary>
        FirstFittingButAllowOverflowOnLast,
        /// <summary>
        /// Every entry is measured without a width bound.
        /// </summary>
        RESIZE_ALL_ENTRIES,
        /// <summary>
        /// Only the last entry is measured within the width.
        /// </summary>
        TRUNCATE_NON_FINAL_ENTRIES,
        /// <summary>
        /// Every entry is measured without a width bound, so each stays on one row.
        /// </summary>
        ShrinkAllOntoOneRow
    };
}
