/*
 * Notified after a tree of descendants was updated.
 */
namespace Zenmerio.Common
{
    public interface IHandleDescendantTreeUpdate
    {
        void DescendantTreeWasUpdated();
    }
}
