using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Resources;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// Shows an alpha image at its internal size on grey, with a red image background, to test an
    /// image that does not stretch.
    /// </summary>
    public class TestNonstretchImageWrapperElement : Element
    {
        public TestNonstretchImageWrapperElement()
        {
            SetBackgroundColor(Color.FromArgb(255, 100, 100, 100));

            // Content must exist before layout, because GetDefaultChildren and arrange read it
            // without a null check.
            CreateChildren();
        }
        public IElement Content
        {
            get;
            set;
        }
        public void CreateChildren()
        {
            CreateContentImageElement();
        }
        public void CreateContentImageElement()
        {
            string path = TestResourcePaths.AlphaImage;
            ImageElement image = new ImageElement(path);
            image.SizeMode = ImageElement.ImageSizeMode.Internal;
            image.SetBackgroundColor(Color.Red);
            this.Content = image;
        }

        public override IEnumerable<IElement> GetDefaultChildren()
        {
            yield return Content;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // Inset by 50 on each side, so with inputs under 100 the content rect has zero or
            // negative size.
            RectangleF inset = internalSize.Inset(50);
            Content.Arrange(inset);
        }
    }
}
