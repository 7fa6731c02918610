/*
 * A container for one TestTapGestureContentElement, created in the constructor and reported as its
 * only default child. It arranges that child in a fixed 320x80 rectangle at its origin, whatever
 * size it is given.
 */
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using static Zenmerio.Common.Graphics.GraphicsContextAdditions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public partial class TestTapGestureContainerElement : Element
	{
		public void CreateContent()
		{
			// Each call replaces ContentElement with a new element that has this container as its
			// parent.
			var newContentElement = new TestTapGestureContentElement(this);
			ContentElement = newContentElement;
		}

		public TestTapGestureContainerElement(IElement parent) : base(parent)
		{
			CreateContent();
		}



		public RectangleF ContentFrame()
		{
			return new RectangleF(0, 0, 320, 80);
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var childRect = ContentFrame();
			// internalSize is not used, so the content keeps its 320x80 frame even when the
			// container is smaller.
			ContentElement.Arrange(childRect);
		}

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
			yield return ContentElement;
        }
    }
}
