/*
 * Vertical movement contract; a negative amount means up, with an option for big steps.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IMoveUpDown
    {
        bool MoveVertical (double negativeIsUp, bool big, bool really);
    }
}
