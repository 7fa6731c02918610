/*
 * States that IGestureRecognizer.GetState reports across a touch sequence.
 */
namespace Zenmerio.Common.Gestures
{
	public enum GestureRecognizerState
	{
		Waiting,
		Interpreting,
		Fired
	}
}
