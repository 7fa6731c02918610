/*
 * Builds a calculator screen from an expression display above a keyboard that depends on the
 * display mode, plus an optional programming overlay and magnifying glass. The constructor runs
 * Initialize, which resets the display mode to NoMode, builds the display from the context's
 * current expression and sets the background colour. MeasureChildren computes the display,
 * keyboard and banner heights and stores them in ComponentHeights, and UnadjustedArrangeChildren
 * places the keyboard and display from those stored heights, so a measure must come before an
 * arrange. ReLayout does the whole sequence in one pass. The overlay and the magnifying glass are
 * attached as native children when shown and detached when removed.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics;
using System;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Keyboard;
using System.Drawing;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    public abstract partial class ExpressionWithKeyboardElement : ElementWithOrientationDependentKeyboard,
        IUpdateKeyboard, IProgrammingOverlay, IUpdateOperatorKeys
    {
        #region Constructors

        /// <summary>
        /// The context reaches the base as IWindowActionScreenContext through an as-cast, so a
        /// context without that interface gives the base null. Initialize is virtual and runs here,
        /// so an override executes before the derived constructor's own body.
        /// </summary>
        public ExpressionWithKeyboardElement(IElement parent, ICurrentExpressionContext context) : base(parent, context as IWindowActionScreenContext)
        {
            Initialize(context);
        }

        #endregion

        #region Context

        /// <summary>
        /// Recovers the richer context from the stored action context; yields null when that
        /// context does not implement ICurrentExpressionContext.
        /// </summary>
        private ICurrentExpressionContext CurrentExpressionContext => GetActionContext() as ICurrentExpressionContext;

        #endregion

        #region Factories

        /// <summary>
        /// The state argument is ignored; the same DummyWrapping factory comes back for every
        /// state.
        /// </summary>
        protected DummyWrappingExpressionElementFactory GetExpressionElementFactory(IExpressionUIState state) => ExpressionElementFactories.DummyWrapping;

        #endregion

        #region Display

        protected virtual void Initialize(ICurrentExpressionContext context)
        {
            // Start in NoMode so that no keyboard is built before the display exists and a
            // real size is known.
            DisplayMode = DeviceDisplayMode.NoMode;
            if (context == null)
            {
                // A null context only hits the debug breakpoint; execution still goes on to
                // CreateDisplay with null.
                CommonDebug.BreakPoint("No context!", new InvalidOperationException());
            }
            CreateDisplay(context);
            // Direct cast: the context must implement IGetBackgroundColor, otherwise an
            // InvalidCastException is thrown here.
            SetBackgroundColor(((IGetBackgroundColor)context).GetBackgroundColor());
        }

        protected virtual bool HasUpperRegion() => false;

        public virtual IExpressionUIState GetExpressionUIState(ICurrentExpressionContext context)
        {
            var prop = context.GetCurrentExpression();
            var result = prop.GetDisplay();
            // A null first result gets exactly one more GetDisplay call, and whatever that returns
            // is used, null included.
            if (result == null)
            {
                result = prop.GetDisplay(); 
            }
            return result;
        }

        /// <summary>
        /// Creates the actual element for this expression.
        /// </summary>
        public virtual void CreateDisplay(ICurrentExpressionContext context)
        {
            var uiExpression = GetExpressionUIState(context);
            CreateDisplay(uiExpression);
        }

        public virtual IExpressionElement CreateDisplay(IExpressionUIState state)
        {
            var result = CreateExpressionElement(state);
            // Display is the field that DoGetDefaultChildren, the layout methods and
            // UpdateCurrentExpression all read.
            Display = result;
            return result;
        }

        public virtual ScrollDirection ExpressionScrollDirection => ScrollDirection.Horizontal;

        public virtual IExpressionElement CreateExpressionElement(IExpressionUIState state)
        {
            var styleSheet = GetStyleSheet();
            // The style sheet is applied to the state before the element is built, so the element
            // starts with styled state.
            styleSheet.Apply(state);
            var context = CurrentExpressionContext;
            var scrollDirection = ExpressionScrollDirection;
            var touchHandling = ExpressionTouchHandlings.All;
            var result = ExpressionElementFactories.ScrollingExpressionElement(this, state, context, scrollDirection, touchHandling);
            var generic = context.GetCurrentExpression();
            // The front-end notification is sent only on the main thread; built elsewhere, the
            // element gets no such notification here.
            if (CalculatorThreadInfo.IsMainThread())
            {
                generic.NotifyChangesFrontEndOnly();
            }
            return result;
        }

        #endregion

        #region BasicInformation

        public BarPositionType GetContextBarPosition()
        {
            var context = GetActionContext() as IScreenContext;
            // Contexts that are not screen contexts report no banner position.
            if (context == null)
            {
                return BarPositionType.None;
            }
            var pos = context.BannerAdPosition;
            return pos;
        }

        #endregion

        /// <summary>
        /// The keyboard may take at most 80% of the internal height; for example, 500 gives 400.
        /// </summary>
        public virtual float KeyboardMaxHeight(float internalHeight) => internalHeight * 0.8f;

        #region ILayout

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var keyboard = Keyboard;
            var display = Display;
            var result = new List<IElement>();
            // In NoMode the keyboard is null and only the display is returned. Otherwise the
            // keyboard comes first, then the display.
            if (keyboard != null)
            {
                result.Add(keyboard);
            }
            result.Add((IElement)display);
            return result;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            float width = internalSize.Width;
            // Reads the heights stored by the last MeasureChildren; Keyboard must be non-null
            // here, because it is dereferenced without a check.
            var components = ComponentHeights;
            var kbArranged = components.KeyboardFrame(width);
            Keyboard.Arrange(kbArranged);
            var fArranged = components.DisplayFrame(width);
            Display.Arrange(fArranged);
        }

        public float KeyboardBottomMargin(SizeF internalAvailable)
        {
            // The margin starts at 0.05 inch and is converted by ScreenInches. On Apple it becomes
            // 0.08 when the available height exceeds 5 inches, else 0.06 when wider than tall. For
            // example, an Apple landscape view under 5 inches tall gets 0.06 inch.
            var extraWhite = 0.05f;
            if (Screen.MainScreen.ScreenInches(5f, true) < internalAvailable.Height && WJOperatingSystem.Current.IsApple())
                //we have a taller than normal iPhone in landscape
                extraWhite += 0.03f;
            else if (WJOperatingSystem.Current.IsApple() && internalAvailable.Width > internalAvailable.Height)
                //we have an iPad or a standard iPhone
                extraWhite += 0.01f;
            var pureWhite = Screen.MainScreen.ScreenInches(extraWhite, true);
            return pureWhite;
        }

        /// <summary>
        /// Heights of keyboard, display and other band from the last MeasureChildren.
        /// </summary>
        public ExpressionWithKeyboardComponentHeights ComponentHeights { get; set; }

        public ExpressionWithKeyboardComponentHeights CreateComponentHeights(SizeF internalAvailable)
        {
            // The display is cleared and measured first so that ComputeAllHeights can read its
            // measured size when splitting the height.
            var display = (IElement)Display;
            display.ClearLayoutTree(ElementChildTypes.All);
            display.Measure(internalAvailable);
            var hasupper = HasUpperRegion();
            var banner = GetContextBarPosition();
            var result = new ExpressionWithKeyboardComponentHeights();
            var avWidth = internalAvailable.Width;
            // The keyboard limit is passed as the KeyboardMaxHeight delegate, so an override
            // changes the split. The banner height comes from the available width.
            result.ComputeAllHeights(avWidth, Keyboard, display, AppType.Current.BannerSizes.BannerHeightForWidth(avWidth), internalAvailable.Height, banner, KeyboardMaxHeight, hasupper, KeyboardBottomMargin(internalAvailable));
            return result;
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            var heights = CreateComponentHeights(internalAvailable);
            var width = internalAvailable.Width;
            var kh = heights.KeyboardHeight;
            // The keyboard is measured to the computed height, and only then are the heights
            // stored for the arrange pass.
            Keyboard.Measure(width, kh);
            ComponentHeights = heights;
        }

        #endregion

        #region IUpdateKeyboard

        private static string OperatorKeyFilenameStatic(bool programming)
        {
            // The programming flag picks between two bitmap names, so the keys can show a
            // different image when programming.
            if (programming)
                return "buttonq";
            else
                return "buttona";
        }

        public static string OperatorKeyBitmapPathStatic(bool programming)
        {
            // For example, true gives "KeyboardLayouts.Images.buttonq".
            var name = OperatorKeyFilenameStatic(programming);
            var path = $"KeyboardLayouts.Images.{name}";
            return path;
        }

        public string OperatorKeyBitmapPath(bool programming) => OperatorKeyBitmapPathStatic(programming);

        #endregion

        #region Keyboard

        /// <summary>
        /// Special button names on keyboard that will highlight, at the time of the next tap
        /// </summary>
        public bool ShouldHighlightProgrammableButton(string buttonName, ProgrammingType state)
        {
            // Program highlights every button and No highlights none. Deprogram highlights only
            // buttons that already have a programmed command. Any other value breaks and throws.
            switch (state)
            {
                case ProgrammingType.No:
                    return false;
                case ProgrammingType.Program:
                    return true;
                case ProgrammingType.Deprogram:
                    return this.GetLookupsViaWM().ProgrammedCommandForKeypress(buttonName) != null;
                default:
                    CommonDebug.UnexpectedInputBreakpoint();
                    throw new BreakingException();
            }
        }

        public void UpdateCurrentExpression(IExpressionUIState state)
        {
            var element = Display;
            // The update is stamped with the current invalidation time, and the style sheet is
            // applied before the display receives the state.
            var now = InvalidationTimes.Now;
            var sheet = GetStyleSheet();
            sheet.Apply(state);
            element.Update(state, now);
        }

        public virtual OperatorKeyUpdater GetOperatorKeyUpdater() => OperatorKeyUpdaters.Programming;

        public virtual void UpdateOperatorKeys(ProgrammingType state) => GetOperatorKeyUpdater().UpdateOperatorKeys(this, state);

        public void UpdateEKey(EKeyState state)
        {
            var eButton = this.KeyboardEButton();
            if (eButton != null)
            {
                var text = EKeyUpdater.EKeyText(state);
                // If the keyboard has no e key (for example, no keyboard in NoMode), the
                // update is skipped.
                eButton.SetText(text, FuzzyBool.True);
            }
        }

        public void UpdatePiKey(PiKeyUpdater.PiKeyState state)
        {
            // Same pattern as UpdateEKey: without a pi key on the current keyboard, nothing is
            // changed.
            var eButton = this.KeyboardPiButton();
            if (eButton != null)
            {
                var text = PiKeyUpdater.PiKeyText(state);
                eButton.SetText(text, FuzzyBool.True);
            }
        }

        /// <summary>
        /// Uses the same lookup as UpdatePiKey, so callers can test before building the text.
        /// </summary>
        public bool CanUpdatePiKey() => this.KeyboardPiButton() != null;

        #endregion

        #region Programming Overlay

        public static float GetProgrammingOverlayInset() => Screen.MainScreen.ScreenInches(0.2f, true);

        public void LayoutProgrammingOverlay(IElement element)
        {
            // The overlay is inset on all four sides, and its height is capped at the keyboard's
            // top Y. For example, with a 400 by 800 area, an inset of 20, a keyboard top at 500
            // and an overlay measuring 600, the result is a 360 by 500 rectangle at (20, 20).
            var size = Arranged.Size;
            var inset = GetProgrammingOverlayInset();
            var inBounds = new SizeF(size.Width - inset * 2, size.Height - 2 * inset);
            element.Measure(inBounds);
            var measured = element.Measured;
            var topBounds = Keyboard.GetArranged().Y;
            var elHeight = measured.Height;
            float placedHeight = Math.Min(topBounds, elHeight);
            var arranged = new RectangleF(inset, inset, inBounds.Width, placedHeight);
            element.Arrange(arranged);
        }

        private void ShowGenericProgrammingOverlay(IElement element)
        {
            // The element is remembered in OverlayElement, which RemoveProgrammingOverlay later
            // reads to detach it.
            OverlayElement = element;
            LayoutProgrammingOverlay(element);
            this.AddNativeChild(element);
        }

        public void ShowProgrammingOverlay(string programString)
        {
            var element = ProgrammingOverlayElement.ElementForProgramming(this, programString);
            ShowGenericProgrammingOverlay(element);
        }

        public void RemoveProgrammingOverlay()
        {
            var element = OverlayElement;
            if (element != null)
                this.RemoveNativeChild(element, ErrorHandling.BreakPoint, NativeElementUnregistrationHandling.Recursive);
        }

        public void ShowDeprogrammingOverlay()
        {
            var element = ProgrammingOverlayElement.ElementForDeprogramming(this);
            ShowGenericProgrammingOverlay(element);
        }

        /// <summary>
        /// Empty hook called by ReLayout before the display is laid out, with both the previous and
        /// the new heights.
        /// </summary>
        public virtual void LayoutOther(float width, ExpressionWithKeyboardComponentHeights oldHeights, ExpressionWithKeyboardComponentHeights newHeights, PointF externalDXY)
        {
        }

        public virtual void LayoutDisplay(float width, ExpressionWithKeyboardComponentHeights oldHeights, ExpressionWithKeyboardComponentHeights newHeights, PointF externalDXY)
        {
            // The display is cleared, re-measured to its new frame size, then arranged in that
            // frame.
            var newSize = newHeights.DisplayFrame(width);
            ((IElement)Display).ClearLayoutTree(ElementChildTypes.All);
            Display.Measure(newSize.Size);
            Display.Arrange(newSize);
        }

        public override void ReLayout(RectangleF newArranged, bool setDisplayMode, Zenmerio.Common.Graphics.InvalidationType invalidate, PointF externalDXY)
        {
            var width = newArranged.Width;
            var newSize = newArranged.Size;
            // The cached keyboard is read before SetDisplayMode, because a mode change drops the
            // cache and the Keyboard getter then builds a new one; the comparison below detects
            // that.
            var oldKB = this.CacheKeyboard;
            if (setDisplayMode)
            {
                this.SetDisplayMode(newArranged);
            }
            var oldHeights = ComponentHeights;
            // Heights are recomputed for the new size, and the keyboard frame is taken from them
            // before the layout is cleared. This override does not call base.ReLayout, so it sets
            // Measured and Arranged itself.
            var newHeights = CreateComponentHeights(newArranged.Size);
            var kbArranged = newHeights.KeyboardFrame(width);
            this.ClearLayout(true);

            Measured = newArranged.Size;
            Arranged = newArranged;
            LayoutOther(width, oldHeights, newHeights, externalDXY);
            LayoutDisplay(width, oldHeights, newHeights, externalDXY);
            
            //reflect the new arranged in the keyboard.
            var newKeyboard = Keyboard;
            newKeyboard.ClearLayoutTree(ElementChildTypes.All);
            Keyboard.Layout(kbArranged);
            //now layout the keyboard: if there's a new one, add it to the list: we've already cleared the old one.
            if (newKeyboard != oldKB)
            {
                // Only a keyboard that differs from the one cached before the mode change is
                // registered as a native child.
                this.AddNativeChild(newKeyboard);
            }
            this.InvalidateAllTree(invalidate);
        }

        public virtual float GetMagnificationRatio() => 2f;

        /// <summary>
        /// The frame is a square whose side is the display height times the ratio plus 0.7 cm,
        /// capped at the display's Y. It is centred horizontally on the touch and clamped inside
        /// the width. Its top is the display Y minus 1.8 sides, floored at 0. For example, display
        /// Y 300, height 40 and 0.7 cm of 28 units give side 108 and top about 106.
        /// </summary>
        private RectangleF GetMagnifyingGlassFrame(PointF touchLocation)
        {
            var mgRect = Display.GetArranged();
            var avH = mgRect.Height;
            var mag = GetMagnificationRatio();
            var magSize = avH * mag + Screen.MainScreen.ScreenCM(0.7f, true);
            if (magSize > mgRect.Y)
            {
                magSize = mgRect.Y;
            }
            var left = touchLocation.X - magSize / 2;
            var top = mgRect.Y - magSize.MultiplyAndRound(1.8f, false);
            if (top < 0f)
            {
                top = 0f;
            }
            left = left.RestrictToRange(0f, GetArranged().Width - magSize);
            var mgFrame = new RectangleF(left, top, magSize, magSize);
            return mgFrame;
        }

        public PointF GetMagnifyingGlassCenter(PointF touchLocation)
        {
            var result = touchLocation;

            var mgRect = Display.GetArranged();
            // X is kept as touched, while Y is clamped to the range from 0 to the display height.
            result.Y = result.Y.RestrictToRange(0f, mgRect.Height);
            return result;
        }

        /// <summary>
        /// Null while no glass is shown. HideMagnifyingGlass resets it, so the next
        /// AddOrMoveMagnifyingGlass builds a fresh one.
        /// </summary>
        MagnifyingGlassElement _MagnifyingGlass;

        public void MoveMagnifyingGlass(PointF touchLocation)
        {
            var mg = _MagnifyingGlass;
            if (mg != null)
            {
                var newFrame = GetMagnifyingGlassFrame(touchLocation);
                var center = GetMagnifyingGlassCenter(touchLocation);
                mg.CenterInMagnifiedElement = center;
                mg.ReLayout(newFrame, false, Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw, new PointF());
            }
        }

        public void AddOrMoveMagnifyingGlass(PointF touchLocation)
        {
            var mg = _MagnifyingGlass;
            var center = GetMagnifyingGlassCenter(touchLocation);
            if (mg != null)
            {
                // An existing glass is moved using the clamped center rather than the raw touch,
                // so its frame is computed from that point.
                MoveMagnifyingGlass(center);
            }
            else
            {
                var frame = GetMagnifyingGlassFrame(touchLocation);
                var mag = GetMagnificationRatio();
                // A glass is created only when the display's end content element is an
                // IDrawerElement; otherwise nothing appears.
                if (((IElement)Display).GetEndContentElement() is IDrawerElement content)
                {
                    mg = new MagnifyingGlassElement(this, content, mag, center, true);
                    _MagnifyingGlass = mg;
                    mg.Layout(frame);
                    this.AddNativeChild(mg);
                }
            }
        }

        public void HideMagnifyingGlass()
        {
            var mg = _MagnifyingGlass;
            if (mg != null)
            {
                // The glass is detached recursively and the field cleared, so MoveMagnifyingGlass
                // ignores later touches until a new glass is added.
                this.RemoveNativeChild(mg, ErrorHandling.BreakPoint, NativeElementUnregistrationHandling.Recursive);
                _MagnifyingGlass = null;
            }
        }

        #endregion
    }
}
