/*
 * Three states an item can be in: none, delete or recover.
 */
namespace Zenmerio.Calculator.Core
{
	public enum DeleteRecoverState
	{
		None,
		Delete,
		Recover
	}
}
