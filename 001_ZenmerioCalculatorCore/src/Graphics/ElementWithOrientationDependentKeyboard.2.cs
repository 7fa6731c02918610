using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  /// <summary>
  /// Builds its keyboard lazily from the current orientation. No keyboard exists until the first
  /// layout sets a mode.
  /// </summary>
  public abstract class ElementWithOrientationDependentKeyboard : BorderedElement
  {
    public abstract KeyboardGroup WhichKeyboard { get; }

    public ElementWithOrientationDependentKeyboard(IActionContext context)
    {
      _Context = context;
      DisplayMode = DeviceDisplayMode.NoMode;
    }

    protected IActionContext _Context { get; set; }

    public IActionContext Context {
      get { return _Context; }
    }

    public DeviceDisplayMode DisplayMode {
      get; set;
    }

    public override void PrepareToLayout(RectangleF rect)
    {
      base.PrepareToLayout(rect);
      // A square rectangle counts as portrait.
      var isLandscape = rect.Width > rect.Height;
      DisplayMode = isLandscape ? DeviceDisplayMode.Landscape : DeviceDisplayMode.Portrait;
    }

    public IElement CacheKeyboard {
      get; set;
    }

    /// <summary>
    /// The first time a keyboard is created, the action context is told to update. A null result is
    /// not cached, so each later get tries again.
    /// </summary>
    public IElement Keyboard
    {
      get
      {
        var tmp = CacheKeyboard;
        if (tmp != null) {
          return tmp;
        }
        tmp = CreateKeyboard();
        var context = Context;
        CacheKeyboard = tmp;
        if (tmp != null) {
          context.UpdateKeyboard();
        }
        return tmp;
      }
    }


    public KeyboardElement KeyboardElement
    {
      get
      {
        return Keyboard as KeyboardElement;
      }
    }


    /// <summary>
    /// Dropping the cache makes the next Keyboard get rebuild for the current orientation.
    /// </summary>
    public override void ClearAllCaches()
    {
      base.ClearAllCaches();
      CacheKeyboard = null;
    }


    public KeyboardElement CreateKeyboard(KeyboardLayout layout)
    {
      var tmp = new KeyboardElement(layout, Context);
      return tmp;
  }

    public KeyboardElement CreateKeyboard()
    {
      var source = WhichKeyboard;
      var displayMode = DisplayMode;
      switch (displayMode)
      {
        // Before any layout there is no orientation, so no keyboard is built.
        case DeviceDisplayMode.NoMode:
         return null;
        default:
          var layout = KeyboardLayoutEngine.GetKeyboard(source, displayMode);
          var tmp = CreateKeyboard(layout);
          return tmp;
      }
    }





    /// <summary>
    /// Reading Keyboard here makes the keyboard exist before the base measure runs.
    /// </summary>
    public override void Measure(SizeF available)
    {
      var b = Keyboard;
      base.Measure(available);
    }
  }
}
