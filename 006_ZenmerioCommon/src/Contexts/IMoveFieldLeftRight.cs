/*
 * Horizontal field move where, by parameter name, a negative argument means left.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IMoveFieldLeftRight
    {
        bool MoveFieldHorizontal (int negativeIsLeft, bool really);
    }
}
