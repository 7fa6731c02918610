/*
 * Root wrapper around one content element, plus at most one modal overlay held in the native
 * container. Setting Content adopts its background colour and makes this window its parent. Layout
 * preparation goes straight to the content. ShowModal and RemoveModal add and remove the overlay
 * through the native element.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
  public class WindowElement: WrapperElement<IElement>
  {
    public WindowElement () : base(null, null)
    {
    }

    public override IElement Content {
      get {
        return base.Content;
      }
      set {
        // Assigning the same content again does nothing.
        if (base.Content != value) {
          base.Content = value;
          BackgroundColor = value.BackgroundColor;
          Content.SetParent(this);
        }
      }
    }

    public override void PrepareToLayout(RectangleF rect)
    {
      Content.PrepareToLayout(rect);
    }

    public void ShowModal(IElement coreModal)
    {
      // While an overlay is shown, further calls are ignored. If the native element is not a
      // container, Overlay stays null.
      if (Overlay == null)
      {
        var native = GetNativeElement();
        if (native is INativeContainerElement elem)
        {
          elem.AddNativeChild(coreModal);
          Overlay = coreModal;
        }
      }
    }

    public void RemoveModal()
    {
      var modal = Overlay;
      var native = GetNativeElement();
      // Overlay is cleared only when the native element is a container.
      if (native is INativeContainerElement elem)
      {
        elem.RemoveNativeChild(modal);
        Overlay = null;
      }
    }
  }
}
