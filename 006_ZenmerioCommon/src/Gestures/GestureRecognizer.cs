/*
 * Base class for touch recognizers. It records the averaged touch point where a gesture started
 * and where it was last seen, holds a recognition state, and reports state changes to a listener
 * that it reaches through a weak reference. Subclasses override the touch callbacks and call the
 * base versions to keep both locations current. They move the state through SetState, whose
 * FuzzyBool argument decides whether the listener hears about it. ShouldNotify can veto a
 * notification. Cancelling a touch sequence returns everything to Waiting with NaN locations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Gestures
{
    public abstract class GestureRecognizer : IGestureRecognizer, ITouchHandler
    {

        /// <summary>
        /// Called with this recognizer before each notification; returning false suppresses that
        /// notification but not the state change itself.
        /// </summary>
        public Func<GestureRecognizer, bool> ShouldNotify { get; set; }


        /// <summary>
        /// Resets all data-related state variables
        /// </summary>
        public virtual void Reset()
        {
            // Maybe notifies the listener only if the state is actually leaving something other
            // than Waiting.
            this.SetState(GestureRecognizerState.Waiting, FuzzyBool.Maybe);
            // NaN marks "no touch seen yet" for both locations until TouchesBegan sets them.
            this.RecentLocation = PointFAdditions.NaN;
            this.InitialTouchLocation = PointFAdditions.NaN;
        }

        public PointF RecentLocation { get; set; }
        public PointF InitialTouchLocation { get; set; }

        public PointF GetRecentLocation()
        {
            return this.RecentLocation;
        }
        public PointF GetInitialTouchLocation()
        {
            return this.InitialTouchLocation;
        }

        public virtual bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            // Several touches are reduced to one averaged point, so the start and recent locations
            // describe the group rather than any single finger.
            var location = locationsOfSortedTouches.Average();
            this.InitialTouchLocation = location;
            this.RecentLocation = location;
            // The base never returns true; overrides decide what their own return value reports.
            return false;
        }

        public virtual bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            this.RecentLocation = locationsOfSortedTouches.Average();
            return false;
        }

        public virtual bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            this.RecentLocation = locationsOfSortedTouches.Average();
            return false;
        }

        public virtual void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            // Cancelling throws away progress, so a half-recognized gesture does not leave a stale
            // state or stale locations behind.
            this.Reset();
        }

        /// <summary>
        /// A weak reference lets the listener be collected even while this recognizer is still
        /// alive.
        /// </summary>
        public WeakReference<IGestureRecognizerListener> ListenerReference { get; set; }
        public IGestureRecognizerListener Listener
        {
            get
            {
                // TryGetTarget leaves the variable null once the target has been collected, so
                // Listener can return null.
                this.ListenerReference.TryGetTarget(out var listener);
                return listener;
            }
        }

        protected virtual void NotifyListener()
        {
            var listener = this.Listener;
            // ShouldNotify is evaluated first, even when the listener is already gone.
            if (this.ShouldNotify(this) && listener != null)
            {
                listener.GestureRecognizerChangedState(this);
            }
        }

        public GestureRecognizerState State { get; private set; } // Should really only be set with SetState

        public GestureRecognizerState GetState()
        {
            return this.State;
        }
        public void SetState(GestureRecognizerState state, FuzzyBool fire = FuzzyBool.Maybe)
        {
            // False sets the state silently, Maybe notifies only on a real change, and True
            // notifies even if the state is unchanged.
            switch (fire)
            {
                case FuzzyBool.False:
                    this.State = state;
                    break;
                case FuzzyBool.Maybe:
                    var previousState = this.State;
                    this.State = state;
                    if (state != previousState)
                    {
                        this.NotifyListener();
                    }
                    break;
                case FuzzyBool.True:
                    this.State = state;
                    this.NotifyListener();
                    break;
                default:
                    // Any value outside the three cases throws rather than being ignored.
                    throw new Debugging.BreakingException();
            }
        }

        public GestureRecognizer(IGestureRecognizerListener listener)
        {
            this.Reset();
            this.ListenerReference = new WeakReference<IGestureRecognizerListener>(listener);
            // By default every notification is allowed.
            this.ShouldNotify = recognizer => true;
        }
    }
}
