/*
 * Supplies a value of type T.
 */
namespace Zenmerio.Common
{
    public interface IGetValue<T>
    {
        T GetValue();
    }
}
