/*
 * Shows a banner row: an info element on the left and, when the mode has one, an "Upgrade" button
 * on the right, centred vertically. Pressing the button sends it to an action supplied by the
 * caller. The info element is given the width to the left of the button, less padding. The
 * banner's height is the info element's measured height. UpdateModel replaces the mode and passes
 * it on to the info element, which also decides whether the button is shown.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics.Purchase
{

    public partial class ProUpgradeBannerElement :
        Element,
        IScrollerVisibilityChanged,
        IBarElement
    {
        #region "Button"

        public ProUpgradeInfoMode Mode { get; set; }

        public ButtonElement UpgradeButton { get; set; }

        public ProUpgradeInfoElement UpgradeInfoElement { get; set; }

        /// <summary>
        /// Run with the button when it is pressed.
        /// </summary>
        public Action<ButtonElement> UpgradeButtonPressAction { get; set; }

        /// <summary>
        /// Reads UpgradeButtonPressAction only at press time, so replacing the action later takes
        /// effect without rebuilding the button.
        /// </summary>
        public void UpgradeButtonPressed()
        {
            UpgradeButtonPressAction.SafeInvoke(UpgradeButton);
        }

        #endregion

        #region "Info Element"

        /// <summary>
        /// Builds the info element from the current Mode, so Mode must be set first.
        /// </summary>
        public ProUpgradeInfoElement CreateInfoElement()
        {
            ProUpgradeInfoMode mode = Mode;
            var element = new ProUpgradeInfoElement(this, mode);
            return element;
        }

        #endregion

        #region "Initialization"

        public ProUpgradeBannerElement(IElement parent, ProUpgradeInfoMode mode, Action<ButtonElement> buttonPressAction) : base(parent)
        {
            // Mode has to be assigned before CreateInfoElement runs below, because that method
            // reads it.
            Mode = mode;


            // Dynamic

            // Button
            var title = new AttributedString("Upgrade", CommonFonts.ProportionalFont(1.2f, float.NaN, true, false, false), Color.White, null);
            // The lambda goes through UpgradeButtonPressed rather than the action itself. That is
            // why the action can be assigned at the end of the constructor.
            ButtonModel model = ButtonModels.Create(title, "TitleBar.TitleBarButton", () => UpgradeButtonPressed());
            ButtonElement button = ButtonElements.Measuring(this, model);
            button.SetTextPadding(ThicknessF.ProportionalThicknessCM(0.2f, 0.15f));
            UpgradeButton = button;

            // Info Element
            ProUpgradeInfoElement infoElement = CreateInfoElement();
            UpgradeInfoElement = infoElement;

            // Static
            UpgradeButtonPressAction = buttonPressAction;
        }

        #endregion

        #region "Layout"

        /// <summary>
        /// 0.3 cm, converted by the main screen. It pads the button from the right edge and
        /// separates the info element from the button.
        /// </summary>
        private float UpgradeButtonPaddingX()
        {
            var singleMargin = Screen.MainScreen.ScreenCM(0.3f);
            return singleMargin;
        }

        public float UpgradeButtonMaxX(SizeF internalSize)
        {
            var value = internalSize.Width - UpgradeButtonPaddingX();
            return value;
        }

        /// <summary>
        /// Follows the current Mode, so UpdateModel can add or remove the button.
        /// </summary>
        public bool HasUpgradeButton => Mode.HasUpgradeButton;

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            if ( HasUpgradeButton )
            {
                yield return UpgradeButton;
            }
            yield return UpgradeInfoElement;
        }


        #region "Upgrade Button"

        /// <summary>
        /// Right-aligns the button against the padded edge and centres it vertically. Example: an
        /// internal size of 400x60, padding of 12 and a 100x40 button give x = 400 - 12 - 100 = 288
        /// and y = (60 - 40) x 0.5 = 10. A measured size that fails IsSane is replaced by a zero
        /// size.
        /// </summary>
        public RectangleF UpgradeButtonFrame(SizeF internalSize)
        {
            SizeF actualSize = UpgradeButton.Measured;
            if ( !actualSize.IsSane() )
            {
                actualSize = new SizeF();
            }
            float x;
            float y;
            {
                x = UpgradeButtonMaxX(internalSize) - actualSize.Width;
                y = (internalSize.Height - actualSize.Height).MultiplyAndRound(0.5f);
            }
            var frame = new RectangleF(x, y, actualSize.Width, actualSize.Height);
            return frame;
        }

        #endregion

        #region "Model"

        internal void UpdateModel(ProUpgradeInfoMode model)
        {
            Mode = model;
            this.UpgradeInfoElement.UpdateModel(model);
        }

        #endregion

        #region "Info Element"

        #region "Layout"

        /// <summary>
        /// With a button, the width ends one padding before the button's left edge. In the example
        /// above that is 288 - 12 = 276. Without a button, the info element gets the full width.
        /// </summary>
        public float InfoWidth(SizeF internalSize)
        {
            float width;
            if ( HasUpgradeButton )
            {
                RectangleF upgradeButtonFrame = UpgradeButtonFrame(internalSize);
                width = upgradeButtonFrame.X - UpgradeButtonPaddingX();
            }
            else
            {
                width = internalSize.Width;
            }
            return width;
        }

        #endregion

        #endregion

        /// <summary>
        /// The button is measured first, because InfoWidth reads the button's measured size through
        /// UpgradeButtonFrame.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            if ( UpgradeButton.IsNonNull() )
            {
                UpgradeButton.Measure(internalAvailable);
            }
            if ( UpgradeInfoElement.IsNonNull() )
            {
                float width = InfoWidth(internalAvailable);
                var available = new SizeF(width, internalAvailable.Height);
                UpgradeInfoElement.Measure(available);
            }
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            UpgradeButton.Arrange(UpgradeButtonFrame(internalSize));
            float width = InfoWidth(internalSize);
            UpgradeInfoElement.Arrange(width, internalSize.Height);
        }

        /// <summary>
        /// Takes the full available width but only the info element's height. The button's height
        /// does not count toward the banner height.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            SizeF infoElementSize = UpgradeInfoElement.SafeMeasured();
            float height = infoElementSize.Height;
            var value = new SizeF(available.Width, height);
            return value;
        }

        #endregion

    }

}
