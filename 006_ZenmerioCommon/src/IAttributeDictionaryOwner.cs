/*
 * Owner of a set of attributes that can reset them.
 */
namespace Zenmerio.Common
{
    public interface IAttributeDictionaryOwner
    {
        void ResetAttributes();
    }
}
