/*
 * Contract for dropping cached data on request.
 */
namespace Zenmerio.Common
{
    public interface IClearCache
    {
        void ClearCache();
    }
}
