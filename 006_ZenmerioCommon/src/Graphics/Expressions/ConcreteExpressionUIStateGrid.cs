/*
 * A grid state that keeps its cells as a list of rows. It makes itself the parent of every cell it
 * receives. Cloning deep-copies each cell through the copy constructor. Editing queries scan for
 * the first cell that reports it is editing. Drawing, measuring and bounds go to the drawer that
 * the FamilyDrawer picks for this grid.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using System.Linq;
using Drawing = System.Drawing;

namespace Zenmerio.Common.Graphics.Expressions
{
    public class ConcreteExpressionUIStateGrid : AbstractExpressionUIStateGrid
    {
		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			return new ConcreteExpressionUIStateGrid(this);
		}

		public override IEnumerable<IExpressionUIState> GetChildren()
		{
			return Entries.Flatten();
		}

		/// <summary>
		/// Returns the first editing cell in row-major order, or null when no cell is editing.
		/// </summary>
		public override IExpressionUIState GetEditingChild()
		{
			Drawing.Point? where = FirstEditingEntry();
			if (where == null)
			{
				return null;
			}
			else
			{
				return ElementAt(where.Value);
			}
		}

		public List<List<IExpressionUIState>> Entries { get; set; }





		/// <summary>
		/// Builds the text from each cell's own CopyText, with commas as separators and curly
		/// braces as the brackets.
		/// </summary>
		public override string CopyText()
		{
			string rv = Entries.ToNestedCommaSeparatedList((state) =>
			{
				return state.CopyText();
			}, ",", ParenTypes.CurlyBraces);
			return rv;
		}

		public override int NRows
		{
			get
			{
				return Entries.Count;
			}
		}

		/// <summary>
		/// The column count comes from the first row alone, so every row is assumed to have the
		/// same length. An empty grid reports 0 columns.
		/// </summary>
		public override int NColumns
		{
			get
			{
				if (Entries.IsEmptyEnumerable())
				{
					return 0;
				}
				return Entries[0].Count;
			}
		}

		/// <summary>
		/// Scans row by row and stops at the first cell that implements IGetEditing and returns
		/// true. If that cell sits in row 1, column 2, the result is (1, 2), with X as the row, to
		/// match ElementAt(Point). Cells that do not implement IGetEditing are skipped. The result
		/// is null when no cell matches.
		/// </summary>
		public Drawing.Point? FirstEditingEntry()
		{
			Drawing.Point? rv = null;
			int rownum = 0;
			foreach (var row in Entries)
			{
				int colnum = 0;
				foreach (var entry in row)
				{
					IGetEditing editing = entry as IGetEditing;
					if (editing != null && editing.GetEditing())
					{
						rv = new Drawing.Point(rownum, colnum);
						break;
					}
					colnum += 1;
				}
				if (rv != null)
				{
					break;
				}
				rownum += 1;
			}
			return rv;
		}


		/// <summary>
		/// Each cell is cloned before the main constructor runs, so the copy's cells get the copy
		/// as their parent and the source grid keeps its own cells.
		/// </summary>
		public ConcreteExpressionUIStateGrid(ConcreteExpressionUIStateGrid grid)
			: this(grid.Entries.NestedApply((state) =>
				{
					return state.CloneExpressionUIState();
				}))
		{ }

		/// <summary>
		/// The parent assignment sits inside Select, so it happens only when ToList runs. Each row
		/// is enumerated twice: once to set parents and once to copy it into a list.
		/// </summary>
		public ConcreteExpressionUIStateGrid(IEnumerable<IEnumerable<IExpressionUIState>> states)
		{
			var _entries = states.Select((e) =>
			  {
				  foreach (var expr in e)
				  {
					  expr.SetParent(this);
				  }
				  return e.ToList();
			  }).ToList();
			Entries = _entries;
		}

		public override IExpressionUIState ElementAt(int iRow, int iColumn)
		{
			return Entries[iRow][iColumn];
		}

		public override bool ResolveDraw(GraphicsContext g, Drawing.RectangleF rect, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DrawImplementation(g, rect, this);
		}


		public override Drawing.SizeF ResolveDoUnadjustedMeasure(Drawing.SizeF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);
		}

		public override Drawing.RectangleF ResolveGetDrawingBounds(Drawing.RectangleF available, FamilyDrawer drawer)
		{
			return drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);
		}

		public override string ToShortString()
		{
			return "Grid";
		}
    }
}
