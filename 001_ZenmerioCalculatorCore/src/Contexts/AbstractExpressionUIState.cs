/*
 * Keeps a tree of expression UI states and derives each node's styling, editing focus and debug
 * text from that tree. Children point to their parent through a weak reference, and style lookups
 * climb toward the root until a node with its own sheet answers. Editing focus is found by
 * following each node's editing child downward. The grid subclasses expose their entries as
 * children in row-major order, and the concrete grid also turns text entries into attributed
 * strings for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Contexts
{
    public static class AbstractExpressionUIStateAdditions
    {
		/// <summary>
		/// The Conditional attribute drops every call to this method from builds that do not define
		/// DEBUG.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void SanityCheckChildParents(this AbstractExpressionUIState state)
		{
			
			var children = state.GetChildren();

			foreach (var child in children)
			{
				var parent = child.GetParent();
			}
		}

		/// <summary>
		/// returns a description of the local state and all descendants that's somewhat easier to read than the json.
		/// </summary>
		/// <returns>The brief tree descriptor.</returns>
		/// <param name="state">node whose descriptor is wanted</param>
		public static string GetBriefTreeDescriptor(this AbstractExpressionUIState state)
		{
			string result = state.GetLocalBriefDescriptor();
			var children = state.GetChildren();
			if (!children.IsEmpty())
			{
				result += "{";
				foreach (var child in children)
				{
					result += child.GetBriefTreeDescriptor();
				}
				result += "}";
			}



			return result;
		}

    }

	public abstract class AbstractExpressionUIState
		: IGetParent<AbstractExpressionUIState>
		, IDebugString
	{
		public abstract ExpressionUIStateType StateType { get; }

		/// <summary>
		/// Null unless SetStyleSheet was called on this node; GetStyleSheet treats null as
		/// "inherit".
		/// </summary>
		private ExpressionStyleSheet LocalStyleSheet { get; set; }

        /// <summary>
        /// Weak, so a child does not keep its parent alive; once the parent is collected, GetParent
        /// yields null.
        /// </summary>
        private WeakReference<AbstractExpressionUIState> ParentReference { get; set; }

        /// <summary>
        /// Uses the local sheet first, then asks the parent, which repeats the same steps up the
        /// chain. If no node up to the root has a sheet, the last-resort sheet is used.
        /// </summary>
        public ExpressionStyleSheet GetStyleSheet()
        {

            var result = LocalStyleSheet;
			if (result == null)
			{
				var parent = GetParent();
				if (parent == null)
				{
					result = StyleSheets.GetLastResort();
				}
				else
				{
					result = parent.GetStyleSheet();
				}

			}

			return result;
        }

		public void SetParent(AbstractExpressionUIState parent)
        {
            ParentReference = new WeakReference<AbstractExpressionUIState>(parent);
        }

        public void SetStyleSheet(ExpressionStyleSheet sheet)
        {
            LocalStyleSheet = sheet;
        }

		/// <summary>
		/// Each style property looks up the sheet again on every read and passes this node, so the
		/// sheet can vary the value by node; nothing is cached.
		/// </summary>
		public PCLFont Font
		{
			get
			{
				var styleSheet = GetStyleSheet();
				return styleSheet.GetFont(this);
			}
		}


        public System.Drawing.Color BackgroundColor
        {
            get
            {
                var styleSheet = GetStyleSheet();
                return styleSheet.GetBackgroundColor(this);
            }
        }

        public System.Drawing.Color TextColor
        {
            get
            {
				var styleSheet = GetStyleSheet();
                return styleSheet.GetTextColor(this);
            }
        }


        public HorizontalAlignmentEnum HorizontalAlignment
        {
            get
            {
				var styleSheet = GetStyleSheet();
                return styleSheet.GetHorizontalAlignment(this);
            }
        }

		public VerticalAlignmentEnum VerticalAlignment
		{
			get
			{
				var styleSheet = GetStyleSheet();
				return styleSheet.GetVerticalAlignment(this);
			}
		}

        public ThicknessF Padding
        {
            get
            {
				var styleSheet = GetStyleSheet();
                return styleSheet.GetPadding(this);
            }
        }

		public virtual AbstractExpressionUIState GetParent()
		{
			var parentReference = ParentReference;
			var result = parentReference == null ? null : parentReference.TryGetTarget();
			return result;
		}

		public virtual bool GetEditing()
		{
			return false;
		}

		/// <summary>
		/// The base version only forwards the text to every child, so a leaf with no children
		/// ignores it unless a subclass overrides this.
		/// </summary>
		public virtual void SetAllGhostedText(string text)
        {
            var children = GetChildren();
            foreach (var child in children)
            {
                child.SetAllGhostedText(text);
            }
        }

        public virtual bool IsText { get { return false; } }

        public virtual bool IsList { get { return false; } }

		public virtual IEnumerable<AbstractExpressionUIState> GetChildren()
		{
			return Enumerable.Empty<AbstractExpressionUIState>();
		}

		/// <summary>
		/// Looks only at the node reached by following editing children; if this node has no
		/// editing child, the answer is this node's own GetEditing.
		/// </summary>
		public virtual bool HasEditingDescendant()
		{
			var state = GetDeepestEditingDescendant();
			var result = state.GetEditing();
			return result;
		}

		/// <summary>
		/// Recurses through GetEditingChild until a node returns null, and returns that last node,
		/// which may be this node itself.
		/// </summary>
		public AbstractExpressionUIState GetDeepestEditingDescendant()
		{
			var child = GetEditingChild();
			AbstractExpressionUIState result;
			if (child == null)
			{
				result = this;
			}
			else
			{
				result = child.GetDeepestEditingDescendant();
			}

			return result;

		}


        public abstract string ToDebugString();

		public abstract string GetLocalBriefDescriptor();

		public abstract AbstractExpressionUIState GetEditingChild();


    }

    public abstract class AbstractExpressionUIStateGrid 
	: AbstractExpressionUIState
    {
		/// <summary>
		/// Yields lazily in row-major order; a 2x2 grid gives (0,0), (0,1), (1,0), (1,1).
		/// </summary>
		public override IEnumerable<AbstractExpressionUIState> GetChildren()
        {
            var rows = NRows;
            var cols = NColumns;
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < cols; ++j)
                {
                    var state = ElementAt(i, j);
                    yield return state;
                }
            }
        }

    /// <summary>
    /// X is taken as the row and Y as the column, which matches the points built by
    /// FirstEditingEntry.
    /// </summary>
    public virtual AbstractExpressionUIState ElementAt(System.Drawing.Point rowAndColumn)
        {
            return ElementAt(rowAndColumn.X, rowAndColumn.Y);
        }

        public override ExpressionUIStateType StateType
        {
            get { return ExpressionUIStateType.Matrix; }
        }

		

		public virtual List<List<AbstractExpressionUIState>> GetEntries()
		{
			var rows = NRows;
			var cols = NColumns;
			var result = new List<List<AbstractExpressionUIState>>();
			for (int i = 0; i < rows; ++i)
			{
				var row = new List<AbstractExpressionUIState>();
				result.Add(row);
				for (int j = 0; j < cols; ++j)
				{
					var entry = ElementAt(i, j);
					row.Add(entry);
				}
			}

			return result;
		}

		public override string ToDebugString()
		{
			var entries = GetEntries();
			// Each row becomes its own braced string, and the list of row strings is then braced
			// again.
			var rowDebugStrings = entries.Select<List<AbstractExpressionUIState>, string>(Zenmerio.Common.ListAdditions.ToBracedDebugString<AbstractExpressionUIState>).ToList();
			var output = rowDebugStrings.ToBracedDebugString();
			return output;
		}

		public abstract int NRows { get; }

		public abstract int NColumns { get; }

		public abstract AbstractExpressionUIState ElementAt(int row,int column);

		public override string GetLocalBriefDescriptor()
		{
			return "G";
		}
    }

    public class ConcreteExpressionUIStateGrid : AbstractExpressionUIStateGrid
    {

        public ConcreteExpressionUIStateGrid(IEnumerable<IEnumerable<AbstractExpressionUIState>> states)
        {
			// Sets each entry's parent while the rows are copied; the ToList call below forces
			// this deferred Select to run, so the parents are assigned inside the constructor.
			var converted = states.Select(r =>
			{
				foreach (var c in r)
				{
					c.SetParent(this);
				}
				return r.ToList();
			});
			var converted2 = converted.ToList();
            Entries = converted2;
        }

		public List<List<AbstractExpressionUIState>> Entries { get; set; }

		public override int NRows
		{
			get
			{
				return Entries.Count;
			}
		}

		/// <summary>
		/// Taken from the first row only, so the grid assumes every row has the same length; zero
		/// rows give zero columns.
		/// </summary>
		public override int NColumns
		{
			get
			{
				if (Entries.IsEmpty())
				{
					return 0;
				}

				return Entries[0].Count;
			}
		}

        /// <summary>
        /// Scans row-major and stops at the first entry that implements IGetEditing and reports
        /// editing; entries without that interface are skipped. The point holds the row in X and
        /// the column in Y, and the result is null when no entry is editing.
        /// </summary>
        public Point? FirstEditingEntry()
        {
			Point? result = null;
			int iRow = 0;
			foreach(var row in Entries)
			{
				int iColumn = 0;
				foreach (var entry in row)
				{
					var entryAsEditing = entry as IGetEditing;
					if (entryAsEditing != null)
					{
						var isEditing = entryAsEditing.GetEditing();
						if (isEditing)
						{
							result = new Point(iRow, iColumn);
							break;
						}
					}
					++iColumn;
				}
				if (result != null)
					break;
				++iRow;
			}
			return result;
        }

		public override AbstractExpressionUIState ElementAt(int iRow, int iColumn)
		{
			var entries = Entries;
			// List indexing throws ArgumentOutOfRangeException for a row or column outside the
			// grid.
			var rowArray = entries[iRow];
			AbstractExpressionUIState result = rowArray[iColumn];
			return result;
		}

		public override AbstractExpressionUIState GetEditingChild()
		{
			var optionalIndices = FirstEditingEntry();
			if (optionalIndices == null)
				return null;
			return ElementAt(optionalIndices.Value);
		}

		/// <summary>
		/// Converts all the states into strings and puts them in an AttributedString. 
		/// </summary>
		/// <returns>The attributed strings.</returns>
		public List<List<AttributedString>> AsAttributedStringList()
		{
			var mainTextColor = TextColor as System.Drawing.Color?;
			var result = new List<List<AttributedString>>();
			foreach (var row in Entries)
			{
				var rowConvert = new List<AttributedString>();
				result.Add(rowConvert);
				foreach (var state in row)
				{
					var textState = state as TextExpressionUIState;
					var text = textState.GetDisplayText();
					var color = mainTextColor ?? textState.GetDisplayTextColor();
					var font = Font ?? textState.Font ?? Zenmerio.Calculator.Core.Graphics.PCLFonts.CurrentExpressionFont;
					var attributed = new AttributedString(text, font, color, null);
					rowConvert.Add(attributed);
				}
			}

			return result;
		}
    }




}
