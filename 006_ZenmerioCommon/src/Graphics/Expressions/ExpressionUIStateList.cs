/*
 * An expression state that is also a mutable list of child states, shown as a row, a column or a
 * list. Every path that adds a child (Add, Insert and the constructor) makes this list its parent.
 * Removal and Clear reset the parent to null before the child leaves. Copy text is the children's
 * copy text joined together. Drawing and measuring go to the drawer that the FamilyDrawer picks.
 */
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Graphics.Expressions
{
	public class ExpressionUIStateList : AbstractExpressionUIState, IList<IExpressionUIState>
	{
		/// <summary>
		/// Backing list, created lazily by Children. It stays null until Children is first read or
		/// set.
		/// </summary>
		private List<IExpressionUIState> _Children { get; set; }

		/// <summary>
		/// Returns a new list of the same type holding a clone of each child, so the source keeps
		/// its own children.
		/// </summary>
		public override AbstractExpressionUIState CloneExpressionUIState ( )
		{
			var clone = new ExpressionUIStateList();
			clone.SetStateType(_StateType);
			foreach (var child in Children)
			{
				// Each child must be an AbstractExpressionUIState for this cast to succeed.
				clone.Add((IExpressionUIState)((AbstractExpressionUIState)child).CloneExpressionUIState());
			}
			return clone;
		}

		/// <summary>
		/// The getter never returns null; it creates an empty list on first access.
		/// </summary>
		public List<IExpressionUIState> Children
		{
			get
			{
				if (_Children == null)
				{
					_Children = new List<IExpressionUIState>();
				}
				return _Children;
			}
			set { _Children = value; }
		}

		public override IEnumerable<IExpressionUIState> GetChildren ( )
		{
			return this.Children;
		}

		/// <summary>
		/// A list is a Row unless SetStateType chooses Column or List.
		/// </summary>
		private ExpressionUIStateType _StateType { get; set; } = ExpressionUIStateType.Row;

		public override bool IsList
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Children are joined with no separator. Children "1", "+" and "2" give "1+2".
		/// </summary>
		public override string CopyText ( )
		{
			string rv = "";
			foreach (var child in this)
			{
				var newText = child.CopyText();
				rv += newText;
			}
			return rv;
		}

		public override string ToString ( )
		{
			return "EuiStateList " + this.CopyText();
		}

		/// <summary>
		/// The active entry is always the first child: 0 when any children exist, and -1 for an
		/// empty list.
		/// </summary>
		public int ActiveEntryIndex
		{
			get
			{
				if (Children.Count == 0) { return -1; }
				return 0;
			}
		}

		/// <summary>
		/// Returns the first child whether or not that child is actually editing, and null for an
		/// empty list.
		/// </summary>
		public override IExpressionUIState GetEditingChild ( )
		{
			var i = ActiveEntryIndex;
			IExpressionUIState rv = null;
			if (i >= 0)
			{
				IExpressionUIState child = this.Children[i];
				rv = child;
			}
			return rv;
		}

		/// <summary>
		/// Only Row, Column and List are accepted; any other type is ignored and the current type
		/// stays.
		/// </summary>
		public void SetStateType ( ExpressionUIStateType type )
		{
			switch (type)
			{
				case ExpressionUIStateType.Row:
				case ExpressionUIStateType.Column:
				case ExpressionUIStateType.List:
					_StateType = type;
					break;
			}
		}

		public override ExpressionUIStateType StateType
		{
			get
			{
				return _StateType;
			}
		}

		/// <summary>
		/// Asks every child for its info with tryHard set to true, whatever value was passed in
		/// here, and combines the results.
		/// </summary>
		public override AccessibilityInfo GetAccessibilityInfo ( bool tryHard = false )
		{
			var ais = this.Children.Select( ( e ) =>
			  {
				  IGetAccessibilityInfo iAccess = e as IGetAccessibilityInfo;
				  return iAccess.GetAccessibilityInfo(true);
			  } );
			return AccessibilityInfos.Combine(ais);
		}

		public ExpressionUIStateList ( )
		{
		}

        public static ExpressionUIStateList SingletonRow (IExpressionUIState child)
        {
            return new ExpressionUIStateList(new List<IExpressionUIState> {child}, ExpressionUIStateType.Row);
        }

		/// <summary>
		/// The type is set before children are added. Each child is added only when
		/// CommonDebug.ReturningNullCheck accepts it, and Add makes this list its parent.
		/// </summary>
		public ExpressionUIStateList ( IEnumerable<IExpressionUIState> children, ExpressionUIStateType type = ExpressionUIStateType.Row )
		{
			SetStateType(type);
			foreach (var child in children)
			{
				if (CommonDebug.ReturningNullCheck(child))
				{
					Add(child);
				}
			}
		}

		public IExpressionUIState this[int index] { get => Children[index]; set => Children[index] = value; }

		public override string ToDebugString ( )
		{
			return Children.ToBracedDebugString();
		}

		public override string GetLocalBriefDescriptor ( )
		{
			return "L";
		}

		public override bool ResolveDraw ( GraphicsContext g, System.Drawing.RectangleF rect, FamilyDrawer drawer )
		{
			return drawer.GetDrawer(this).DrawImplementation(g, rect, this);
		}

		public override System.Drawing.SizeF ResolveDoUnadjustedMeasure ( System.Drawing.SizeF available, FamilyDrawer drawer )
		{
			return drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);
		}

		public override System.Drawing.RectangleF ResolveGetDrawingBounds ( System.Drawing.RectangleF available, FamilyDrawer drawer )
		{
			return drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);
		}

		public int IndexOf ( IExpressionUIState item )
		{
			return Children.IndexOf(item);
		}

		/// <summary>
		/// The parent is set before the item enters the list.
		/// </summary>
		public void Insert ( int index, IExpressionUIState item )
		{
			item.SetParent(this);
			Children.Insert(index, item);
		}

		/// <summary>
		/// The item's parent is cleared before the item is removed.
		/// </summary>
		public void RemoveAt ( int index )
		{
			this[index].SetParent(null);
			Children.RemoveAt(index);
		}

		public void Add ( IExpressionUIState item )
		{
			item.SetParent(this);
			Children.Add(item);
		}

		public void Clear ( )
		{
			foreach (var item in Children)
			{
				item.SetParent(null);
			}
			Children.Clear();
		}

		public bool Contains ( IExpressionUIState item )
		{
			return Children.Contains(item);
		}

		public void CopyTo ( IExpressionUIState[] array, int arrayIndex )
		{
			Children.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// The parent is cleared only when the item is present, so removing an absent item leaves
		/// its parent alone.
		/// </summary>
		public bool Remove ( IExpressionUIState item )
		{
			if (Children.Contains(item))
			{
				item.SetParent(null);
			}
			return Children.Remove(item);
		}

		public int Count
		{
			get
			{
				return Children.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public IEnumerator<IExpressionUIState> GetEnumerator ( )
		{
			return Children.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ( )
		{
			return Children.GetEnumerator();
		}

		public override string ToShortString ( )
		{
			return "List" + ObjectNamer.NameIndexOfObject(this);
		}

		/// <summary>
		/// Returns the backing field itself, so the result is null for a list built with the empty
		/// constructor that has never touched Children.
		/// </summary>
		public override IEnumerable<object> GetTreeDescriptionChildren ( )
		{
			return _Children;
		}
	}
}
