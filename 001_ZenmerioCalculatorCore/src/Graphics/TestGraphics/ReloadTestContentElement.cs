/*
 * Holds two text elements and stacks the second directly under the first. The constructor stores
 * both and sets this element as their parent reference. Layout arranges the first text at its
 * measured size. It then arranges the second at its own measured size, at x = 0 and starting at
 * the first text's arranged bottom. Both are yielded as default children in that order.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{

  public abstract partial class ReloadTestContentElement : Element
  {
    public ReloadTestContentElement(IElement parent, TextElement text, TextElement reload)
      : base(parent)
    {
      this.MyText = text;
      this.ReloadText = reload;
      text.SetParentReference(this);
      reload.SetParentReference(this);
    }

    public override void UnadjustedArrangeChildren(System.Drawing.SizeF internalSize)
    {
      base.UnadjustedArrangeChildren(internalSize);
      var textElement = MyText;
      var textSize = textElement.Measured;
      textElement.Arrange(textSize);
      var reloadElement = ReloadText;
      var reloadSize = reloadElement.Measured;
      // The second text's top comes from the first text's arranged rectangle, so the first must be
      // arranged before this read.
      var textBottom = textElement.GetArranged().Bottom;
      reloadElement.Arrange(new System.Drawing.RectangleF(
          0, textBottom, reloadSize.Width, reloadSize.Height));
    }

    protected override IEnumerable<IElement> DoGetDefaultChildren()
    {
      yield return MyText;
      yield return ReloadText;
    }
  }

}
