/*
 * Supplies a name as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetName
    {
        string GetName();
    }
}
