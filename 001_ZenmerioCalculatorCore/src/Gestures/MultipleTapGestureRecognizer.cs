using System;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Gestures;

namespace Zenmerio.Calculator.Core.Gestures
{
    /// <summary>
    /// For recognizing taps for a PCL class that already provides tap. e.g. UISegmentedControl or
    /// UIBarButtonItem
    /// </summary>
    public class MultipleTapGestureRecognizer : GestureRecognizer, IGestureRecognizerListener
    {
        public MultipleTapGestureRecognizer(IGestureRecognizerListener listener) : base(listener)
        {
            Initialize();
        }

        private TapGestureRecognizer _InnerTapRecognizer;
        /// <summary>
        /// Created lazily on first access. The observer for tapped notifications is registered only
        /// then.
        /// </summary>
        public TapGestureRecognizer InnerTapRecognizer
        {
            get
            {
                if (_InnerTapRecognizer == null)
                {
                    // Passes itself as the listener, but GestureRecognizerFired throws, so the
                    // inner recognizer must not fire while this object is still reachable.
                    _InnerTapRecognizer = new TapGestureRecognizer(this);
                    var center = NotificationCenter.DefaultCenter;
                    center.AddObserver(this, NotificationKey.GestureTapped, n => TapDetected(n));
                }
                return _InnerTapRecognizer;
            }
        }

        private void Initialize()
        {
            
        }

        public void TapDetected(Notification n)
        {

        }

        public void GestureRecognizerChangedState(GestureRecognizer recognizer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A recognizer has no platform object of its own; it answers for its listener.
        /// </summary>
        public object GetNativeObject() => Listener?.GetNativeObject();
    }
}
