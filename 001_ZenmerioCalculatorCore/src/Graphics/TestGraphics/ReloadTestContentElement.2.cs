using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// Base for reload tests: stacks the main text with the reload text below it, each at its
    /// measured size.
    /// </summary>
    public abstract class ReloadTestContentElement:Element
    {
        public ReloadTestContentElement(TextElement text, TextElement reload)
        {
            MyText = text;
            ReloadText = reload;
        }
        public TextElement MyText
        {
            get;
            set;
        }
        public TextElement ReloadText
        {
            get;
            set;
        }
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // The base arrange runs first; the explicit arranges below then set where both text
            // children end up.
            base.UnadjustedArrangeChildren(internalSize);
            var myTextChild = MyText;
            SizeF measured = myTextChild.Measured;
            myTextChild.Arrange(measured);
            var reloadChild = ReloadText;
            SizeF reloadMeasured = reloadChild.Measured;
            // The reload text is placed at the arranged bottom of the first text, so the first
            // must be arranged first.
            float bottom = myTextChild.GetArranged().Bottom;
            reloadChild.Arrange(new RectangleF(0, bottom, reloadMeasured.Width, reloadMeasured.Height));
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            yield return MyText;
            yield return ReloadText;
        }
    }
}
