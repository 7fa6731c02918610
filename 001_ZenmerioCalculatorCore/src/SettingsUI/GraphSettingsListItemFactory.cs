/*
 * Builds the settings-list rows for the graph section, each wrapping getter and setter lambdas
 * over a GraphSettings object so edits go straight back to it. GetPlainGraphRowsForModel fetches
 * every row from the caller's cache by key, picks the y-range rows from the current scale
 * adjustment mode, and returns them in a fixed display order. GetAllGraphRowsForModel then appends
 * polar, parametric or inequality rows depending on the equations tab type. Picker rows map
 * between list indices and stored values, so the order of each entry list matters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using System;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class GraphSettingsListItemFactory
    {
        public const string LabelGraphRowTitle = "Graph labels";

        #region RowsByMode

        public static IListItem SameScaleBothYRow()
        {
            return ListItems.Text("Min and Max y are set for same scale");
        }

        public static IListItem GraphSectionTitleRow()
        {
            return SettingsListItems.SectionTitleRow("Graph");
        }

        /// <summary>
        /// These are the bounds of the stored line-width setting: the width pickers offer one entry
        /// per value from -3 to 15 inclusive, 19 in all. They subtract the minimum to turn a value
        /// into a list index.
        /// </summary>
        private static int _MinHorizontalLineInput = -3;
        private static int _MaxHorizontalLineInput = 15;

        /// <summary>
        /// Builds the graph type picker from every mode in AllModesCurrentVersion, converting
        /// between the stored mode and the picker index with EquationsTabModes.ToInt and FromInt.
        /// </summary>
        public static ListPickModel EquationsTabModeListPickModel(GraphSettings graphSettings)
        {
            var entries = EquationsTabModes.AllModesCurrentVersion.Select(m => m.GetListEntry());
            var lpm = ListPickModels.FromDrawerModels(
                () => EquationsTabModes.ToInt(graphSettings.GetEquationsTabMode(false)),
                s => graphSettings.MyEquationsTabMode = EquationsTabModes.FromInt(s),
                "Graph Type", entries);
            // The predicate set on HideFunction returns true only for the value 8.
            lpm.HideFunction = x => x == 8;
            return lpm;
        }

        public static IListItem EquationsTabModeRow(GraphSettings graphSettings)
        {
            return ListItems.KeyValue(EquationsTabModeListPickModel(graphSettings));
        }

        /// <summary>
        /// The stored enum is cast straight to and from the picker index, so the label at index i
        /// must belong to the enum value whose integer is i.
        /// </summary>
        public static IListItem GraphGridlinesTypeRow(GraphSettings graphSettings)
        {
            var strings = GraphEnumAdditions.GraphGridlinesTypeDisplayNames;
            IListItem row = ListItems.KeyValue(ListPickModels.FromStrings(
                () => (int)graphSettings.GridlinesType,
                s => graphSettings.GridlinesType = (GridlineSpacing)s,
                "Grid Lines", strings));
            return row;
        }

        /// <summary>
        /// The XMin through YMax rows differ only in the field they bind and their label, and each
        /// passes 5 as the last argument to ListItems.Double.
        /// </summary>
        public static IListItem XMinRow(GraphSettings graphSettings)
        {
            return ListItems.Double(() => graphSettings.XMin,
                s => graphSettings.XMin = s,
                "Min X", 5);
        }

        public static IListItem XMaxRow(GraphSettings graphSettings)
        {
            return ListItems.Double(() => graphSettings.XMax,
                s => graphSettings.XMax = s,
                "Max X", 5);
        }

        public static IListItem YMinRow(GraphSettings graphSettings)
        {
            return ListItems.Double(() => graphSettings.YMin,
                s => graphSettings.YMin = s,
                "Min Y", 5);
        }

        public static IListItem YMidRow(GraphSettings graphSettings)
        {
            return ListItems.Double(() => graphSettings.YMid,
                s => graphSettings.YMid = s,
                "Mid Y", 5);
        }

        public static IListItem YMaxRow(GraphSettings graphSettings)
        {
            return ListItems.Double(() => graphSettings.YMax,
                s => graphSettings.YMax = s,
                "Max Y", 5);
        }

        /// <summary>
        /// Fills the Max Y slot when the adjustment mode serializes as "maxy", so that slot shows
        /// fixed text instead of an editor.
        /// </summary>
        public static IListItem SameScaleYMaxRow(GraphSettings graphSettings)
        {
            return ListItems.Text("Max Y is set for same scale");
        }

        /// <summary>
        /// The three entries map to indices 0, 1 and 2 through ScaleAdjustmentModes ToInt and
        /// FromInt. The two "Yes" entries differ only in their hint text, so the entry order must
        /// follow that integer mapping.
        /// </summary>
        public static IListItem SameScaleRow(GraphSettings gs)
        {
            var noButton = new TextWithHint("No", null);
            var sameScaleYButton = new TextWithHint("Yes", "Adjust max y");
            var sameScaleYAndXButton = new TextWithHint("Yes", "Adjust both y");
            var entries = new List<IDrawerModel> { noButton, sameScaleYButton, sameScaleYAndXButton };
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(
                () => gs.AdjustmentMode.ToInt(),
                n => gs.AdjustmentMode = ScaleAdjustmentModes.FromInt(n),
                "Same Scale X&Y", entries));
        }

        public static IListItem TrigHashmarksRow(GraphSettings gs)
        {
            return ListItems.KeyValue(
                ListPickModels.YesNoBoolean(
                    () => gs.TrigHashmarks,
                    b => gs.TrigHashmarks = b,
                    "Trig Hashmarks"));
        }

        /// <summary>
        /// Index 0 is "light" and 1 is "dark", cast straight to GraphBackgroundType, so this list
        /// must follow that enum's integer values.
        /// </summary>
        public static IListItem BackgroundRow(GraphSettings gs)
        {
            var backgroundTypeItems = new List<string>() { "light", "dark" };
            return ListItems.KeyValue(ListPickModels.FromStrings(
                () => (int)gs.BackgroundType,
                i => gs.BackgroundType = (GraphBackgroundType)i,
                "Graph Background",
                backgroundTypeItems,
                "unknown"));
        }

        /// <summary>
        /// Lazily yields one horizontal line preview per width value, each built from the loop
        /// value and the given color. The loop runs again each time the sequence is enumerated.
        /// </summary>
        static IEnumerable<DrawerModel> HorizontalLineDrawerModels(Color color)
        {
            for (int i = _MinHorizontalLineInput; i <= _MaxHorizontalLineInput; ++i)
            {
                var lineStyle = new LineStyle(i, color);
                yield return new HorizontalLineDrawerModel(lineStyle);
            }
        }

        /// <summary>
        /// The index and the setting differ by the minimum. A stored setting of 0 shows as index 3
        /// (0 - (-3)), and picking index 0 stores -3. Previews use the first graph color and are
        /// drawn by GraphSettingsHorizontalLine chained with the default drawer.
        /// </summary>
        public static IListItem GraphLineWidthRow(GraphSettings gs)
        {
            var drawers = HorizontalLineDrawerModels(DefaultGraphLineStyleFactory.GetGraphColorStatic(0));
            var drawerFunc = FamilyDrawers.Chained(
                CalculatorFamilyDrawers.GraphSettingsHorizontalLine,
                FamilyDrawers.Default);
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(
                () => gs.UserGraphLineProportionSetting - _MinHorizontalLineInput,
                i => gs.UserGraphLineProportionSetting = i + _MinHorizontalLineInput,
                "Line width", drawers, null, null, drawerFunc, drawerFunc));
        }

        /// <summary>
        /// Uses the same index mapping as GraphLineWidthRow, but is bound to the black-and-white
        /// setting and draws black preview lines.
        /// </summary>
        public static IListItem BlackWhiteGraphLineWidthRow(GraphSettings gs)
        {
            var drawers = HorizontalLineDrawerModels(Color.Black);
            var drawerFunc = FamilyDrawers.Chained(
                CalculatorFamilyDrawers.GraphSettingsHorizontalLine,
                FamilyDrawers.Default);
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(
                () => gs.BlackWhiteGraphLineProportionSetting - _MinHorizontalLineInput,
                i => gs.BlackWhiteGraphLineProportionSetting = i + _MinHorizontalLineInput,
                "B&W line width", drawers, null, null, drawerFunc, drawerFunc));
        }

        /// <summary>
        /// Offers integers from 1 up to the function-equation count given by
        /// UserExpressionStoreConstants.NEquations.
        /// </summary>
        public static IListItem NColoredLinesRow(GraphSettings gs)
        {
            int max = UserExpressionStoreConstants.NEquations(UserExpressionType.Function, true);
            return ListItems.KeyValue(ListPickModels.FromIntegers(
                () => gs.NColoredGraphLines,
                n => gs.NColoredGraphLines = n,
                "B&W after equation", 1, max));
        }
        #endregion RowsByMode

        #region gets

        public static List<IListItem> GetPlainGraphRowsForModel(IListItemCaching cache, GraphSettings gs)
        {
            // The mode is read once here, so the y rows reflect the mode at the time of this call,
            // and the rows must be fetched again to swap them after it changes.
            var scaleAdjustmentType = gs.AdjustmentMode;
            var titleRow = cache.GetOrCreateListItem("Graph title", GraphSectionTitleRow);
            var graphModeRow = cache.GetOrCreateListItem("Graph type", () => EquationsTabModeRow(gs));
            var xMinRow = cache.GetOrCreateListItem("Min X", () => XMinRow(gs));
            var xMaxRow = cache.GetOrCreateListItem("Max X", () => XMaxRow(gs));
            IListItem yMinRow = null;
            var graphLineWidth = cache.GetOrCreateListItem("Graph line width", () => GraphLineWidthRow(gs));
            var nColoredLines = cache.GetOrCreateListItem("Number of colored lines", () => NColoredLinesRow(gs));
            var bwGraphLineWidth = cache.GetOrCreateListItem("B&W line width", () => BlackWhiteGraphLineWidthRow(gs));
            IListItem yMaxRow = null;
            // The mode is matched on its lowercased serialized text. "maxy" gives a Min Y editor
            // and fixed Max Y text, "bothy" gives a Mid Y editor and fixed text, and "none" gives
            // both editors. Any other text leaves both slots null, and the list holds those nulls.
            switch (scaleAdjustmentType.Serialize().ToLower())
            {
                case "maxy":
                    // "Min Y" is also the key used in the "none" case, so both modes get the same
                    // cached row.
                    yMinRow = cache.GetOrCreateListItem("Min Y", () => YMinRow(gs));
                    yMaxRow = cache.GetOrCreateListItem("Max Y same scale", () => SameScaleYMaxRow(gs));
                    break;
                case "bothy":
                    yMinRow = cache.GetOrCreateListItem("Mid Y", () => YMidRow(gs));
                    yMaxRow = cache.GetOrCreateListItem("Both Y same scale", () => SameScaleBothYRow());
                    break;
                case "none":
                    // The max row is fetched first here, but the returned list still puts min
                    // before max.
                    yMaxRow = cache.GetOrCreateListItem("Max Y", () => YMaxRow(gs));
                    yMinRow = cache.GetOrCreateListItem("Min Y", () => YMinRow(gs));
                    break;
            }
            var scaleRow = cache.GetOrCreateListItem("Same scale X and Y", () => SameScaleRow(gs));
            var gridlinesRow = cache.GetOrCreateListItem("grid line spacing", () => GraphGridlinesTypeRow(gs));
            var backgroundRow = cache.GetOrCreateListItem("graph background color", () => BackgroundRow(gs));
            var labelRow = cache.GetOrCreateListItem("Graph Labels", () => GraphImageListItems.LabelGraphItem(gs));

            var trigRow = cache.GetOrCreateListItem("trig hashmarks", () => TrigHashmarksRow(gs));

            // Only this list sets the display order; the order in which rows are fetched above has
            // no effect on it.
            return new List<IListItem>
            {
                titleRow,
                graphModeRow,
                xMinRow,
                xMaxRow,
                yMinRow,
                yMaxRow,
                scaleRow,
                gridlinesRow,
                graphLineWidth,
                nColoredLines,
                bwGraphLineWidth,
                labelRow,
                backgroundRow,
                trigRow,
            };
        }

        /// <summary>
        /// Starts from the plain rows and appends rows for the current equations tab type.
        /// Parametric and Complex_Parametric share the parametric rows, and any other type gets the
        /// plain rows only. The list from GetPlainGraphRowsForModel is extended in place and
        /// returned.
        /// </summary>
        public static List<IListItem> GetAllGraphRowsForModel(IListItemCaching cache, GraphSettings gs)
        {
            //Get base rows for plain graphs
            var graphRows = GetPlainGraphRowsForModel(cache, gs);

            //Get additional rows specific to this graph mode, if any
            var graphMode = gs.EquationsTabType;
            switch (graphMode)
            {
                case UserExpressionType.Polar:
                    var pgs = gs.PolarGraphSettings;
                    var polarRows = PolarGraphSettingsListItemFactory.GetAllPolarRows(cache, pgs);
                    graphRows.AddRange(polarRows);
                    break;
                case UserExpressionType.Parametric:
                case UserExpressionType.Complex_Parametric:
                    var prs = gs.ParametricGraphSettings;
                    var parametricRows =
                        ParametricGraphSettingsListItemFactory.GetAllParametricRows(cache, prs);
                    graphRows.AddRange(parametricRows);
                    break;
                case UserExpressionType.Inequality:
                    var ineqRows = InequalityGraphSettingsListItemFactory.AllInequalityRows(cache, gs);
                    graphRows.AddRange(ineqRows);
                    break;
            }
            return graphRows;
        }

        #endregion gets
    }
}
