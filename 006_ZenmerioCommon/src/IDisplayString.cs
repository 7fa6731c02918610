/*
 * Supplies the string to show for an object.
 */
namespace Zenmerio.Common
{
    public interface IDisplayString
    {
        string GetDisplayString();
    }
}
