/*
 * Supplies a verb as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetVerb
    {
        string GetVerb();
    }
}
