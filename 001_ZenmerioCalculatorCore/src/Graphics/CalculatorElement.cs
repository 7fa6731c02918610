/*
 * Runs a calculator screen that adds a scrolling history list to the shared
 * expression-and-keyboard element. Initialize hands the history store a callback that feeds
 * UpdateHistory, then calls Notify on the store. UpdateHistory builds or refreshes the list view
 * model and keeps the first one it builds as History. The measure, arrange and relayout overrides
 * place History in the "other" region given by ComponentHeights. The keyboard is chosen from the
 * CalculatorMode setting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class CalculatorElement : ExpressionWithKeyboardElement
    {
        public CalculatorElement(IElement parent, CalculatorContext context)
            : base(parent, context)
        {
        }

        public override void ScrollerVisibilityChanged()
        {
            // The in-place relayout is deferred through SlightDelay rather than run inside this
            // callback.
            this.SlightDelay(() => this.ReLayoutInPlace(true));
        }

        public override void ReLayout(RectangleF newArranged, bool setDisplayMode, Zenmerio.Common.Graphics.InvalidationType invalidate, PointF externalDXY)
        {
            base.ReLayout(newArranged, setDisplayMode, invalidate, externalDXY);
            // Cell layouts are recalculated before the native reload, so the reload sees sizes for
            // the new frame.
            History.RecalculateCellLayouts();
            History.NativeReload(false);
        }

        protected override void Initialize(ICurrentExpressionContext context)
        {
            base.Initialize(context);
            var cc = context as CalculatorContext;
            // The callback is set before Notify so that any display notification can reach this
            // element.
            cc.History.HistoryStore.NotifyDisplay = hl => UpdateHistory(hl);
            cc.History.HistoryStore.Notify();
            // A "StressTest" notification routes to DebugStressTest.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, "StressTest", n => this.DebugStressTest());
        }

        public CalculatorListViewModel History { get; set; }

        public CalculatorContext CalculatorContext => _Context as CalculatorContext;

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var children = base.DoGetDefaultChildren().ToList();
            // History stays null until the first UpdateHistory call, so until then it is left out
            // of the children.
            if (History != null)
                children.Add(History);
            return children;
        }

        protected override bool HasUpperRegion() => true;

        public override void Resume()
        {
            base.Resume();
            // On resume the history is asked to scroll to the bottom, if it exists.
            var p = ListViewScrollPositions.Bottom;
            if (History != null)
                History.SuggestedScroll = new ListViewScrollModel(p, false);
        }

        public void UpdateHistory() => History.Invalidate();

        public override void Invalidate(Zenmerio.Common.Graphics.InvalidationType type = Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw)
        {
            base.Invalidate(type);
        }

        public override KeyboardGroup WhichKeyboard
        {
            get
            {
                // Any mode not listed below falls back to the standard calculator keyboard.
                switch (this.GetSettingsViaWM().CalculatorMode)
                {
                    case CalculatorMode.Calculator:
                        return KeyboardGroups.Calculator;
                    case CalculatorMode.Calculus:
                        return KeyboardGroups.CalculatorCalculus;
                    case CalculatorMode.Matrices:
                        return KeyboardGroups.CalculatorMatrix;
                }
                return KeyboardGroups.Calculator;
            }
        }

        public void UpdateHistory(ManagedListWithUpdates<IListItem> historyList)
        {
            // Whether a model already exists decides between refreshing it and adopting the new
            // one.
            var hadHistory = History != null;
            var context = CalculatorContext;
            context.HandleMainThreadAction();
            // The current History is passed to the factory; it is null on the first call.
            var vm = CalculatorListViewModels.FromInputOutputPairList(this, this, historyList, context.History, History);
            if (!hadHistory)
                vm.SuggestedScroll = new ListViewScrollModel(ListViewScrollPositions.Bottom, false);
            var x = new ListViewScrollModel(ListViewScrollPositions.Bottom, true);
            vm.SuggestedScroll = x;
            // An existing model only needs a redraw that includes its scroll list cells. A new
            // model is stored and given a scroll element and separators.
            if (hadHistory)
                vm.Invalidate(Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDrawScrollListCells);
            else
            {
                History = vm;
                vm.UseScrollElement = true;
                // The separator is white at alpha 160 of 255, drawn 2 units thick.
                var x1 = Color.FromArgb(160, Color.White);
                vm.SeparatorModel = new ListViewSeparatorModel(x1, 2f);
            }
        }

        public void UpdateHistory(IGetDisplay<ManagedListWithUpdates<IListItem>> listGetter)
        {
            // If the first GetDisplay call returns null, it is called a second time.
            var hl = listGetter.GetDisplay() ?? listGetter.GetDisplay();
            this.UpdateHistory(hl);
            // The null-conditional skips the save when the context is not a CalculatorContext.
            this.CalculatorContext?.RequestSave(SaveRequestType.ToTable);
        }

        public override float KeyboardMaxHeight(float internalHeight)
        {
            // The keyboard may use at most 52% of the internal height; for 1000 this gives 520.
            return internalHeight * .52f;
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            base.MeasureChildren(internalAvailable);
            var hs = ComponentHeights;
            // History must already exist here. It gets the full width and the height left over for
            // the other region.
            History.Measure(internalAvailable.Width, hs.OtherHeight);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            base.UnadjustedArrangeChildren(internalSize);
            var r = ComponentHeights.OtherFrame(internalSize.Width);
            History.Arrange(r);
        }

        public override IStyleSheet GetStyleSheet() => CalculatorStyleSheets.WhiteOnBlackExpression;

        public override void LayoutOther(float width, ExpressionWithKeyboardComponentHeights oldHeights, ExpressionWithKeyboardComponentHeights newHeights, PointF externalDXY)
        {
            var r = newHeights.OtherFrame(width);
            // On first layout dy stays 0 and externalDXY is ignored. Otherwise it adds the shift
            // of the region's top; for example, OtherTop going from 100 to 80 with externalDXY.Y 0
            // gives dy = -20.
            var dy = 0.0f;
            if (oldHeights != null)
                dy = externalDXY.Y + newHeights.OtherTop - oldHeights.OtherTop;
            History.ReLayout(r, false, 0, new PointF(0.0f, dy));
        }
    }
}
