/*
 * Supplies a conjunction word as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetConjunction
    {
        string GetConjunction();
    }
}
