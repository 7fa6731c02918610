/*
 * Wraps either the graph screen or the stats plot screen, choosing the one to show from the
 * equations tab mode in the window's graph settings. The choice is made once at construction and
 * again whenever a StatsComputed notification arrives.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// ScreenContext for a graph or stat plot 
    /// (it holds a GraphContext and a StatsPlotScreenContext)
    /// </summary>

    public partial class GraphOrPlotScreenContext : WindowModelWrapperScreenContext
    {

        #region Contexts

        public GraphScreenContext GraphContext { get; set; }

        public StatsPlotScreenContext StatsContext { get; set; }

        #endregion

        #region Implement ScreenContext

        public void UpdateContext()
        {
            // The tab mode read from graph settings supplies the screen context, which becomes the
            // wrapped current context.
            IScreenContext context = this.GetGraphSettingsViaWM().GetEquationsTabMode(false).GetScreenContext(this);
            SetCurrentContext(context);
        }

        #endregion

        #region Constructor

        public GraphOrPlotScreenContext(IGetWindowModel window) : base(window)
        {
            if (window == null) throw new BreakingException();

            // Both child contexts are created before the observer is registered and before the
            // first UpdateContext call.
            GraphContext = GraphScreenContext.New(window);
            StatsContext = new StatsPlotScreenContext(window);
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.StatsComputed, notification =>
            {
                UpdateContext();
            });
            UpdateContext();

        }

        #endregion

    }
}
