using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.Calculator.ClearCommands;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Actions;

namespace Zenmerio.Calculator.Core.Contexts.ContextInterfaces
{
	/**
	 * A context which can perform actions which change either the literal value/states held by the context or the visual state held by the context's view.
	 * E.g. KeyPressed(key), OrientationChanged(orientationOld, orientationNew), F5()
	 */
	public interface IActionContext : IContext
	{
		#region Actions
		/// <summary>
		/// data is optional and defaults to null.
		/// </summary>
		void FireAction (IAction action, object data = null);

		void UpdateKeyboard ();
		#endregion

		#region GetClear methods
		/// <summary>
		/// Chooses which clear behaviour applies to this context: Default, Inequality or
		/// ListEditor.
		/// </summary>
		ClearType GetClearType ();
		#endregion

	}
}
