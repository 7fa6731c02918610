/*
 * Supplies a minimum descent as a float.
 */
namespace Zenmerio.Common
{
    public interface IGetMinDescent
    {
        float GetMinDescent();
    }
}
