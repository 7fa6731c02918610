/*
 * Shortcut factories for a tap recognizer, a copy-paste recognizer supplied by the current
 * platform object, and one shared no-op recognizer.
 */
namespace Zenmerio.Common.Gestures
{
    public static class GestureRecognizers
    {
        public static TapGestureRecognizer Tap(IGestureRecognizerListener listener)
        {
            return new TapGestureRecognizer(listener);
        }

        public static IGestureRecognizer CopyPaste(IGestureRecognizerListener listener)
        {
            return WJOperatingSystem.Current.CreateCopyPasteRecognizer(listener);
        }
        /// <summary>
        /// Created once and shared by every caller.
        /// </summary>
        public static IGestureRecognizer NoOp { get; } = new NoOpGestureRecognizer();
    }
}
