/*
 * Names the gesture kinds a key action can carry.
 */
namespace Zenmerio.Common.Actions
{
    public enum KeyActionType
    {
        ShortPress,
        LongPress,
        RightClick, 
        OnscreenKeyDown,
        LongInterrupt
    }
}
