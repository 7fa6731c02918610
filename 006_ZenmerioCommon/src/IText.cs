/*
 * Exposes text as a property that can be read and written.
 */
namespace Zenmerio.Common
{
    public interface IText
    {
        string Text { get; set; }
    }
}
