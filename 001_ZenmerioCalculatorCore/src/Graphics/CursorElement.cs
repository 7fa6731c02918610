/*
 * Draws a blinking text cursor by painting only its background: OnBackgroundColor while its state
 * is on, and transparent otherwise. Blinking cursors join a static watcher list. Each cursor that
 * starts its timer owns a 500 ms timer, and every tick calls TimerFired, which advances the state
 * of every watcher through TimerCallback. Setting State, registering or unregistering the native
 * element, pausing and resuming all rerun UpdateTimer, StopTimer or StartTimer, so a cursor is
 * kept in the list while it blinks and is connected.
 */
using System;
using System.Linq;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Timers;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Graphics
{
  partial class CursorElement : Element
  {
    /// <summary>
    /// The cursors the shared blink timer toggles.
    /// </summary>
    static List<CursorElement> TimerWatchers { get; set; }

    static CursorElement()
    {
      TimerWatchers = new List<CursorElement>();
    }

    public static void TimerFired(object a)
    {
      // Iterates over a copy because a callback can remove its own cursor from the list (through
      // the State setter or StopTimer), which would break enumeration of the live list; each
      // cursor's exceptions are swallowed so one failure does not stop the rest.
      var copy = TimerWatchers.ToList();
      foreach (var c in copy)
      {
        try
        {
          c.TimerCallback();
        }
        catch { }
      }
    }

    public static void StopAllTimersTestingPurposesOnly()
    {
      TimerWatchers.Clear();
    }

    /// <summary>
    /// This state determines what color the background is for this cursor element, and whether the cursor has a timer on it or not.
    /// </summary>
    public CursorState State
    {
      get { return _State; } 
      set { _State = value; UpdateTimer(); }
    }

    /// <summary>
    /// This makes sure the timer is enabled when needed, and disabled when now needed.
    /// </summary>
    public void UpdateTimer()
    {
      // For example, a blinking state with no native element stops the timer, so detached cursors
      // do not tick.
      var blinking = State.IsBlinking();
      var connected = GetNativeElement() != null;
      if (blinking && connected) StartTimer();
      else StopTimer();
    }

    public override void RegisterNativeElement(INativeElement nativeElement)
    {
      base.RegisterNativeElement(nativeElement);
      UpdateTimer();
    }

    public override void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren)
    {
      base.UnregisterNativeElement(nativeElement, unregisterChildren);
      UpdateTimer();
    }

    public override ElementType GetElementType()
    {
      return ElementType.Plain;
    }

    public override string ToString()
    {
      var container = this.ElementAncestors().FirstOrDefault(e => !(e is CursorElement) && !(e is IExpressionElement));
      return CommonDebug.CombineDebugString(this.DebugName(), GetArranged(), "in", container);
    }

    /// <summary>
    /// This method starts it timing up again!
    /// </summary>
    public void StartTimer()
    {
      var duration = 500;
      // Created once per instance, firing every 500 ms; its tick drives all watchers, not just
      // this cursor.
      if (CursorTimer == null) CursorTimer = new Timer(a => TimerFired(a), null, duration, duration);
      var timerWatchers = TimerWatchers;
      if (!timerWatchers.Contains(this))
      {
        // Outside tests, adding a third cursor triggers a debug break that shows the two already
        // registered.
        if (timerWatchers.Count == 2 && !WJOperatingSystem.Current.IsTest()) CommonDebug.BreakPoint(timerWatchers[0] + "\n" + timerWatchers[1]);
        timerWatchers.Add(this);
      }
    }

    public CursorElement(IElement parent, Color onColor, CursorState state = CursorState.BlinkingOnLong)
      : base(parent)
    {
      OnBackgroundColor = onColor;
      State = state;
    }

    public override Color GetBackgroundColor()
    {
      if (State.IsOn()) return OnBackgroundColor;
      return Color.Transparent;
    }

    /// <summary>
    /// This method stops its timing up.
    /// </summary>
    public void StopTimer()
    {
      TimerWatchers.Remove(this);
    }

    public override void Pause()
    {
      base.Pause();
      StopTimer();
    }

    public override void Resume()
    {
      base.Resume();
      // Unlike UpdateTimer, only the blinking state is checked here, not whether a native element
      // is attached.
      if (this.State.IsBlinking())
      {
        this.StartTimer();
      }
    }

    public void TimerCallback()
    {
      var oldState = State;
      var wasOn = oldState.IsOn();
      var newState = oldState.PerformBlink();

      // Setting State reruns UpdateTimer, so a non-blinking new state already takes this cursor
      // off the list.
      State = newState;
      var isOn = newState.IsOn();

      // Repaints only when the visible on/off status changes, not on every tick.
      if (wasOn != isOn) Invalidate(Zenmerio.Common.Graphics.InvalidationType.Background);

      if (!newState.IsBlinking()) StopTimer();
    }

    public override void Arrange(RectangleF assigned)
    {
      base.Arrange(assigned);
      // Uses exactly the assigned size as its measured size.
      this.Measured = assigned.Size;
    }

    public override void Draw(GraphicsContext g)
    {
      //The background does the drawing.
    }
  }
}
