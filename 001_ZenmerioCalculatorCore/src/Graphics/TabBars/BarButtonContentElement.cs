/*
 * Builds the visible face of one tab-bar button: an icon above one or more centered text lines, on
 * a background that switches between a selected and an unselected color. The constructor builds
 * the text, then the icon, sets padding and applies the starting background. Measuring sizes the
 * text first and gives the icon only the height left after the text and two icon margins.
 * Arranging then puts the icon at the top margin, centered across the width, and pins the text to
 * the bottom center. SetSelected recolors and requests a redraw only when the flag really changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary>
    /// This element is the contents, consisting of an icon and a bunch of text strings on top of
    /// each other, of a bar button (see <see cref="BarElement"/>). </summary>
    internal partial class BarButtonContentElement : BorderedElement
    {
        /// <summary>
        /// These colors are static and shared by every instance; the static constructor runs before
        /// any instance exists, so constructors and UpdateBackgroundColor can read them.
        /// </summary>
        static BarButtonContentElement()
        {
            ForegroundColor = Color.White;
            SelectedBackgroundColor = Color.FromArgb(0, 0x55, 0xa4);
            UnselectedBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// This is the icon in the top part of these elements. </summary>
        public void CreateIconElement(String iconPath)
        {
            ImageElement iconElement = ImageElements.
                FromPath(this, iconPath, new ThicknessF());
            iconElement.SizeMode = ImageElement.ImageSizeMode.Fit;
            // Alpha-only icons are tinted with the same foreground color as the name text.
            iconElement.ColorForAlphaImages = ForegroundColor;

            IconElement = iconElement;
        }

        public void CreateNameElement(List<string> names)
        {
            var nameFontGetter = CalculatorFonts.BarButtonContentFont();
            Color nameColor = ForegroundColor;
            List<AttributedString> nameStrings = new List<AttributedString>();
            // Each name becomes its own center-aligned attributed string, and the whole list goes
            // into one text element.
            foreach (var name in names)
            {
                var nameString = AttributedStrings.CreateOrUpdate(name, nameFontGetter, nameColor 
                    , null);
                nameString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;

                nameStrings.Add(nameString);
            }

            NameElement = TextElements.CreateOrUpdate(this, nameStrings, NameElement);


        }
        

        public void UpdateBackgroundColor()
        {
            Color newColor =
                Selected ? SelectedBackgroundColor : UnselectedBackgroundColor;
            this.SetBackgroundColor(newColor);
        }

        public void SetSelected(bool selected)
        {
            bool oldSelected = Selected;
            // Skipping unchanged values means the bar's repeated UpdateSelectionAppearance calls
            // cause no redraw for buttons whose state is the same.
            if (selected != oldSelected)
            {
                Selected = selected;
                UpdateBackgroundColor();
                // Only a draw invalidation is needed, because measuring and arranging never read
                // Selected.
                this.Invalidate(Zenmerio.Common.Graphics.InvalidationType.Draw);
            }
        }

        public BarButtonContentElement(IElement parent, String iconPath, List<string> names) : base(parent)
        {
            
            CreateNameElement(names);
            CreateIconElement(iconPath);
            Padding = ThicknessF.ProportionalThicknessCM(0.05f, 0, 0.05f, 0);
            // Applies the background for the current Selected value, so the button is colored
            // before its first draw.
            UpdateBackgroundColor();
        }

        public BarButtonContentElement(IElement parent, BarItem item) :
            this(parent, item.IconPath, item.Names)
        {
            
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var icon = IconElement;
            var name = NameElement;
            return new List<IElement>() { icon, name };
        }

        /// <summary>
        /// The margin is 0.1 cm in screen units. It is the gap above the icon, and twice it is held
        /// back from the icon's height while measuring.
        /// </summary>
        public static float GetIconVerticalMargin()
        {
            float margin = Screen.MainScreen.ScreenCM(0.1f);
            return margin;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {

            ImageElement icon = IconElement;
            float borderWidth = GetIconVerticalMargin();
            var iconMeasured = icon.Measured;
            float iconWidth = iconMeasured.Width;
            float iconHeight = iconMeasured.Height;
            // Centers the icon across the width; for example, an internal width of 100 and an icon
            // width of 40 give a left edge of 30.
            float iconLeft =
                ((internalSize.Width - iconWidth) / 2).RoundToFloat();
            float iconTop = borderWidth;
            RectangleF iconFrame = new RectangleF(iconLeft, iconTop, iconWidth,
                iconHeight);
            icon.Arrange(iconFrame);

            var nameElement = NameElement;
            // The text's bottom center is nailed to the bottom center of the content area, so it
            // sits below the icon.
            nameElement.ArrangeWithNail(internalSize,
                .5f, 1, .5f, 1);

        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            float borderWidth = GetIconVerticalMargin();
            var nameElement = NameElement;

            // The name is measured first so its height is known; with 60 high available, a name
            // height of 20 and a margin of 4, the icon gets 60 - 20 - 8 = 32.
            nameElement.Measure(internalAvailable);
            float nameHeight = nameElement.Measured.Height;
            float iconAvailHeight = internalAvailable.Height - nameHeight - 2 * borderWidth;
            SizeF iconAvailable = 
                new SizeF(internalAvailable.Width, iconAvailHeight);
            IconElement.Measure(iconAvailable);
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            // The width is fixed at 0.8 inch whatever width is offered, and the height takes all
            // that is offered; BarElement then fits these widths into the bar.
            float width = Screen.MainScreen.ScreenInches(0.8f);
            return new SizeF(width, internalAvailable.Height);
        }


    }
}
