/*
 * Parent reference that can be both read and set.
 */
namespace Zenmerio.Common
{
    public interface IParent<TParent> : IGetParent<TParent>
    {
        void SetParent (TParent parent);
    }
}
