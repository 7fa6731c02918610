/*
 * Pairs a keyboard button element with a rectangle stored as its row-and-column location. The
 * key-based constructor builds the button from the layout key, with no parent element, and takes
 * the key's KeyFrame as that rectangle.
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    public partial class ButtonElementWithLocation
    {
        public System.Drawing.Rectangle LocationRowsColumns { get; set; }

        public ButtonElement ButtonElement { get; set; }

        public ButtonElementWithLocation(ButtonElement button, Rectangle rowColumnRect)
        {
            this.ButtonElement = button;
            this.LocationRowsColumns = rowColumnRect;
        }

        public ButtonElementWithLocation(KeyboardLayoutKey key, IActionContext context)
        {
            ButtonElement = KeyboardButtonElements.FromKey(null, key, context);
            LocationRowsColumns = key.KeyFrame;
        }
    }
}
