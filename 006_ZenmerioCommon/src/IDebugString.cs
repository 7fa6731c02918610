/*
 * Supplies a string representation for debugging.
 */
namespace Zenmerio.Common
{
    public interface IDebugString
    {
        string ToDebugString();
    }
}
