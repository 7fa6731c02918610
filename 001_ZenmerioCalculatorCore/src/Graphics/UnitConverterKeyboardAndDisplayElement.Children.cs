/*
 * Part of the unit converter element that combines a display with a keyboard. The constructor
 * passes null to the base and hands the context to CreateChildren. The Display and Keyboard
 * properties hold the two child elements.
 */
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
    internal partial class UnitConverterKeyboardAndDisplayElement
    {
        private UnitConverterContext _Context;
        public UnitConverterKeyboardAndDisplayElement(UnitConverterContext context) : base(null)
        {
            // The context goes straight to CreateChildren rather than being stored by this
            // constructor.
            CreateChildren(context);
        }

        #region public UnitConverterDisplayElement Display
        public UnitConverterDisplayElement Display { get; set; }
        #endregion public UnitConverterDisplayElement Display

        #region public KeyboardElement Keyboard
        public KeyboardElement Keyboard { get; set; }

        #endregion public KeyboardElement Keyboard
    }
}
