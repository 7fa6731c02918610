/*
 * Supplies a noun as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetNoun
    {
        string GetNoun();
    }
}
