/*
 * Which programming step is under way, if any: none, programming or deprogramming.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public enum ProgrammingType
    {
        No, Program, Deprogram
    }
}
