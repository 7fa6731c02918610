/*
 * Contract with one parameterless Clear method.
 */
namespace Zenmerio.Common
{
    public interface IClear
    {
        void Clear();
    }
}
