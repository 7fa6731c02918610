/*
 * Kinds of statistics plot: histogram, box and whisker, or scatter.
 */
namespace Zenmerio.Calculator.Core
{
    public enum StatsPlotType
    {
        Histogram,
        BoxAndWhisker,
        Scatter
    }
}
