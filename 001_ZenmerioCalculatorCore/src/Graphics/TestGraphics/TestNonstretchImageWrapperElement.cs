/*
 * Wraps a single image element that shows the alpha image in non-stretch size mode. The image has
 * a red background inside a dark grey wrapper. The image is arranged over the wrapper's internal
 * area inset by 50.
 */
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
  public partial class TestNonstretchImageWrapperElement : Element
  {
    public TestNonstretchImageWrapperElement(IElement parent) : base(parent)
    {
      SetBackgroundColor(Color.FromArgb(255, 100, 100, 100));
      CreateChildren();
    }

    public void CreateChildren()
    {
      CreateContentImageElement();
    }

    public void CreateContentImageElement()
    {
      var bitmapPath = TestResourcePaths.AlphaImage;

      var imageElement = ImageElements.FromPath(this, bitmapPath);
      imageElement.SizeMode = ImageElement.ImageSizeMode.NonstretchImage;
      imageElement.SetBackgroundColor(Color.Red);

      // The constructor creates this image, which Content then holds as the only default child
      // yielded for layout and enumeration.
      this.Content = imageElement;
    }

    protected override IEnumerable<IElement> DoGetDefaultChildren()
    {
      yield return this.Content;
    }

    public override void UnadjustedArrangeChildren(SizeF internalSize)
    {
      // For example, a 400x300 internal size gives a 300x200 rectangle offset by 50.
      var renderSize = internalSize.ToRectangleF().Inset(50);
      Content.Arrange(renderSize);
    }
  }

}
