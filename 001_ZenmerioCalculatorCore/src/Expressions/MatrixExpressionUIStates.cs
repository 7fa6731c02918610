/*
 * Builds grid and matrix display states from a token matrix. Each entry is rendered as non-editing
 * text, except the one cell being edited, which comes from the active expression's own display.
 * Optional hooks let callers adjust each entry by its column and each finished row list.
 */
using Drawing = System.Drawing;
using System.Collections.Generic;

using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

using System;

namespace Zenmerio.Calculator.Core.Expressions
{
	internal static class MatrixExpressionUIStates
	{
		public static ConcreteExpressionUIStateGrid GridFromTEMatrix(
			TokenExpressionMatrix matrix,
			IGetWindowModel window,
			Drawing.Point? editingRowAndColumn = null,
			TokenExpressionGenericPropertyStore activeExpression = null,
			Func<IExpressionUIState, int, IExpressionUIState> prepEntry = null,
			Func<List<IExpressionUIState>, List<IExpressionUIState>> prepList = null)
		{
			var factory = ExpressionUIStateFactories.Text;
			var rows = new List<List<IExpressionUIState>>();

			if (prepEntry == null)
			{
				prepEntry = (state, index) => state;
			}

			if (prepList == null)
			{
				prepList = (list) => list;
			}

			// The value -1 marks that no cell is being edited, since row and column indexes start
			// at 0.
			int editingRow = -1, editingColumn = -1;

			if (editingRowAndColumn != null)
			{
				// X holds the row and Y the column, so Point(1, 2) edits the third entry of the
				// second row.
				editingRow = editingRowAndColumn.Value.X;
				editingColumn = editingRowAndColumn.Value.Y;
			}

			var row = 0;
			foreach (TokenExpressionList r in matrix)
			{
				var outerRow = new List<IExpressionUIState>();
				rows.Add(outerRow);
				var column = 0;
				foreach (TokenExpression e in r)
				{
					IExpressionUIState state;
					if (row == editingRow && column == editingColumn)
					{
						// activeExpression must be non-null whenever an editing cell is given, or
						// this call throws.
						state = activeExpression.GetDisplay();
					}
					else
					{
						state = factory.FromToken(e, window, false);
					}
					state = prepEntry(state, column);
					outerRow.Add(state);
					column++;
				}
				// Only the list already added to rows is displayed. prepList therefore takes
				// effect only by changing that list in place, as InsertEqualsSign does, and a new
				// list it returns is dropped.
				outerRow = prepList(outerRow);
				row++;
			}
			return new ConcreteExpressionUIStateGrid(rows);
		}

		public static MatrixExpressionUIState FromTEMatrix(
				TokenExpressionMatrix matrix,
				IGetWindowModel window,
				Drawing.Point? editingRowAndColumn = null,
				TokenExpressionGenericPropertyStore activeExpression = null)
		{
			return new MatrixExpressionUIState(
				GridFromTEMatrix(
					matrix,
					window,
					editingRowAndColumn,
					activeExpression
				)
			);
		}
	}
}
