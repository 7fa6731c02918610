/*
 * Binds the arrow and size calculator keys for matrix resizing. Up removes a row, down adds a row,
 * left removes a column and right adds a column. The size key gets a ChangeMatrixEditModeCommand.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core {
	internal class MatrixResizeBindingTable : ICalculatorBindingTable {
		public void SetupBindings(CalculatorActionManager manager, PasteActionManager paste, IActionScreenContext screen, HelpHtmlManager helpManager) {
			// Every binding is for the on-screen keys (KeyType.Calculator).
			manager.BindKeyPress("key_up",new MatrixRemoveRowCommand(), KeyType.Calculator);
			manager.BindKeyPress("key_down",new MatrixAddRowCommand(), KeyType.Calculator);
			manager.BindKeyPress("key_left",new MatrixRemoveColumnCommand(), KeyType.Calculator);
			manager.BindKeyPress("key_right",new MatrixAddColumnCommand(), KeyType.Calculator);
			// SystemOfEquationsResizeBindingTable binds key_size to this same command type, so
			// both resize tables handle that key the same way.
			manager.BindKeyPress("key_size",new ChangeMatrixEditModeCommand(), KeyType.Calculator);
		}
		
	}//end MatrixResizeBindingTable
}//end namespace
