using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Unit-converter screen body: the display at the top at its measured size, and the keypad
    /// filling the rest of the height.
    /// </summary>
    public class UnitConverterKeyboardAndDisplayElement : Element
    {
        /// <summary>
        /// Set in CreateChildren before CreateKeyboard, which reads it to build the keypad.
        /// </summary>
        private UnitConverterContext _Context;
        public UnitConverterKeyboardAndDisplayElement(UnitConverterContext context)
        {
            CreateChildren(context);
        }

        public RectangleF DisplayFrame(SizeF mySize)
        {
            var display = Display;
            var displaySize = display.Measured;
            // The display keeps its own measured width rather than being stretched to the
            // available width.
            var answer = new RectangleF(0, 0, displaySize.Width, displaySize.Height);
            return answer;
        }

        public UnitConverterContext GetContext()
        {
            return _Context;
        }

        /// <summary>
        /// The keypad takes whatever height the display leaves; e.g. 600 available and a 150
        /// display give a 450 keypad starting at y = 150.
        /// </summary>
        public RectangleF KeyboardFrame(SizeF myAvailable)
        {
            var height = myAvailable.Height;
            var displayFrame = DisplayFrame(myAvailable);
            var displayHeight = displayFrame.Height;
            var keyboardHeight = height - displayHeight;
            // Equals the display height, written as height minus keypad height.
            var keyboardY = height - keyboardHeight;
            var width = myAvailable.Width;
            var answer = new RectangleF(0, keyboardY, width, keyboardHeight);
            return answer;
        }

        #region public UnitConverterDisplayElement Display
        public UnitConverterDisplayElement Display { get; set; }
        #endregion public UnitConverterDisplayElement Display

        #region public KeyboardElement Keyboard
        public KeyboardElement Keyboard { get; set; }
        #endregion public KeyboardElement Keyboard

        private void CreateDisplay(UnitConverterContext context)
        {
            var display = new UnitConverterDisplayElement(context);
            this.Display = display;
        }

        /// <summary>
        /// Copies both the input and output amount and unit name from the context into the display,
        /// then invalidates the display's whole subtree so the new text is measured again.
        /// </summary>
        public void UpdateDisplay(UnitConverterContext context)
        {
            var display = this.Display;
            var leftInput = context.InputAmountDisplayString;
            var leftSide = display.LeftSide;
            leftSide.Amount = leftInput;
            var leftName = context.InputUnitName;
            leftSide.Name = leftName;
            var rightSide = display.RightSide;
            var rightInput = context.OutputAmountString;
            rightSide.Amount = rightInput;
            var rightName = context.OutputUnitName;
            rightSide.Name = rightName;
            this.Display.InvalidateDescendants(ElementChildTypes.All);
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var answer = new List<IElement>()
            {
                Display,
                Keyboard,
            };
            return answer;
        }

        private void CreateKeyboard()
        {
            var keyboardGroup = KeyboardGroup.Converter;
            var displayMode = DeviceDisplayMode.Portrait;
            var context = _Context;
            var keyboard = new KeyboardElement(keyboardGroup, displayMode, context);
            this.Keyboard = keyboard;
        }

        /// <summary>
        /// The context must be stored before the keypad is created, because CreateKeyboard reads it
        /// from the field.
        /// </summary>
        public void CreateChildren(UnitConverterContext context)
        {
            _Context = context;
            CreateDisplay(context);
            CreateKeyboard();
        }

        public override void MeasureChildren(SizeF available)
        {
            // The display has to be measured first, since KeyboardFrame uses its measured height.
            this.Display.Measure(available);
            var keyboardFrame = KeyboardFrame(available);
            this.Keyboard.Measure(keyboardFrame.Size);
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            this.Display.Arrange(DisplayFrame(assigned));
            this.Keyboard.Arrange(KeyboardFrame(assigned));
        }

        /// <summary>
        /// Paints a vertical gradient behind the keypad area only, after the base drawing.
        /// </summary>
        public override void Draw(GraphicsContext g)
        {
            base.Draw(g);
            var bounds = this.Bounds();

            var width = bounds.Width;
            var height = bounds.Height;
            var mySize = new SizeF(width, height);
            var rect = KeyboardFrame(mySize);

            // Starting one unit above the top.
            var startPoint = new PointF(0, -1);
            var color1 = Color.FromArgb(255, 46, 47, 57);
            var color2 = Color.FromArgb(255, 113, 114, 122);
            g.DrawLinearGradient(color1, color2, startPoint, rect);
        }
    }
}
