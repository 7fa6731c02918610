using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Unit-converter screen body: the display at the top at its measured size, and the keypad
    /// filling the rest of the height.
    /// </summary>
    internal partial class UnitConverterKeyboardAndDisplayElement
    {
        /// <summary>
        /// Set in CreateChildren before CreateKeyboard, which reads it to build the keypad.
        /// </summary>
        private UnitConverterContext _Context;
        public UnitConverterKeyboardAndDisplayElement(UnitConverterContext context)
        {
            CreateChildren(context);
        }

        #region public UnitConverterDisplayElement Display
        public UnitConverterDisplayElement Display { get; set; }
        #endregion public UnitConverterDisplayElement Display

        #region public KeyboardElement Keyboard
        public KeyboardElement Keyboard { get; set; }

        #endregion public KeyboardElement Keyboard

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var answer = new List<IElement>()
            {
                Display,
                Keyboard,
            };
            return answer;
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
