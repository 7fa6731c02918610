/*
 * Names the sources a function list can be built from.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public enum FunctionListSource
    {
        FUNC,
        CNST,
        TRIG,
        MATRIX,
        DESCENDANT
    }
}
