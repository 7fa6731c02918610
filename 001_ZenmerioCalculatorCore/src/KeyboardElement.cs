/*
 * Lays out a calculator keyboard from a list of buttons, each with a row-and-column location.
 * Arranging builds a KeyboardGeometry for the current size and asks it for each button's pixel
 * frame. GeometryWithSize stores the last geometry it builds, which GetFirstColumnWidth reads.
 * Overlays are kept alongside the buttons, and both are yielded as default children. The measured
 * height is capped by the keyboard's maximum height for the width. The minimum font size is
 * derived by fitting the longest key label into the first button's arranged width.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
namespace Zenmerio.Calculator.Core
{
    using Zenmerio.Common;
    using Zenmerio.Common.Debugging;
    using Zenmerio.Common.Graphics;
    using Zenmerio.Common.Gestures;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using Zenmerio.Common.Graphics.Native;
    using Zenmerio.Common.SystemKeyboard;
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Common.Contexts;
    using Zenmerio.Calculator.Resources;
    using Zenmerio.Common.Graphics.ListView;
    using Zenmerio.Calculator.Core.Graphics;
    using System.Linq;
    using Zenmerio.Calculator.Core.Keyboard;

    public partial class KeyboardElement : Element, IKeyboardElement, IHideSystemKeyboard, IScrollerVisibilityChanged, IGetKeyboardElement, IGetKeyboard, IExpandFontToSize
    {

        /// <summary>
        /// FromScratch rebuilds the keyboard and MoveStuffAround keeps it. Any other handling value
        /// throws.
        /// </summary>
        public static bool ShouldRecreate(ResizeHandlingType handling)
        {
            // Only these two handling values are accepted, so a newly added ResizeHandlingType
            // value fails here until it is mapped.
            switch (handling)
            {
                case ResizeHandlingType.FromScratch:
                    return true;
                case ResizeHandlingType.MoveStuffAround:
                    return false;
                default:
                    throw new BreakingException();
            }

        }


        // MARK: Container stuff

        private List<ButtonElementWithLocation> _LocatedButtons;

        /// <summary>
        /// The setter assigns first and then gives each button this keyboard as its parent, so a
        /// null list is stored and then throws in the loop.
        /// </summary>
        public List<ButtonElementWithLocation> LocatedButtons
        {
            get
            {
                return _LocatedButtons;
            }
            set
            {
                _LocatedButtons = value;
                foreach (var b in value)
                {
                    b.ButtonElement.SetParentReference(this);
                }
            }
        }

        #region Button Callbacks

        // MARK: ButtonCallbacks

        public KeyboardElement GetKeyboardElement()
        {
            return this;
        }

        #endregion Button Callbacks

        private Zenmerio.Calculator.Core.Keyboard.KeyboardGeometry _CacheGeometry;

        public int GetFirstColumnWidth()
        {
            // This is null when no geometry has been built yet or it has no column intervals, and
            // the width then stays 0.
            var firstInterval = _CacheGeometry?.ColumnXIntervals?.FirstOrDefault();
            int width = 0;
            if (CommonDebug.ReturningNullCheck(firstInterval))
            {
                width = firstInterval.Width;
            }
            return width;
        }

        /// <summary>
        /// Buttons are yielded before overlays, so overlays always follow every button in child
        /// order.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            foreach (var buttonElement in Buttons)
            {
                IElement e = buttonElement;
                yield return e;
            }

            foreach (var overlay in _Overlays)
            {
                yield return overlay;
            }
        }

        /// <summary>
        /// Besides returning the geometry, this replaces the cached one that GetFirstColumnWidth
        /// reads. ToSize truncates each dimension, so 320.7 by 215.9 becomes 320 by 215.
        /// </summary>
        public Zenmerio.Calculator.Core.Keyboard.KeyboardGeometry GeometryWithSize(SizeF sizeF)
        {
            Size size = sizeF.ToSize();
            Zenmerio.Calculator.Core.Keyboard.KeyboardGeometryConfig config = GeometryConfig;
            var rows = NRows;
            var cols = NColumns;
            return _CacheGeometry = new Zenmerio.Calculator.Core.Keyboard.KeyboardGeometry(config, size, rows, cols);
        }


        #region Button Layout stuff

        /// <summary>
        /// A new list is built on every access, so adding to or removing from it leaves
        /// LocatedButtons unchanged.
        /// </summary>
        public List<ButtonElement> Buttons => LocatedButtons.Select(bwl => bwl.ButtonElement).ToList();

        public Rectangle FrameForLocatedButton(ButtonElementWithLocation button, Size keyboardSize)
        {

            return default;
        }

        #region Measurement

        /// <summary>
        /// Each button's LocationRowsColumns is a rectangle in grid units, which the geometry for
        /// this size turns into a pixel frame.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var buttons = LocatedButtons;
            var config = GeometryConfig;
            Size size = internalSize.ToSize();
            Zenmerio.Calculator.Core.Keyboard.KeyboardGeometry geometry = GeometryWithSize(size);

            foreach (var button in buttons)
            {
                Rectangle locationRowsColumns = button.LocationRowsColumns;
                // Because GeometryWithSize is called just above, this layout pass also refreshes
                // the cached geometry.
                Rectangle r = geometry.FrameForLocation(locationRowsColumns);
                button.ButtonElement.Layout(r);
            }
        }

        #endregion Measurement

        #endregion Button Layout stuff

        #region Overlays

        private readonly List<IElement> _Overlays = new List<IElement>();

        /// <summary>
        /// The parent is set before the overlay is tracked and given its native frame.
        /// </summary>
        public void AddOverlay(IElement overlay, RectangleF overlayFrame)
        {
            overlay.SetParent(this);

            _Overlays.Add(overlay);

            this.AddNativeChild(overlay, overlayFrame);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing if the overlay is
        /// absent. The native child is still removed either way.
        /// </summary>
        public void RemoveOverlay(IElement overlay)
        {
            _Overlays.Remove(overlay);

            this.RemoveNativeChild(overlay);
        }

        #endregion Overlays

        #region Constructors

        /// <summary>
        /// The keyboard layout is looked up from the group, the display mode and the portrait
        /// keyboard type that the context reports.
        /// </summary>
        public KeyboardElement(IElement parent, KeyboardGroup whichKeyboard, DeviceDisplayMode mode, IWindowActionScreenContext context) :
        this(parent, KeyboardLayoutEngine.GetKeyboard(whichKeyboard, mode, context.GetPortraitKeyboardTypeViaWM()), (IActionContext)context)
        {
        }

        #endregion Constructors

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            SizeF suggested = base.DoUnadjustedMeasureSelfAfterMeasuringChildren(available);

            float width = suggested.Width;
            float height = suggested.Height;

            float keyboardSuggestedHeight = this.MaxKeyboardHeightForWidth(width);
            // For example, a suggested height of 400 with a maximum of 312.8 becomes 312. A height
            // at or below the maximum is left as it is, fraction included.
            if (height > keyboardSuggestedHeight)
            {
                suggested.Height = (float)(int)keyboardSuggestedHeight;
            }

            return suggested;
        }

        #region Debugging

        public void SetupDebugNotifications()
        {
        }

        #endregion

        #region Measuring - Font Size

        /// <summary>
        /// The longest key label of the layout: the key font is sized so that it fits a key.
        /// </summary>
        public string SizingText => KeyboardLayout?.Keys?.Select(k => k.Text ?? "").OrderByDescending(t => t.Length).FirstOrDefault() ?? "0";

        /// <summary>
        /// Built once on first access and never cleared here, so it keeps the sizing text of that
        /// first access.
        /// </summary>
        private AttributedString _SizingAttributedText;

        public AttributedString SizingAttributedText
        {
            get
            {
                if (_SizingAttributedText == null)
                {
                    _SizingAttributedText = new AttributedString(SizingText, CommonFonts.ProportionalFont(2), Color.Black);
                }
                return _SizingAttributedText;
            }
        }

        #endregion Measuring - Font Size

        public override void ClearLayout(bool includingWidthAndHeightProperties = true)
        {
            base.ClearLayout(includingWidthAndHeightProperties);

            // NaN marks the font size as not yet computed.
            _CacheMinimumSuggestedFontSize = float.NaN;
        }

        private float _CacheMinimumSuggestedFontSize = float.NaN;

        public float GetMinimumSuggestedFontSize()
        {
            // This is the first button if there is one. Its arranged width sets the box that the
            // label must fit.
            var button = Buttons.SafeFirstOrDefault();

            var result = _CacheMinimumSuggestedFontSize;
            if (float.IsNaN(result))
            {
                // Any exception in this block is swallowed and the result stays NaN.
                try
                {
                    var sizingText = SizingAttributedText;
                    if (button != null && button.HasArrange)
                    {
                        // The box is square, the arranged width less the horizontal text padding.
                        // An arranged width of 80 with 12 of padding gives 68 by 68.
                        float width = button.Arranged.Width - button.GetTextPadding().LinearWidth();
                        SizeF sizeF = new SizeF(width, width);
                        // Off the main thread, no fitting is done and the font size already held
                        // by the attributed string is read.
                        if (CalculatorThreadInfo.IsMainThread()) sizingText.ComputeSingleLineDrawingFontSize(sizeF, null);
                    }
                    result = sizingText.GetDrawingFontSize();
                }
                catch
                {
                }
            }

            return result;
        }

    }

}
