/*
 * Runs the scatter plot screen, with wheel and command zooming like the graph screen but with no
 * scale adjustment. CreateElement builds the element from the dataset's bivariate plot graph info
 * and the window model's graph settings. GetGraphInfo reads the info back from that cached
 * element.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Contexts
{
    public partial class ScatterPlotScreenContext : GenericPlotScreenContext, IGetGraphInfoActionScreenContext, IGetScaleAdjustmentMode, IZoomCommandActionScreenContext
    {
        public static ScatterPlotScreenContext New(IGetWindowModel getStore)
        {
            var result = new ScatterPlotScreenContext(getStore);
            result.Initialize();
            return result;
        }

        public ScaleAdjustmentMode GetScaleAdjustmentMode()
        {
            // Returning None means X and Y are never tied here.
            return ScaleAdjustmentModes.None;
        }

        public override bool IsBookmark()
        {
            return true;
        }
        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.RepositionAndRedraw;
        }

        protected override IElement CreateElement()
        {
            var info = DatasetAndFriends.CreateBivarPlotGraphInfo(this);
            var gs = this.GetGraphSettingsViaWM();
            var e = new ScatterPlotElement(null, this, gs, info);
            return e;
        }
        ScatterPlotElement GetScatterPlotElement()
        {
            var e = GetCacheElement() as ScatterPlotElement;
            return e;
        }
        public GraphInfo GetGraphInfo()
        {
            var e = GetScatterPlotElement();
            // Returns null when no scatter plot element has been cached yet.
            return e?.GraphInfo;
        }

        public override ICalculatorBindingTable GetCalculatorBindingTable()
        {
            return CalculatorBindingTables.Graph;
        }

        private GraphZoomMode _CommandZoomMode { get; set; }

        public GraphZoomMode GetCommandZoomMode()
        {
            // Unlike the graph screen, the stored mode is returned as it is, because no scale mode
            // forces both axes.
            return _CommandZoomMode;
        }
        public void SetCommandZoomMode(GraphZoomMode mode)
        {
            _CommandZoomMode = mode;
        }

        public void Zoom(double delta)
        {
            this.DoZoom(delta);
        }
        public override void ScrollWheel(ScrollWheel wheel)
        {
            var d = wheel.Delta;
            Zoom(d);
        }
    }
}
