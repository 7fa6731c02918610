/*
 * Checks and performs view recycling, both reporting a recycling result.
 */
namespace Zenmerio.Common
{
    public interface IRecycleView
    {
        RecyclingResult CanRecycle();
        RecyclingResult Recycle();
    }
}
