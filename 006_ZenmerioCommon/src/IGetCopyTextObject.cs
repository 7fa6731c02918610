/*
 * Supplies the object that produces copy text.
 */
namespace Zenmerio.Common
{
    public interface IGetCopyTextObject
    {
        ICopyText GetCopyText();
    }
}
