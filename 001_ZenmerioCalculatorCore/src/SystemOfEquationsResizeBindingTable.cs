/*
 * Binds the right and left calculator keys to expanding and shrinking a system of equations. The
 * size key gets the same ChangeMatrixEditModeCommand that the matrix resize table binds to it.
 */
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Actions;

namespace Zenmerio.Calculator.Core {
	internal class SystemOfEquationsResizeBindingTable : ICalculatorBindingTable {
		public SystemOfEquationsResizeBindingTable() {
		}
		
		public void SetupBindings(CalculatorActionManager manager, PasteActionManager paste, IActionScreenContext screen,
		                          HelpHtmlManager helpManager) {
			manager.BindKeyPress("key_right",new SystemOfEquationsExpandCommand(), KeyType.Calculator);
			manager.BindKeyPress("key_left",new SystemOfEquationsShrinkCommand(), KeyType.Calculator);
			manager.BindKeyPress("key_size",new ChangeMatrixEditModeCommand(), KeyType.Calculator);
		}
	}
}
