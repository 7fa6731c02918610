/*
 * Stacks the converter display above its keyboard: the display is placed at the top left at its
 * own measured size, and the keyboard fills the remaining height at full width. The context passed
 * to the constructor is stored before any child is created, and GetContext returns it.
 * UpdateDisplay copies the input and output amounts and unit names from that context into the
 * display's two sides and invalidates the display. LocalDraw paints a vertical gradient over the
 * keyboard frame after the base drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    internal partial class UnitConverterKeyboardAndDisplayElement : Element
    {
        /// <summary>
        /// Ignores mySize and uses the display's last measured size, so the display must be
        /// measured before this method or KeyboardFrame is used.
        /// </summary>
        public RectangleF DisplayFrame(SizeF mySize)
        {
            var display = Display;
            var did = display.Measured;
            var didWidth = did.Width;
            var didHeight = did.Height;

            var result = new RectangleF(0, 0, didWidth, didHeight);
            return result;
        }

        public UnitConverterContext GetContext() => _Context;

        public RectangleF KeyboardFrame(SizeF myAvailable)
        {
            var myAvailableHeight = myAvailable.Height;
            var displayFrame = DisplayFrame(myAvailable);
            var displayHeight = displayFrame.Height;
            var keyboardHeight = myAvailableHeight - displayHeight;
            // keyboardY works out to the display height. Example: an available height of 480 with
            // a 120 high display gives a keyboard frame at y 120, 360 high, at full width.
            var keyboardY = myAvailableHeight - keyboardHeight;

            var availableWidth = myAvailable.Width;

            var frame = new RectangleF(0, keyboardY, availableWidth, keyboardHeight);
            return frame;
        }

        void CreateDisplay(UnitConverterContext context)
        {
            var display = new UnitConverterDisplayElement(this, context);
            Display = display;
        }

        public void UpdateDisplay(UnitConverterContext context)
        {
            var display = Display;

            var leftSideAmount = context.InputAmountDisplayString;
            display.LeftSide.Amount = leftSideAmount;

            var leftSideName = context.InputUnitName;
            display.LeftSide.Name = leftSideName;

            var rightSideAmount = context.OutputAmountString;
            display.RightSide.Amount = rightSideAmount;

            var rightSideName = context.OutputUnitName;
            display.RightSide.Name = rightSideName;

            // Invalidates the display together with all its descendants after the four strings are
            // replaced.
            display.InvalidateDescendants(ElementChildTypes.All, Zenmerio.Common.Graphics.InvalidationType.FrameBackgroundDraw);
        }

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var display = Display;
			var keyboard = Keyboard;

			return new List<IElement> {display, keyboard};
		}

		void CreateKeyboard()
        {
            var keyboardGroup = KeyboardGroups.Converter;
            // The display mode comes from the main screen's pixel size, not from this element's
            // size.
            var displayMode = DeviceDisplayModes.FromSize(Screen.MainScreen.PixelSize);
            var context = _Context;
            var keyboard = new KeyboardElement(this, keyboardGroup, displayMode, context);
            Keyboard = keyboard;
        }

        // This element, and ALL of its children, will be created with this one function.
        public void CreateChildren(UnitConverterContext context)
        {
            // _Context must be set before CreateKeyboard, which reads the field instead of taking
            // a parameter.
            _Context = context;
            CreateDisplay(context);
            CreateKeyboard();
        }

        public override void MeasureChildren(SizeF available)
        {
            var display = Display;
            // The display is measured first because KeyboardFrame derives the keyboard height from
            // the display's measured height.
            display.Measure(available);

            var frame = KeyboardFrame(available);
            var kbdSize = frame.Size;
            Keyboard.Measure(kbdSize);
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var display = Display;
            var displayFrame = DisplayFrame(assigned);
            display.Arrange(displayFrame);

            var keyboard = Keyboard;
            var keyboardFrame = KeyboardFrame(assigned);
            keyboard.Arrange(keyboardFrame);
        }

        public UnitConverterKeyboardAndDisplayElement(IElement parent, UnitConverterContext context) : base(parent)
        {
            CreateChildren(context);
        }

        public override void LocalDraw(GraphicsContext g)
        {
            base.LocalDraw(g);

            // The keyboard frame is recomputed from the current bounds, and the gradient runs from
            // the top colour down to the bottom colour within it.
            var bounds = this.Bounds();
            var boundsSize = new SizeF(bounds.Width, bounds.Height);
            var kboardFrame = KeyboardFrame(boundsSize);
            var topColor = Color.FromArgb(255, 46, 47, 57);
            var bottomColor = Color.FromArgb(255, 113, 114, 122);
            g.DrawVerticalGradient(topColor, bottomColor, kboardFrame);
        }
    }
}
