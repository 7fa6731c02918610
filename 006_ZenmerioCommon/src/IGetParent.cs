/*
 * Supplies a parent of type TParent.
 */
namespace Zenmerio.Common
{
    public interface IGetParent<TParent>
    {
        TParent GetParent();
    }
}
