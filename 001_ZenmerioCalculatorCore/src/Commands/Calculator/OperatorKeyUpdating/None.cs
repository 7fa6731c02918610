/*
 * Operator key updater that leaves every key as it is, whatever the programming state.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator.OperatorKeyUpdating
{
    internal class None : OperatorKeyUpdater
    {
        public override void UpdateOperatorKeys(IUpdateOperatorKeys target, ProgrammingType state)
        {
        }
    }
}
