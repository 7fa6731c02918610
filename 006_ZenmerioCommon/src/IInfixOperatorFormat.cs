/*
 * Supplies an operator name for infix formatting.
 */
namespace Zenmerio.Common
{
    public interface IInfixOperatorFormat
    {
        string GetOperatorName();
    }
}
