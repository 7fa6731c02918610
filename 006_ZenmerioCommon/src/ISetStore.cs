/*
 * Assigns the store the implementer should use.
 */
namespace Zenmerio.Common
{
    public interface ISetStore
    {
        void SetStore(IStore store);
    }
}
