/*
 * Backs the options screen for exporting the graph as an image, using the graph settings passed in
 * and a new GraphInfo built from the base info. GetRowsForModel builds the rows from the settings'
 * ScreenshotSettings. A toggle switches between one scale factor and explicit width, height, font
 * and line rows, and label, save and cancel rows follow. Toggling the mode, saving and generating
 * the bitmap all end in Reload, which drops the cached save row so the next row pass rebuilds it.
 * SavePng stores the bitmap task's result in SaveResult, and the settings are saved again whenever
 * the screen pauses.
 */
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Color = System.Drawing.Color;

using static Zenmerio.Calculator.Core.Maths.GraphDrawing.GraphBitmaps;
using static Zenmerio.Calculator.Core.GraphImageListItems;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal partial class GraphImageContext : WindowModelCalculatorSettingsScreenContext
    {
        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(new List<string>() { "Graph Image Options", "Graph Image" });
        }
        /// <summary>
        /// Reads through GS on every access, so it always reflects whatever ScreenshotSettings GS
        /// holds now rather than a value captured at construction.
        /// </summary>
        public GraphBitmapSettings GBS
        {
            get
            {
                var result = GS.ScreenshotSettings;
                return result;
            }
        }
        public override void OnPause()
        {
            base.OnPause();
            // Saving on pause keeps edits made on this screen when the user leaves it.
            this.SaveSettingsViaWM(false);
        }

        public GraphSettings GS { get; private set; }
        public GraphInfo Info { get; private set; }
        /// <summary>
        /// Built lazily by AdjustMaxYListItem and kept so SettingsChanged can invalidate the same
        /// row.
        /// </summary>
        private IListItem _AdjustMaxYListItem { get; set; }
        private IListItem _SaveListItem { get; set; }
        /// <summary>
        /// Set by SaveFailed; when it is non-blank, the explicit-size branch of GetRowsForModel
        /// adds a red row showing it.
        /// </summary>
        private string _SaveFailReason { get; set; }
        private IVisibleResult _SaveResult { get; set; }

        public GraphImageContext(IGetWindowModel model, GraphSettings gs, GraphInfo baseInfo) : base(model)
        {
            GS = gs;
            Info = new GraphInfo(baseInfo);
        }
        /// <summary>
        /// The row is created once, but the hint lambda runs each time the hint is drawn, so the Y
        /// maximum it shows is recomputed from the current GBS and Info.
        /// </summary>
        public IListItem AdjustMaxYListItem()
        {
            if (_AdjustMaxYListItem == null)
            {
                var sams = GS.GetScaleAdjustmentMode();
                var t1 = sams.WillAdjustText();
                Func<string> hint = () =>
                {
                    var result = "";
                    var gbs = GBS;
                    // With a zero or negative width or height no graph info is built and the hint
                    // stays empty.
                    if (gbs.WidthOnScreen > 0
                        && gbs.HeightOnScreen > 0)
                    {
                        var info = gbs.CreateGraphInfo(GS, Info);
                        var value = info.YMax.DisplayString(this.GetDecimalDisplayOptionsViaWM());
                        result = "value = " + value;
                    }
                    return result;
                };
                var twh = new TextWithHint(() => t1, hint);
                _AdjustMaxYListItem = ListItems.Drawer(twh);
            }
            return _AdjustMaxYListItem;
        }
        /// <summary>
        /// The label names the other mode: OneScaleFactor offers "more choices", and every other
        /// mode offers "fewer choices".
        /// </summary>
        public IListItem ChoicesListItem()
        {
            var mode = GBS.Mode;
            string t;
            switch (mode)
            {
                case GraphBitmapSettings.GraphBitmapSettingsMode.OneScaleFactor:
                    t = "more choices";
                    break;
                default:
                    t = "fewer choices";
                    break;
            }
            Action action = () =>
            {
                GBS.ToggleMode();
                // Reloading after the toggle makes GetRowsForModel yield the rows for the new
                // mode.
                Reload();
            };
            var result = ListItems.Selectable(t, action);
            return result;
        }
        public override bool Reload()
        {
            // Clearing the save row first makes SaveListItem call OKListItem again on the next row
            // pass, instead of reusing the old row.
            _SaveListItem = null;
            base.Reload();
            return true;
        }
        public IListItem LabelItem(GraphBitmapSettings gbs)
        {
            // Cached under a fixed key, so later passes reuse the first row and its captured gbs.
            var result = this.GetOrCreateListItem("Label graph bitmap", () => LabelGraphItem(gbs));
            return result;
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            GraphSettings gs = GS;
            GraphBitmapSettings gbs = gs.ScreenshotSettings;
            GraphBitmapSettings.GraphBitmapSettingsMode mode = gbs.Mode;
            yield return ChoicesListItem();
            switch (mode)
            {
                case GraphBitmapSettings.GraphBitmapSettingsMode.OneScaleFactor:
                    {
                        yield return this.GetOrCreateListItem("Scale factor", () => SingleScaleItem(this, gbs));
                        yield return LabelItem(gbs);
                    }
                    break;
                default:
                    {
                        yield return this.GetOrCreateListItem("Image width", () => WidthItem(this, gbs));
                        yield return this.GetOrCreateListItem("Image height", () => HeightItem(this, gbs));
                        yield return this.GetOrCreateListItem("Font scale factor", () => FontScaleItem(this, gbs));
                        yield return this.GetOrCreateListItem("Line thickness scale factor", () => LineThicknessScaleItem(this, gbs));
                        yield return LabelItem(gbs);
                        // The failure row appears only in the explicit-size branch, even though
                        // SaveFailed can set the reason in either mode.
                        if (!string.IsNullOrWhiteSpace(_SaveFailReason))
                        {
                            yield return TriedToSaveListItem();
                        }
                        // The max-Y row is offered only when the scale mode ties X and Y together.
                        if (gs.GetScaleAdjustmentMode().SameScaleXAndY())
                        {
                            yield return AdjustMaxYListItem();
                        }
                    }
                    break;
            }
            yield return SaveListItem();
            yield return this.GetOrCreateListItem("Cancel image creation", () => CancelListItem(this));
        }

        public GraphInfo CreateGraphInfo()
        {
            GraphInfo info = Info;
            GraphSettings gs = GS;
            GraphInfo result = GBS.CreateGraphInfo(gs, info);
            return result;
        }

        /// <summary>
        /// True only when both dimensions of the derived graph info are positive.
        /// </summary>
        public bool CanCreateImage()
        {
            var info = CreateGraphInfo();
            var result = info.WidthOnScreen > 0
                && info.HeightOnScreen > 0;
            return result;
        }

        public IListItem TriedToSaveListItem()
        {
            var str = _SaveFailReason;
            var ss = StyleSheets.MutableCopy(StyleSheets.ListItem);
            ss.SetTextColor(Color.Red);
            var result = ListItems.Text(str, ss);
            return result;
        }
        /// <summary>
        /// Builds a message from the on-screen size: a width of 0 and a height of 0 give "need
        /// width and height", and a height of 0 alone gives "need height". When both are positive,
        /// the generic failure text is used.
        /// </summary>
        public void SaveFailed()
        {
            var gbs = GBS;
            var w0 = gbs.WidthOnScreen <= 0;
            var h0 = gbs.HeightOnScreen <= 0;
            var s = w0 ? "width" : "";
            if (h0)
            {
                if (s.Length > 0) { s += " and "; }
                s += "height";
            }
            if (s == "")
            {
                s = "Save failed. Possibly an invalid size for your device?";
            }
            else
            {
                s = "need " + s;
            }
            _SaveFailReason = s;
        }

        public void SavePng()
        {
            GraphSettings gs = GS;
            GraphBitmapSettings gbs = gs.ScreenshotSettings;
            GraphInfo info = Info;
            Task<IVisibleResult> taskResult = GenerateBitmap(gbs, gs, info, this, this);
            // ExecuteSynchronously runs the continuation on the thread that completes the task; if
            // ResultOrDefault yields null, the SaveResult getter falls back to the default "Save
            // image" result.
            taskResult.ContinueWith(t =>
            {
                SaveResult = t.ResultOrDefault();
                this.Reload();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.Full;
        }

        public IVisibleResult SaveResult
        {
            get
            {
                // The default result shows "Save image" with a lazily computed hint. For example,
                // 4000 × 3000 = 12,000,000 pixels exceeds 1e7 and warns "big; may crash", while
                // 3000 × 3000 = 9,000,000 shows no hint.
                if (_SaveResult == null)
                {
                    var t1 = "Save image";
                    Func<string> t2 = () =>
                    {
                        var result = "";
                        var cgi = CreateGraphInfo();
                        if (cgi.WidthOnScreen * cgi.HeightOnScreen > 1e7f)
                        {
                            result = "big; may crash";
                        }
                        return result;
                    };
                    _SaveResult = VisibleResults.TextWithHint(() => t1, t2, false);
                }
                // Runs on every read, but LogLineOnce is given the result's time along with the
                // text.
                CommonDebug.LogLineOnce(((IGetText)_SaveResult.GetDrawerModel()).GetText(), _SaveResult.Time);
                return _SaveResult;
            }
            set
            {
                _SaveResult = value;
            }
        }
        public IListItem SaveListItem()
        {
            if (_SaveListItem == null)
            {
                _SaveListItem = OKListItem(this);
            }
            return _SaveListItem;
        }

        /// <summary>
        /// Invalidates the cached max-Y and save rows so their text and hints are redrawn from the
        /// new settings.
        /// </summary>
        public void SettingsChanged()
        {
            var adjustMaxY = _AdjustMaxYListItem;
            var save = _SaveListItem;
            adjustMaxY.TryInvalidateElement(InvalidationType.All, true);
            save.TryInvalidateElement(InvalidationType.All, true);
        }

        public override LinearMeasure GetMinimumRowHeight()
        {
            var result = (LinearMeasure)CalculatorListViewModels.GraphImageContextMinimumRowHeight;
            return result;
        }
    }
}
