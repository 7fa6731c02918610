namespace Zenmerio.Common
{
    public static class MeasureWidthEnumOverflowHandlingAdditions
    {
        /// <summary>
        /// This is obviously not a very tight bound
        /// for a UI, but since widening it isn't a big
        /// deal, I'm not going to track down where improvements
        /// can be made.
        /// </summary>
        public static float GetMeasureWidth(this MeasureWidthEnumOverflowHandling handling, float widthIn, int entryIndex, int nEntries)
        {
            switch (handling)
            {
                // Unknown values fall through to the unbounded width.
                case MeasureWidthEnumOverflowHandling.RESIZE_ALL_ENTRIES:
                default:
                    return float.MaxValue;
                case MeasureWidthEnumOverflowHandling.TRUNCATE_NON_FINAL_ENTRIES:
                    // Only the last entry is held to widthIn; with 3 entries, index 2 gets widthIn
                    // and indexes 0 and 1 get float.MaxValue.
                    if (entryIndex + 1 == nEntries)
                    {
                        return widthIn;
                    }
                    return float.MaxValue;
            }
        }
    }
}
