/*
 * Supplies a single informational string.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IInfoString
    {
        string InfoString();
    }
}
