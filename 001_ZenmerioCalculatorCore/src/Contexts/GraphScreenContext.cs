/*
 * Runs the main graph screen. Settings come from an override when one is set, otherwise from the
 * window model. CreateElement builds the graph element with a plot cache dictionary that this
 * context owns, and a GraphSettingsChanged notification empties that cache. Pause and resume
 * switch the element's running flag. Arrow, wheel and zoom commands pan in steps of 0.05 (0.25
 * when big) or zoom, and HandleGraphImage pushes the image options screen with the current
 * settings.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Contexts
{
    public partial class GraphScreenContext : CalculatorActionContext, ISave, IClearCache, IHandleGraphImage, IGetGraphSettings, IMoveUpDownContext, IMoveLeftRightContext, IGetGraphInfoActionScreenContext, IGetScaleAdjustmentMode, IZoomCommandActionScreenContext
    {
        void BecomeNotificationObserver()
        {
            // Clearing the cached plots on every settings change makes them be rebuilt under the
            // new settings.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.GraphSettingsChanged, n =>
            {
                ClearCache();
            });
        }
        public void ClearCache()
        {
            CachePlots.Clear();
        }
        /// <summary>
        /// Calling Initialize after construction registers the observer and creates CachePlots
        /// before the context is used.
        /// </summary>
        public static GraphScreenContext New(IGetWindowModel getStore)
        {
            var result = new GraphScreenContext(getStore);
            result.Initialize();
            return result;
        }
        protected override void Initialize()
        {
            base.Initialize();
            BecomeNotificationObserver();
            // This dictionary is the one handed to the element in CreateElement.
            CachePlots = new Dictionary<UserEquation, CoordSpacePlot>();
        }
        public override ICalculatorBindingTable GetCalculatorBindingTable()
        {
            return CalculatorBindingTables.Graph;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.IfTryHard("Graph", tryHard);
        }
        public void SaveToTable()
        {
            this.SaveSettingsViaWM(false);
        }

        public override bool IsBookmark()
        {
            return true;
        }

        private GraphSettings _GraphSettingsOverride { get; set; }

        public virtual GraphSettings GetGraphSettings()
        {
            // An override set through SetGraphSettingsOverride wins until
            // ClearGraphSettingsOverride resets it to null.
            var result = _GraphSettingsOverride
                ?? this.GetGraphSettingsViaWM();
            return result;
        }
        public void SetGraphSettingsOverride(GraphSettings overrideSettings)
        {
            _GraphSettingsOverride = overrideSettings;
        }
        public void ClearGraphSettingsOverride()
        {
            _GraphSettingsOverride = null;
        }
        public virtual GraphInfo GetGraphInfo()
        {
            return GetGraphSettings().GraphInfo;
        }

        protected override IElement CreateElement()
        {
            // Settings are passed as a delegate, while gi is read once here as a snapshot.
            Func<GraphSettings> gss = GetGraphSettings;
            GraphInfo gi = gss().GraphInfo;
            Dictionary<UserEquation, CoordSpacePlot> cachep = CachePlots;
            var e = GraphElements.Create(null, gss, gi, this, this, cachep);
            // An element made after OnResume runs as the context does.
            e.ContextIsRunning = !IsPaused();
            return e;
        }
        public GraphElement GetGraphElement()
        {
            var e = this.GetCacheElement();
            return e as GraphElement;
        }

        public override void OnResume()
        {
            // The element may not exist yet. Then only the base resume runs, and CreateElement sets it running.
            var e = GetGraphElement();
            // Without an element, only the base resume runs, and CreateElement later sets the
            // running flag from IsPaused.
            if (e != null)
            {
                e.ContextIsRunning = true;
            }
            base.OnResume();
        }
        public override void OnPause()
        {
            var e = GetGraphElement();
            if (e != null)
            {
                e.ContextIsRunning = false;
            }
            base.OnPause();
        }
        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return ReloadType.RepositionAndRedraw;
        }
        public void HandleGraphImage()
        {
            GraphSettings gs = GetGraphSettings();
            GraphInfo baseInfo = GetGraphInfo();
            GraphImageContext context = new GraphImageContext(this, gs, baseInfo);
            this.Push(context);
        }

        public bool MoveVertical(double negativeIsUp, bool big, bool really)
        {
            // For example, negativeIsUp = -1 with big set gives -1 × 0.05 × 5 = -0.25 passed to
            // MoveDown, so a negative value moves up. The really flag is passed on to
            // ActOnGraphInfo unchanged.
            var delta = negativeIsUp * 0.05 * (big ? 5 : 1);
            this.ActOnGraphInfo(info => info.MoveDown(delta), really);
            return true;
        }
        public bool MoveHorizontal(double negativeIsLeft, bool big, bool really)
        {
            var delta = negativeIsLeft * 0.05 * (big ? 5 : 1);
            this.ActOnGraphInfo(info => info.MoveRight(delta), really);
            return true;
        }

        public ScaleAdjustmentMode GetScaleAdjustmentMode()
        {
            var e = GetGraphElement();
            var result = e.GetScaleAdjustmentMode();
            return result;
        }

        private GraphZoomMode _CommandZoomMode { get; set; }

        public GraphZoomMode GetCommandZoomMode()
        {
            // When X and Y share a scale, zoom commands always act on both axes and the stored
            // mode is ignored.
            if (GetGraphSettings().AdjustmentMode.SameScaleXAndY())
            {
                return GraphZoomMode.XAndY;
            }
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

        public void SetupForDerivatives(double x)
        {
            // Any modal child is removed before the derivative setup runs; the integral setup
            // below follows the same order.
            this.RemoveModalChild();

            GraphElements.SetupForDerivatives(this, x);
        }
        public void SetupForDefiniteIntegrals(double fromX, double toX)
        {
            this.RemoveModalChild();

            GraphElements.SetupForDefiniteIntegrals(this, fromX, toX);
        }
    }
}
