/*
 * Supplies text as a plain string.
 */
namespace Zenmerio.Common
{
    public interface IGetText
    {
        string GetText();
    }
}
