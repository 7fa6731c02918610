/*
 * Runs a matrix-editing screen that switches between its normal key bindings and a separate resize
 * binding table. It reads and edits the matrix through the UserExpression's token expression and
 * uses list-editor strategies for the cursor, deletion and clearing. Up and down keys move the
 * cursor by grid row. Saving stores all matrices through StaticUserExpressions, either at once or
 * after a short delay.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Editors;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Matrix;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	partial class EditMatrixContext
	{
		#region IContextSwitchDestination

		#region Matrix-Specific

		private MatrixEditMode Mode { get; set; }

		public MatrixEditMode GetMode()
		{
			return Mode;
		}

		/// <summary>
		/// The mode is stored before the element is told about it, so GetActionManager already
		/// picks the matching binding table when the element reacts.
		/// </summary>
		public void SetMode(MatrixEditMode mode)
		{
			Mode = mode;
			MatrixEditElement element = GetMatrixEditElement();
			element.SetMode(mode, true);
		}
		
		/// <summary>
		/// Only Resize swaps in a different binding table. Default and any other mode value fall
		/// back to the base manager.
		/// </summary>
		protected override ActionManager GetActionManager()
		{
			ActionManager returnValue;
			switch (Mode) {
				case MatrixEditMode.Default:
					returnValue = base.GetActionManager();
					break;
				case MatrixEditMode.Resize:
					returnValue = GetResizeActionManager();
					break;
				default:
					returnValue = base.GetActionManager();
					break;
			}
			return returnValue;
		}

		ActionManager _MatrixResizeActionManager;
		/// <summary>
		/// Built on first use and kept for the life of this context, so the resize bindings are set
		/// up once per instance.
		/// </summary>
		protected ActionManager GetResizeActionManager() {


			if (_MatrixResizeActionManager == null) {
				_MatrixResizeActionManager = new ActionManager();
				MatrixResizeBindingTable.SetupBindings(_MatrixResizeActionManager);
			}
			return _MatrixResizeActionManager;
		}

		public EditMatrixContext(IContext parentContext, string matrixName, Requirements metRequirements)
		{
			MatrixName = matrixName;
		}

		public string MatrixName { get; set; }

		public override CursorIndexLegalityTester GetCursorIndexLegalityTester()
		{
			CursorIndexLegalityTester returnValue = CursorIndexLegalityTesters.ListEditor;
			return returnValue;
		}


		#endregion Matrix-Specific

		#region Saving

		public void Save()
		{
			StaticUserExpressions.SaveMatrices();
		}

		/// <summary>
		/// Returns at once without a task to wait on; Save runs in a continuation about 500 ms
		/// later.
		/// </summary>
		public void SaveToDB()
		{
			Task delayedBehavior = Task.Delay(500);
			delayedBehavior.ContinueWith( (Task _) => {
				Save();
			});
		}

		#endregion Saving

		#region Actions
		
		/// <summary>
		/// GetOrCreateTokenExpression also resets the cursor path before the clear. Notify on the
		/// current expression then runs once the matrix has been emptied.
		/// </summary>
		public void ClearAll()
		{
			var tokenExpression = GetOrCreateTokenExpression();

			MatrixEditor.ClearMatrix(tokenExpression, isMatrixMenu: false);

			GetCurrentExpression().Notify();
		}

		#endregion Actions

		#endregion IContextSwitchDestination

		#region IScreenContext

		/// <summary>
		/// Each call returns the same UserExpression.Expression object and resets its cursor path
		/// to 0, 0, int.MaxValue. That reset follows the adjusted default handling and the
		/// list-editor legality tester.
		/// </summary>
		public override TokenExpression GetOrCreateTokenExpression()
		{
			UserExpression matrixEquation = UserExpression;
			TokenExpression returnValue = matrixEquation.Expression;

			var indexPathHandling = CursorIndexPathSetHandlings.AdjustedDefault(GetCursorIndexLegalityTester());
			returnValue.SetCursorIndexPath(indexPathHandling, 0, 0, int.MaxValue);

			return returnValue;
		}


		public override ScreenContextType GetScreenContextType()
		{
			ScreenContextType returnValue = ScreenContextType.Matrix;
			return returnValue;
		}

		#endregion IScreenContext
		#region LowerContext
		#endregion LowerContext
		#region ContextDescriptor

		#endregion ContextDescriptor

		#region Definitions

		public override DeletionStrategy GetDeletionStrategy()
		{
			DeletionStrategy returnValue = DeletionStrategies.ListEditor;
			return returnValue;
		}

		public override ClearStrategy GetClearStrategy()
		{
			ClearStrategy returnValue = ClearStrategies.ListEditor;
			return returnValue;
		}

		#endregion Definitions

		#region IMoveUpDownContext

		/// <summary>
		/// Uses the grid mover so the cursor moves up one row of the matrix instead of along the
		/// flat token order; returns whatever MoveCursor reports.
		/// </summary>
		public bool MoveUp()
		{
			TokenExpressionCursorMover upGrid = TokenExpressionCursorMovers.UpGrid;
			bool returnValue = MoveCursor(upGrid);
			return returnValue;
		}

		public bool MoveDown()
		{
			TokenExpressionCursorMover downGrid = TokenExpressionCursorMovers.DownGrid;
			bool returnValue = MoveCursor(downGrid);
			return returnValue;
		}

		#endregion

		#region ITappableGrid

		public void CellTapped(Point columnAndRow)
		{
		}

		#endregion ITappableGrid

	}
}
