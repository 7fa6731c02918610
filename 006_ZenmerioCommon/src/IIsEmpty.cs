/*
 * Exposes a read-only emptiness flag.
 */
namespace Zenmerio.Common
{
    public interface IIsEmpty
    {
        bool IsEmpty { get; }
    }
}
