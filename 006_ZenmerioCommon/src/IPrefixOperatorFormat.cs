/*
 * Supplies an operator name for prefix formatting.
 */
namespace Zenmerio.Common
{
    public interface IPrefixOperatorFormat
    {
        string GetPrefixOperatorName();
    }
}
