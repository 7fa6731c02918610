/*
 * Shows an icon image, loaded through the calculator's resource provider, whose tint toggles
 * between a blue selected color and a grey unselected color. SetSelected updates the flag, the
 * tint and the drawing only when the value actually changes.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary> An image element specialized for use as an icon in a <see cref="BarButtonElement"/>. </summary>
    internal partial class BarButtonImageElement : ImageElement
    {
        static BarButtonImageElement()
        {
            SelectedColor = Color.Blue;
            UnselectedColor = Color.FromArgb(150, 150, 150);
        }

        public BarButtonImageElement(IElement parent, string path, 
            ThicknessF nonStretch = new ThicknessF()) :
            base(parent, new ImageLoadSource(path, AppType.Current.GetCalculatorResourceProvider()), nonStretch)
        {
            // Applies the tint for the starting Selected value so the icon is colored before its
            // first draw.
            UpdateColor();
        }

        public void UpdateColor()
        {
            bool selected = Selected;
            ColorForAlphaImages = selected ? SelectedColor : UnselectedColor;
        }

        public void SetSelected(bool selected)
        {
            if (Selected != selected)
            {
                Selected = selected;
                UpdateColor();
                Invalidate(Zenmerio.Common.Graphics.InvalidationType.Draw);
            }
        }
    }
}
