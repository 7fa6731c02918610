/*
 * Supplies an encoding as a string.
 */
namespace Zenmerio.Common
{
    public interface IGetEncoding
    {
        string GetEncoding();
    }
}
