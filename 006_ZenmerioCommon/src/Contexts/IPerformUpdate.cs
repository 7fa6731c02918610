/*
 * Single-method contract for objects that run an update on request.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IPerformUpdate
    {
        void PerformUpdate();
    }
}
