/*
 * Places a button with no visible text over a content element, so that the content's area acts as
 * a pressable control.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class InvisibleButtonOverlayElement : WrapperElement<ButtonElement>
    {
        public InvisibleButtonOverlayElement(IElement content)
            : base(new ButtonElement(AttributedString.SharedInvisibleAttributedString), content)
        {
        }

        public ButtonElement Button
        {
            get
            {
                return Overlay;
            }
            set
            {
                Overlay = value;
            }
        }

        public override void BindSelectItem(ISelectItem target, int index)
        {
            base.BindSelectItem(target, index);

            // Each bind replaces the press action, capturing this target and index so that a press
            // selects that row.
            Button.PressAction = () => target.SelectItem(index);
        }
    }
}
