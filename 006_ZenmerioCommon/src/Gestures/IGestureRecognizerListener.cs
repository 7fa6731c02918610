/*
 * Listener handed a GestureRecognizer whose state changed; also exposes a native object.
 */
namespace Zenmerio.Common.Gestures
{
	public interface IGestureRecognizerListener : IGetNativeObject
	{
		void GestureRecognizerChangedState(GestureRecognizer recognizer);
	}
}
