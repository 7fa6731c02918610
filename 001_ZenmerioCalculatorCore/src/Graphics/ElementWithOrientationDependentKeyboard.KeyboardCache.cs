/*
 * Keyboard-related part of an element: it keeps the action context it was built with and sets its
 * display mode from the layout rectangle's shape. It also holds a keyboard cache slot that
 * ClearAllCaches empties, and creates keyboard elements bound to itself.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  public abstract partial class ElementWithOrientationDependentKeyboard
  {
    public abstract KeyboardGroup WhichKeyboard { get; }

    /// <summary>
    /// The context is also passed through an "as" cast to IWindowActionScreenContext, which yields
    /// null when it is not that type. The mode stays NoMode until PrepareToLayout runs.
    /// </summary>
    public ElementWithOrientationDependentKeyboard(IActionContext context) : this(null, context as IWindowActionScreenContext)
    {
      _Context = context;
      DisplayMode = DeviceDisplayMode.NoMode;
    }

    protected IActionContext _Context { get; set; }

    public IActionContext Context {
      get { return _Context; }
    }

    public virtual void PrepareToLayout(RectangleF rect)
    {
      // Only a strictly wider rectangle counts as landscape, so a square one gives Portrait.
      var isLandscape = rect.Width > rect.Height;
      DisplayMode = isLandscape ? DeviceDisplayMode.Landscape : DeviceDisplayMode.Portrait;
    }

    public IGetKeyboardElement CacheKeyboard {
      get; set;
    }


    public KeyboardElement KeyboardElement
    {
      get
      {
        // The "as" cast gives null when Keyboard is not a KeyboardElement.
        return Keyboard as KeyboardElement;
      }
    }


    public virtual void ClearAllCaches()
    {
      CacheKeyboard = null;
    }


    public KeyboardElement CreateKeyboard(KeyboardLayout layout)
    {
      // The new keyboard is not stored in CacheKeyboard here.
      var tmp = new KeyboardElement(this, layout, Context);
      return tmp;
  }
  }
}
