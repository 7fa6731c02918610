/*
 * Outcome of recycling: recycled, not recycled, or hierarchy excluded.
 */
namespace Zenmerio.Common
{
    public enum RecyclingResult
    {
        Recycled,
        NotRecycled,
        DontRecycleHierarchy
    }

}
