/*
 * Base class for touch recognizers that report to a listener held only through a weak reference.
 * The touch handlers do nothing and return false until a subclass overrides them. A subclass calls
 * Fire once it has recognized its gesture, and Fire reaches the listener only while that listener
 * is still alive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Gestures
{
    public abstract class GestureRecognizer : ITouchHandler
    {
        public GestureRecognizer(IGestureRecognizerListener listener)
        {
            // A weak reference means the recognizer never keeps its listener alive. Once the
            // listener is collected, Listener yields null and Fire becomes a no-op.
            ListenerReference = new WeakReference<IGestureRecognizerListener>(listener);
        }

        public virtual bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public virtual bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public virtual bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            return false;
        }

        public virtual void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            
        }

        public WeakReference<IGestureRecognizerListener> ListenerReference {get; set; }

        public IGestureRecognizerListener Listener
        {
            get {
                var reference = ListenerReference;
                IGestureRecognizerListener target;
                // When the target is gone, TryGetTarget leaves target null, and that null is what
                // the getter returns.
                reference.TryGetTarget(out target);
                return target;
            }
        }

        public virtual void Fire()
        {
            var listener = Listener;
            if (listener != null)
            {
                listener.GestureRecognizerFired(this);
            }
        }
    }
}
