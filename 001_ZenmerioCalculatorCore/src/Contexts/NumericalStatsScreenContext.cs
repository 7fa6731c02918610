/*
 * Builds the rows of a numerical statistics screen from the dataset column chosen for univariate
 * plotting, read from a shared static dataset holder. GetRowsForModel lazily enumerates
 * GetRawRowsForModel and drops null rows. The rows are a section title, raw and sample variance,
 * sample standard deviation, and a population-mean row that opens a PopulationMeanContext when
 * selected. Population variance and standard deviation are added only when the column's population
 * mean setting yields a number. Each row calls GetColumn again, so values follow the current
 * shared dataset state rather than a snapshot.
 */
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.SettingsUI;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Contexts;
using System;
using System.Linq;
using System.Collections.Generic;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Maths;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class NumericalStatsScreenContext : AbstractCalculatorSettingsScreenContext
    {
        /// <summary>
        /// Reads StaticStatsDatasets.DatasetAndFriends on every access and caches nothing, so a
        /// change to the shared holder shows up on the next row built.
        /// </summary>
        protected DatasetAndFriends DatasetAndFriends
        {
            get
            {
                var datasetAndFriends = StaticStatsDatasets.DatasetAndFriends;
                return datasetAndFriends;
            }
        }
        public StatDatasetColumn GetColumn()
        {
            var df = DatasetAndFriends;
            // Passes true to the dataset's univariate-plot column lookup and returns its result
            // unchanged.
            var returnValue = df.GetColumnForUnivarPlot(true);
            return returnValue;
        }
        public List<Double> GetSortedData()
        {
            var column = GetColumn();
            // A null column gives an empty list instead of null.
            var returnValue = column?.GetDataAsSortedDoubles() ?? new List<Double>();
            return returnValue;
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.NumericalStats;
        }


        public IListItem GetVarianceStdDevTitle()
        {
            var row = SettingsListItemFactory.SectionTitleRow("Variance and Standard Deviation");
            return row;
        }

        private static NumberDisplaySettings GetNumberDisplaySettings()
        {
            return Settings.S.GetNumberDisplaySettings();
        }

        /// <summary>
        /// Takes the square root of the column's variance of the given type, so a variance of 4
        /// shows as 2. The label names the variance type, matching the variance row's label.
        /// </summary>
        public IListItem GetStandardDeviation(VarianceType varianceType)
        {
            var column = GetColumn();
            var variance = column.GetVariance(varianceType);
            var stdDev = Math.Sqrt(variance);
            var label = "std. dev. " + varianceType.ToHumanReadableString(true);
            var strategy = GetNumberDisplaySettings();
            var strDev2 = stdDev.DisplayString(strategy);
            var returnValue = ListItems.TwoColumnText(label, strDev2);
            return returnValue;
        }

        public IListItem GetVariance(VarianceType varianceType)
        {
            var column = GetColumn();
            var variance = column.GetVariance(varianceType);
            var label = "variance " + varianceType.ToHumanReadableString(true);
            var strategy = GetNumberDisplaySettings();
            var strVar = variance.DisplayString(strategy);
            var returnValue = ListItems.TwoColumnText(label, strVar);
            return returnValue;
        }

        public string GetPopulationMeanText()
        {
            var column = GetColumn();
            var setting = column.PopulationMean;
            // The right-hand text comes from the column's population-mean setting, formatted
            // against that same column.
            var returnValue = setting.ListEntryRightText(column);
            return returnValue;
        }

        public IListItem GetPopulationMeanSetRow()
        {
            var label = "Population mean";
            var value = GetPopulationMeanText();
            var row = ListItems.TwoColumnText(label, value);
            // The lambda creates a new PopulationMeanContext each time the action runs, rather
            // than reusing one instance.
            row.SetSelectionActionGetter(
                ContextActionGetters.Push(
                    () => new PopulationMeanContext())
            );
            return row;
        }

        /// <summary>
        /// An iterator, so nothing is computed until the caller enumerates it, and the order of the
        /// yields is the on-screen row order.
        /// </summary>
        public IEnumerable<IListItem> GetRawRowsForModel()
        {
            yield return GetVarianceStdDevTitle();
            yield return GetVariance(VarianceType.Raw);
            yield return GetVariance(VarianceType.Sample);
            yield return GetStandardDeviation(VarianceType.Sample);
            yield return GetPopulationMeanSetRow();

            var column = GetColumn();
            var popMean = column.PopulationMean;
            {
                // The population mean is evaluated on the column's sorted data. A NaN result means
                // no usable mean, so the two population rows are left out entirely.
                var popMeanX = popMean.GetPopulationMean(column.GetDataAsSortedDoubles());
                if (!double.IsNaN(popMeanX))
                {
                    yield return GetVariance(VarianceType.Population);
                    yield return GetStandardDeviation(VarianceType.Population);
                }
            }           
        }

        

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            // Filtering is lazy too: each enumeration of the result rebuilds every row.
            var returnValue = GetRawRowsForModel().Where(row => row!=null);
            return returnValue;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // tryHard does not affect the result; the title is always the same text.
            return new TitleBarInfo("Numerical stats");
        }
    }
}
