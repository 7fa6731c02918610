/*
 * Supplies a store for loading and saving.
 */
namespace Zenmerio.Common
{
    public interface IGetStore
    {
        IStore GetStore();
    }
}
