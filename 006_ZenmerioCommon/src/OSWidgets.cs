/*
 * Supplies platform widget defaults that a platform can override by subclassing and assigning
 * Current. The defaults build core picker and toggle elements, size the window to the main
 * screen's pixel frame, and give fixed answers for button styling and the toolbar back bitmap
 * name.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Picker;
using Zenmerio.Common.GenericProperties;
using System;
namespace Zenmerio.Common
{
    /// <summary>
    /// Anything in here has to have a good default
    /// implementation that is hopefully not too error
    /// prone.
    /// </summary>
    public class OSWidgets
    {
        public virtual System.Drawing.Rectangle GetDefaultWindowFrame()
        {
            return Screen.MainScreen.PixelFrame;
        }


        /// <summary>
        /// Static and not set here, so it stays null until other code assigns an instance.
        /// </summary>
        public static OSWidgets Current { get; set; }

        public virtual IPickerElement CreatePicker(
            IElement parent,
            IPickerSelectionHandler selectionHandler,
            Func<int, float, float> columnWidthGetter,
            params IPickerColumnElement[] columns)
        {
            return new CorePickerElement(parent, selectionHandler, columnWidthGetter, columns);
        }

        public virtual IGenericPropertyToggleElement CreateToggle(
            IElement parent,
            ISettableNotifierProperty<bool> property)
        {
            return ToggleElements.Core(parent, property);
        }

        public virtual string ToolbarBackButtonBitmapName()
        {
            return null;
        }

        public virtual float DefaultButtonForegroundSizeProportion()
        {
            // Default fraction of 0.3 for a button's foreground size.
            return .3f;
        }

        public virtual bool CoreShouldAnimateButtons()
        {
            return true;
        }

        public virtual bool FrontEndCallsButtonPressed()
        {
            return true;
        }
    }
}
