/*
 * A bordered tile for one measurement quantity, showing the quantity's icon and its name in
 * centred black text. Measuring and arranging are both handed to the strategy held by the current
 * converter style, which is fetched again on every call. The style also styles the tile at the end
 * of construction. When selected, the tile reports the converter's shared selected background
 * colour.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public partial class UnitConverterQuantityElement: BorderedElement
    {
        public IMeasureFamily2 GetMeasureArrangeStrategy()
        {
            // Read from CalculatorAppEnvironment on each call rather than cached, so measure and
            // arrange use whichever style is current at that moment.
            var currConverterStyle = CalculatorAppEnvironment.GetConverterStyleInfo();
            var mac = currConverterStyle.QuantityElementArrangeStrategy;
            return mac;
        }

        internal UnitConverterQuantityElement(IElement parent, Quantity quantity) : base(parent)
        {
            var quantityName = quantity.Name;
            var imagePath = UnitConverterStatics.IconPath(quantity);
            var imageElement = ImageElements.FromPath(this, imagePath);
            Icon = imageElement;
            var textElt = new TextElement(this, quantityName, CalculatorFonts.UnitConverterQuantityFont(), Color.Black);
            textElt.HorizontalAlignment = HorizontalAlignmentEnum.Center;
            TextElement = textElt;

            // Styling runs last, after the icon and text element are assigned, so both children
            // are available to the style.
            var style = CalculatorAppEnvironment.GetConverterStyleInfo();
            style.StyleQuantityElement(this);
        }

        public override void SetBackgroundColor(Color value)
        {
            base.SetBackgroundColor(value);
        }

        public override Color? GetSelectedBackgroundColor()
        {
            return UnitConverterStatics.SelectedBackgroundColor;
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var text = TextElement;
            var icon = Icon;
            return new List<IElement> {text, icon};
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var mac = GetMeasureArrangeStrategy();
            mac.UnadjustedArrangeChildren(assigned, this, TextElement, Icon);
        }

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var mac = GetMeasureArrangeStrategy();
            var result = mac.MeasureTree(internalAvailable, TextElement, Icon);
            return result;
        }
    }
}
