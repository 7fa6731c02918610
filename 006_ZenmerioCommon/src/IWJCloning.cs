/*
 * Contract with one method that takes another T to copy its state from.
 */
namespace Zenmerio.Common
{
    public interface IWJCloning<T>
    {
        void DeepCopyIvarsFrom(T cloneMe);
    }
}
