using System.Drawing;

namespace Zenmerio.Common.Gestures
{
	/// <summary>
	/// Essentially a touch handler that accumulates information over a sequence of touches and reports on the state of that sequence. It is not really a gesture recognizer; that would only accumulate information about individual gestures, but the initial motivation for this class was to be able to distinguish a scroll from a tap on a button; different subclasses could be made to track different information and be combined to accumulate different sets of information.
	/// </summary>
	public interface IGestureRecognizer : ITouchHandler
	{
		/// <summary>
		/// The initial location stays fixed for a sequence, while the recent one follows the latest
		/// touch; comparing them separates a scroll from a tap.
		/// </summary>
		GestureRecognizerState GetState();
		PointF GetRecentLocation();
		PointF GetInitialTouchLocation();
	}
}
