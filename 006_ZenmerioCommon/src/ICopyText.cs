/*
 * Supplies the text produced by a copy.
 */
namespace Zenmerio.Common
{
    public interface ICopyText
    {
        string CopyText();
    }
}
