/*
 * A default calculator action that supplies no backup action and asks for no click sound;
 * subclasses may override either.
 */
namespace Zenmerio.Common.Actions
{
    public class CalculatorAction : IAction
    {
		public CalculatorAction ( )
		{
		}

		public virtual IAction GetBackupAction ( )
		{
			return null;
		}

		public virtual bool WantsClickSound ( )
		{
			return false;
		}

	}
}
