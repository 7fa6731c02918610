/*
 * Supplies an underlying model of type T.
 */
namespace Zenmerio.Common
{
    public interface IGetModel<T>
    {
        T GetModel();
    }
}
