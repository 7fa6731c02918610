/*
 * Base for strategies that refresh a target's operator keys to match a programming state.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public abstract class OperatorKeyUpdater
    {
        public abstract void UpdateOperatorKeys(IUpdateOperatorKeys target, ProgrammingType state);
    }
}
