/*
 * Whether a key can be programmed, deprogrammed, or neither.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public enum ProgrammabilityType
    {
        None, CanProgram, CanDeprogram
    }
}
