namespace Zenmerio.Calculator.Core.Gestures
{
	/**
	 * A gesture recognizer uses the ITouchHandler interface to receive touch gestures from the OS/simulator.
	 * It then listens for patterns, based on the results of those touches.
	 * 
	 * E.g. the slide-up gesture must wait a few frames to see if the right swipe is fulfilled.  If the right swipe IS fulfilled,
	 * then such that gesture is processed and not the slide-up gesture.
	 */
	public interface IGestureRecognizerListener
	{
		/// <summary>
		/// The recognizer itself is passed, so one listener can tell several recognizers apart.
		/// </summary>
		void GestureRecognizerFired (GestureRecognizer recognizer);
	}
}
