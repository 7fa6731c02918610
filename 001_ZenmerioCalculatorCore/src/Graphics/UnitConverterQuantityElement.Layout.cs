/*
 * Lays out one unit converter quantity as its name centred at the top with its icon centred
 * directly beneath. The constructor builds both children and caps the icon's image choice at 0.4
 * inch of main-screen height. TextFrame and IconFrame compute child rectangles from an assigned
 * size. Measuring sets the height to the text height plus the icon height.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics
{
    public partial class UnitConverterQuantityElement
    {
        public UnitConverterQuantityElement(Quantity quantity) : base(null)
        {
            var quantityName = quantity.Name;
            var iconPath = UnitConverterStatics.IconPath(quantity);
            var icon = new ImageElement(iconPath, new ThicknessF());
            icon.SizeMode = ImageElement.ImageSizeMode.ErrorFinder;
            var height = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.4f);
            // The 0.4 inch limit is the same height used for Submenu accessories.
            IImageVersionErrorFinder errorFinder = new ImageVersionMaxHeightErrorFinder(height);
            icon.SetCustomErrorFunction(errorFinder);
            Icon = icon;
            var textElement = new TextElement(this, quantityName, CalculatorFonts.UnitConverterQuantityFont(), Color.Black);
            textElement.HorizontalAlignment = HorizontalAlignmentEnum.Center;
            TextElement = textElement;
        }

        public TextElement TextElement { get; set; }
        public ImageElement Icon { get; set; }

        public RectangleF TextFrame(SizeF assigned)
        {
            var totalWidth = assigned.Width;
            var textElement = TextElement;
            var textSize = textElement.Measured;
            // The centred offset is passed through RoundToFloat; for a width of 100 and a text
            // width of 40 it is 30.
            var textX = ((totalWidth - textSize.Width) / 2).RoundToFloat();
            var rect = new RectangleF(textX, 0, textSize.Width, textSize.Height);
            return rect;
        }

        public RectangleF IconFrame(SizeF assigned)
        {
            // The icon starts at the text frame's bottom, so the text must be measured first; with
            // text 20 high the icon's top is at y 20.
            var tf = TextFrame(assigned);
            var iconY = tf.Bottom;
            var icon = Icon;
            var iconSize = icon.Measured;
            var totalWidth = assigned.Width;
            var iconWidth = iconSize.Width;
            var iconHeight = iconSize.Height;
            var iconX = ((totalWidth - iconWidth) / 2).RoundToFloat();
            RectangleF rect = new RectangleF(iconX, iconY, iconWidth, iconHeight);
            return rect;
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var requestedSize = base.DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable);
            var iconHeight = this.Icon.Measured.Height;
            var textHeight = this.TextElement.Measured.Height;
            // Height is the sum of the two children's measured heights, matching the stacked
            // frames, while the width from the base measure is kept; both children must already be
            // measured.
            LinearMeasure neededHeight = (iconHeight + textHeight);
            requestedSize.Height = neededHeight;
            return requestedSize;
        }
    }
}
