/*
 * Builds the rows of a statistics summary for the numeric column that the dataset supplies for
 * univariate plots. GetRawRowsForModel lays out three sections in order: quartiles, then sample
 * statistics, then population statistics. Each row computes its value from the column at the
 * moment it is built and formats it with the window model's number display settings. Population
 * variance and standard deviation appear only when the population mean is a number, and the
 * population mean row opens a screen to set it. GetRowsForModel drops null rows from that
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.UserData;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>A screen summarizing the statistics of a dataset column.
    /// </summary>
    internal class StatsSummaryScreenContext : WindowModelCalculatorSettingsScreenContext
    {
        /// <summary>Default constructor with provider of the window model.
        /// </summary>
        /// <param name="source">The provider of the window model.
        /// </param>
        public StatsSummaryScreenContext(IGetWindowModel source)
            : base(source)
        {
        }

        /// <summary>The dataset used to calculate things about a dataset.
        /// </summary>
        protected DatasetAndFriends DatasetAndFriends => this.GetDatasetStoreViaWM().DatasetAndFriends;

        /// <summary>Gets the numeric column.
        /// </summary>
        /// <returns>The column, or null.
        /// </returns>
        public StatDatasetColumn GetColumn() => this.DatasetAndFriends.GetColumnForUnivarPlot(true);

        /// <summary>Gets the resulting data as sorted list of doubles.
        /// </summary>
        /// <returns>The sorted list of doubles.
        /// </returns>
        public List<double> GetSortedData() => this.GetColumn()?.GetDataAsSortedDoubles(this) ?? new List<double>();

        /// <summary>Gets a title bar for the standard deviation and variance.
        /// </summary>
        /// <returns>The title bar.
        /// </returns>
        public IListItem GetVarianceStdDevTitle() => SettingsListItems.SectionTitleRow("Variance and Standard Deviation");

        /// <summary>Gets the standard deviation given a certain variance type.
        /// </summary>
        /// <param name="varianceType">The type of variance.
        /// </param>
        /// <returns>A list item.
        /// </returns>
        public IListItem GetStandardDeviation(VarianceType varianceType)
        {
            // The standard deviation is the square root of the chosen variance, so a variance of
            // 6.25 shows as 2.5. The label is "std. dev. " followed by the variance type's
            // readable name.
            var stdDev = Math.Sqrt(this.GetColumn().GetVariance(this, varianceType));
            var left = "std. dev. " + varianceType.ToHumanReadableString(true);
            var right = stdDev.DisplayString(this.GetNumberDisplaySettingsViaWM());
            var ret = ListItems.TwoColumnText(left, right);
            return ret;
        }

        /// <summary>Gets the variance given a certain variance type.
        /// </summary>
        /// <param name="varianceType">The type of variance.
        /// </param>
        /// <returns>A list item.
        /// </returns>
        public IListItem GetVariance(VarianceType varianceType)
        {
            // The variance is asked of the column for the given type, so the sample and population
            // rows can show different values for the same data.
            var variance = this.GetColumn().GetVariance(this, varianceType);
            var left = "variance " + varianceType.ToHumanReadableString(true);
            var right = variance.DisplayString(this.GetNumberDisplaySettingsViaWM());
            var ret = ListItems.TwoColumnText(left, right);
            return ret;
        }

        /// <summary>
        /// Right-hand text of the population mean row; the column's PopulationMean formats it,
        /// given this context and the column.
        /// </summary>
        public string GetPopulationMeanText()
        {
            var column = this.GetColumn();
            var ret = column.PopulationMean.ListEntryRightText(this, column);
            return ret;
        }

        /// <summary>
        /// The left side tells the user to tap, using the current platform's verb, to set the mean.
        /// Selecting the row pushes a PopulationMeanContext with this screen as its parent.
        /// </summary>
        public IListItem GetPopulationMeanSetRow()
        {
            var rightText = this.GetPopulationMeanText();
            var left = new TextWithHint("Population mean", WJOperatingSystem.Current.TapVerb(false) + " to set");
            var right = new TextWithHint(rightText);
            var ret = ListItems.TwoColumnDrawer(left, right, AccessoryType.Submenu);
            ret.SetSelectionActionGetter(ContextActionGetters.Push<StatsSummaryScreenContext>(parent => new PopulationMeanContext(parent)));
            return ret;
        }

        /// <summary>
        /// Adapts a statistic over sorted values into one over the column, so both overloads share
        /// one formatting path. The sorted data is fetched from the column again for each row built
        /// this way.
        /// </summary>
        public IListItem GetGenericRow(string leftText, Func<List<double>, double> right)
        {
            Func<StatDatasetColumn, double> getted = c =>
            {
                var result = right(c.GetDataAsSortedDoubles(this));
                return result;
            };
            var ret = this.GetGenericRow(leftText, getted);
            return ret;
        }

        /// <summary>
        /// Evaluates the statistic on the column and formats it with the number display settings
        /// into a label and value pair.
        /// </summary>
        public IListItem GetGenericRow(string leftText, Func<StatDatasetColumn, double> right)
        {
            var column = this.GetColumn();
            var rightDouble = right(column);
            var rightString = rightDouble.DisplayString(this.GetNumberDisplaySettingsViaWM());
            var ret = ListItems.TwoColumnText(leftText, rightString);
            return ret;
        }

        public IListItem GetQuartilesTitleRow() => ListItems.SectionTitle("Quartiles");

        public IListItem GetSampleTitleRow() => ListItems.SectionTitle("Sample statistics");
        public IListItem GetPopulationTitleRow() => ListItems.SectionTitle("Population statistics");

        public IListItem GetMinimumRow() => this.GetGenericRow("Minimum", list => DoubleAdditions.Min(list));
        /// <summary>
        /// The quartile and median rows each apply a list extension to the column's sorted values;
        /// how the data is split is left to LowerQuartile, Median and UpperQuartile.
        /// </summary>
        public IListItem GetQuadrant1Row() => this.GetGenericRow("Q1", list => list.LowerQuartile());
        public IListItem GetMedianRow() => this.GetGenericRow("Median", list => list.Median());

        public IListItem GetQuandrant3Row() => this.GetGenericRow("Q3", list => list.UpperQuartile());

        public IListItem GetMaximumRow() => this.GetGenericRow("Maximum", list => DoubleAdditions.Max(list));

        public IListItem GetSampleMeanRow() => this.GetGenericRow("Sample mean", list => list.Mean());

        /// <summary>
        /// Rows are produced lazily in display order, each one computed only when the list
        /// enumerates it.
        /// </summary>
        public IEnumerable<IListItem> GetRawRowsForModel()
        {
            var sortedData = this.GetSortedData();
            // With no values, a single "No data!" row is returned and nothing else is computed.
            // Past this check the column is not null, because a null column gives an empty list in
            // GetSortedData.
            if (sortedData.IsNullOrEmpty())
            {
                yield return ListItems.TextWithHint("No data!");
                yield break;
            }
            yield return this.GetQuartilesTitleRow();
            yield return this.GetMinimumRow();
            yield return this.GetQuadrant1Row();
            yield return this.GetMedianRow();
            yield return this.GetQuandrant3Row();
            yield return this.GetMaximumRow();
            yield return this.GetSampleTitleRow();
            yield return this.GetSampleMeanRow();
            yield return this.GetVariance(VarianceType.Sample);
            yield return this.GetStandardDeviation(VarianceType.Sample);
            yield return this.GetPopulationTitleRow();
            yield return this.GetPopulationMeanSetRow();
            var column = this.GetColumn();
            // The population mean is asked for with the column's sorted values. A NaN result
            // leaves the population variance and standard deviation rows out.
            var popMean = column.PopulationMean.GetPopulationMean(column.GetDataAsSortedDoubles(this));
            if (!double.IsNaN(popMean))
            {
                yield return this.GetVariance(VarianceType.Population);
                yield return this.GetStandardDeviation(VarianceType.Population);
            }
        }

        /// <summary>
        /// Null rows from the raw sequence are dropped before the list sees them.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel() => this.GetRawRowsForModel().Where(row => row != null);

        /// <summary>
        /// The rows hold the values of when they were built, so they are built again on return from
        /// the population mean screen.
        /// </summary>
        public override ReloadType GetDefaultReloadTypeOnResume() => ReloadType.ListViewRowsClearCachedElements;

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // Two titles are offered, and which one shows is left to TitleBarInfos. For a column
            // titled Heights they are "Summary of Heights" first and then "Heights".
            var columnTitle = this.GetColumn().EnteredOrDefaultTitle;
            var plotTitle = $"Summary of {columnTitle}";
            var titles = new List<string> { plotTitle, columnTitle };
            var ret = TitleBarInfos.FromTitles(titles);
            return ret;
        }
    }
}
