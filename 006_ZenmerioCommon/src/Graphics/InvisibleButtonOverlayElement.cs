/*
 * Wraps content made by a factory with an invisible button as the overlay, and Button reads and
 * writes that overlay. The button gets the shared invisible text, no bitmap and the given press
 * action. That action may be null and set later, as ButtonElements.Wrapper does.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics
{
	public class InvisibleButtonOverlayElement : WrapperElement<ButtonElement>
	{
		new public ButtonElement Button {
			get {
				return Overlay;
			}
			set {
				Overlay = value;
			}
		}

        public InvisibleButtonOverlayElement(IElement parent, Func<InvisibleButtonOverlayElement, IElement> createContent, Action pressAction) :
         base(parent, e => ButtonElements.Create(e, AttributedString.SharedInvisibleAttributedString, null, pressAction),
             FuncAdditions.CastDomain<InvisibleButtonOverlayElement, IElement, IElement>(createContent, ErrorHandling.Exception))
		{
		}

        public void SetParent(IElement parent)
        {
            CommonDebug.LogTagged("InvisibleButtonOverlay", this, parent);
        }
	}

}
