/*
 * Reports whether the object is valid.
 */
namespace Zenmerio.Common
{
    public interface IIsValid
    {
        bool IsValid();
    }
}
