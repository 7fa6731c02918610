/*
 * Builds the right-hand text shown for a population mean in a list, formatting numbers with the
 * current display settings from the store.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    public static class PopulationMeanAdditions
    {
        internal static string ListEntryRightText(this PopulationMean popMean, IGetWindowModel @store, StatDatasetColumn column)
        {
            switch (popMean.Mode)
            {
                case PopulationMeanMode.Unknown:
                    return "unknown";
                case PopulationMeanMode.UseSampleMean:
                    {
                        // The sample mean is recomputed from the column's current data on every
                        // call, so the text follows edits. A mode not listed here falls through to
                        // an empty string.
                        double dataDouble = column.GetDataAsSortedDoubles(store).Mean();
                        string dataDisplay = dataDouble.DisplayStringWithCurrentSettings(store);
                        return "use sample mean (" + dataDisplay + ")";
                    }
                case PopulationMeanMode.Value:
                    return popMean.EnteredValue.DisplayStringWithCurrentSettings(store);
                default:
                    return "";
            }
        }
    }
}
