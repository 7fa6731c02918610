/*
 * Receives tracked touch positions as proportions, then the end of tracking.
 */
namespace Zenmerio.Common
{
    public interface ITouchTrackingHandler
    {
        void HandleTouchTrack(float xProportion, float yProportion);
        void TouchTrackingEnded();
    }
}
