/*
 * Kinds of clear a context reports through IActionContext.GetClearType.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands
{
	public enum ClearType
	{
		Default,
		Inequality,
		ListEditor,
		Constant,
		All
	}
}
