using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * Any unit of functionality which can be identified, i.e. has a name
	 */
	public interface IContext
	{
		/// <summary>
		/// Requirements met by this context itself, read-only through this interface.
		/// </summary>
		Requirements LocalMetRequirements { get; }
	}
}
