/*
 * Shows a three-row settings list for choosing the population mean used with the column picked for
 * the univariate plot: unknown, the current sample mean, or a typed-in value. The choice is stored
 * in that column's PopulationMean object. The column is fetched anew from the window model's
 * dataset store on each access, and every change reloads the list so that the marked row follows
 * the mode. Leaving the screen clears the dataset store's cache and saves the dataset.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal class PopulationMeanContext : WindowModelCalculatorSettingsScreenContext
    {
        public PopulationMean GetPopulationMean()
        {
            return this.Column.PopulationMean;
        }

        /// <summary>
        /// Every member reaches the PopulationMean through this property, so each acts on whatever
        /// column the dataset store returns at that moment.
        /// </summary>
        public StatDatasetColumn Column => this.GetDatasetStoreViaWM().DatasetAndFriends.GetColumnForUnivarPlot(true);

        public void SetMode(PopulationMeanMode mode)
        {
            this.GetPopulationMean().Mode = mode;
            // Reloading rebuilds the rows so that the accessory marks match the new mode.
            this.Reload();
        }

        public PopulationMeanMode GetMode()
        {
            return this.GetPopulationMean().Mode;
        }

        public PopulationMeanContext(IGetWindowModel source)
            : base(source)
        {
        }

        public IListItem NoneRow()
        {
            // Only the row matching the current mode gets AccessoryType.Other; the other rows get
            // None.
            var accessory = this.GetMode() == PopulationMeanMode.Unknown
                ? AccessoryType.Other
                : AccessoryType.None;
            var result = ListItems.Drawer("unknown", accessory);
            result.SetSelectionAction<PopulationMeanContext>(context => context.SetMode(PopulationMeanMode.Unknown));
            return result;
        }

        public string CurrentSampleMeanString()
        {
            // The mean is recomputed whenever the row is built; for data 2, 4 and 9 it is 5, shown
            // with the user's number settings.
            var data = this.Column.GetDataAsSortedDoubles(this);
            var mean = data.Mean();
            var numberSettings = this.GetNumberDisplaySettingsViaWM();
            var result = mean.DisplayString(numberSettings);
            return result;
        }

        public void SampleMeanRowSelected()
        {
            this.SetMode(PopulationMeanMode.UseSampleMean);
            // Unlike the other rows, choosing the sample mean also asks for this screen to be
            // popped.
            WJNotificationCenter.DefaultCenter.PostPopScreenRequest(this);
        }

        public IListItem SampleMeanRow()
        {
            var accessory = this.GetMode() == PopulationMeanMode.UseSampleMean ? AccessoryType.Other : AccessoryType.None;
            var result = ListItems.Drawer($"use sample mean (currently {this.CurrentSampleMeanString()})", accessory);
            result.SetSelectionAction<PopulationMeanContext>(context => context.SampleMeanRowSelected());
            return result;
        }

        public void SetEnteredValue(double value)
        {
            var mean = this.GetPopulationMean();
            // The value is stored before the mode changes, so the reload that SetMode triggers
            // already shows it.
            mean.EnteredValue = value;
            this.SetMode(PopulationMeanMode.Value);
        }

        public IListItem EnteredValueRow()
        {
            var mean = this.GetPopulationMean();
            // The getter reads the PopulationMean fetched when the row was built, while the setter
            // goes through SetEnteredValue, which also switches the mode to Value.
            var result = ListItems.Double(() => mean.EnteredValue, x => this.SetEnteredValue(x), "Enter value", 5);
            return result;
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            yield return this.NoneRow();
            yield return this.SampleMeanRow();
            yield return this.EnteredValueRow();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            // A full title and a shorter one, passed to TitleBarInfos.FromTitles in that order.
            var alternates = new List<string>
            {
                "Population mean", "Pop. mean"
            };
            return TitleBarInfos.FromTitles(alternates);
        }

        public override void OnPause()
        {
            var dss = this.GetDatasetStoreViaWM();
            dss.ClearCache();
            dss.SaveCurrentDatasetAndFriends(this);
        }
    }
}
