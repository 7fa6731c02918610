/*
 * Options that steer number parsing, including treating empty input as zero.
 */
namespace Zenmerio.Common
{
    public enum NumberParseHandling 
    {
        Default,
        Coefficient,
        EmptyToZero
    }
}
