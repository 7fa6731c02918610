/*
 * Base class for expression states laid out as a grid of rows and columns. Subclasses supply the
 * size and ElementAt(row, column). Everything else here is built on those members: GetEntries
 * copies the cells into nested lists, and the debug string and tree description read from that
 * copy. StateType is fixed to Grid.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Graphics.Expressions
{
	public abstract class AbstractExpressionUIStateGrid : AbstractExpressionUIState
	{
		/// <summary>
		/// Point.X is the row and Point.Y is the column, not horizontal and vertical position.
		/// </summary>
		public virtual IExpressionUIState ElementAt(System.Drawing.Point rowAndColumn)
		{
			return ElementAt(rowAndColumn.X, rowAndColumn.Y);
		}

		public abstract IExpressionUIState ElementAt(int iRow, int iColumn);

		public abstract int NRows { get; }
		public abstract int NColumns { get; }


		public override ExpressionUIStateType StateType
		{
			get
			{
				return ExpressionUIStateType.Grid;
			}
		}

		/// <summary>
		/// Reads NRows and NColumns once, then asks ElementAt for every cell in row-major order.
		/// For a 2x3 grid this makes 6 calls, from (0,0) to (1,2). Each call returns a new outer
		/// list, so changing it does not change the grid. A grid with zero rows gives an empty
		/// list.
		/// </summary>
		public virtual List<List<IExpressionUIState>> GetEntries()
		{
			int nRows = NRows;
			int nColumns = NColumns;
			List<List<IExpressionUIState>> rv = new List<List<IExpressionUIState>>();
			for (int row = 0; row < nRows; row++)
			{
				List<IExpressionUIState> currentRow = new List<IExpressionUIState>();
				rv.Add(currentRow);
				for (int col = 0; col < nColumns; col++)
				{
					IExpressionUIState entry = ElementAt(row, col);
					currentRow.Add(entry);
				}
			}
			return rv;
		}



        public override string ToDebugString()
        {
            return GetEntries().Select(
                list => list.ToBracedDebugString()
                ).ToList().ToBracedDebugString();
        }

        public AbstractExpressionUIStateGrid( )
        { }

        public override string GetLocalBriefDescriptor ( )
        {
            return "G";
        }
        /// <summary>
        /// The children are the cells flattened row by row, with no row grouping.
        /// </summary>
        public override IEnumerable<object> GetTreeDescriptionChildren ( )
        {
            return this.GetEntries().Flatten();
        }
	}
}
