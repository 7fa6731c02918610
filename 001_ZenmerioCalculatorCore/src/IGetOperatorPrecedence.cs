/*
 * Contract for reporting the OperatorPrecedence value of an implementing object.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core
{
    public interface IGetOperatorPrecedence
    {
        OperatorPrecedence GetOperatorPrecedence();
    }
}
