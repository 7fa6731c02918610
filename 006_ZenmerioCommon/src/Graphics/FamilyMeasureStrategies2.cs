/*
 * Provides shared, ready-made two-child measure strategies, plus a wrapper that reverses another
 * strategy. Each property returns the same instance on every read, so one strategy object is
 * shared by every element that uses it.
 */
#region
using Zenmerio.Common.Graphics.MeasureFamily;
#endregion
namespace Zenmerio.Common.Graphics
{

    public static class FamilyMeasureStrategies2
    {
        public static IMeasureFamily2 Reversing(IMeasureFamily2 inner)
        {
            return new ReversingFM2(inner);
        }

        public static IMeasureFamily2 BarfingRow { get; } = new BarfingRowFM();

        /// <summary>
        /// The ColumnFM arguments 0, 0.5 and 1 go with the Left, Centered and Right names.
        /// </summary>
        public static IMeasureFamily2 LeftColumn { get; } = new ColumnFM(0);
        public static IMeasureFamily2 CenteredColumn { get; } = new ColumnFM(0.5f);
        public static IMeasureFamily2 RightColumn { get; } = new ColumnFM(1);

        /// <summary>
        /// Static initializers run in text order, so BarfingRow and LeftColumn must stay above this
        /// line. If they were moved below it, null would be passed here.
        /// </summary>
        public static IMeasureFamily2 FixedWidthElementPairDefault { get; }
        = new CompositeFM(BarfingRow, LeftColumn);

        public static IMeasureFamily2 TwoColumns { get; } = new TwoColumnFM(0, null, null);

        public static IMeasureFamily2 TwoColumnsCenter { get; } = new TwoColumnFM(0.5f, null, null);
    }
}
