/*
 * Base class for the nodes of an expression display tree. Each node holds a weak link to its
 * parent, set through SetParent, and lists its children through GetChildren, which is empty here
 * and is overridden by containers. The editing, description and scaling helpers walk the tree
 * through these two links. Font, colours, alignment and padding are fetched through the matching
 * ...ViaSS extension call on every read and are not stored. Subclasses supply cloning, the editing
 * child, copy text and descriptors, and the extension class adds a DEBUG-only child walk and a
 * recursive brief descriptor of a subtree.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public abstract class AbstractExpressionUIState : DrawerModel, IExpressionUIState, IGetSetParent<IExpressionUIState>, ISetParent<IExpressionUIState>, IGetParent<IExpressionUIState>, ICopyText, ITreeDescription, IGetExpressionUIState
	{
		public IExpressionUIState GetExpressionUIState()
		{
			return this;
		}

		public IExpressionUIState GetExpressionUIStateParent()
		{
			return GetParent();
		}

		/// <summary>
		/// Held through a WeakReference, so a child's link to its parent does not by itself keep
		/// the parent alive.
		/// </summary>
		private WeakReference<IExpressionUIState> ParentReference { get; set; }

		/// <summary>
		/// Replaces any earlier parent link. The child is not added to any child list here, so
		/// containers call this themselves when they adopt a node, as NailableExpressionUIState
		/// does.
		/// </summary>
		public void SetParent(IExpressionUIState parent)
		{
			ParentReference = new WeakReference<IExpressionUIState>(parent);
		}

		public CommonFont Font => this.GetFontViaSS();
		public Color BackgroundColor => this.GetBackgroundColorViaSS();

		public Color TextColor => this.GetTextColorViaSS();

		public HorizontalAlignmentEnum HorizontalAlignment => this.GetHorizontalAlignmentViaSS();

		public VerticalAlignmentEnum VerticalAlignment => this.GetVerticalAlignmentViaSS();

		public ThicknessF Padding => this.GetPaddingViaSS();

		//---------------------------------------------------------------

		public abstract AbstractExpressionUIState CloneExpressionUIState();

		public virtual bool IsFractionEUIState()
		{
			return false;
		}

		public virtual IExpressionUIState GetParent()
		{
			// This returns null if no parent was ever set: TryGetTarget (WeakReferenceAdditions) takes
			// the null ParentReference.
			return ParentReference.TryGetTarget();
		}

		/// <summary>
		/// The drawer-model parent is the same weak parent that GetParent returns.
		/// </summary>
		public override IDrawerModel GetDrawerModelParent()
		{
			return GetParent();
		}

		public virtual bool GetEditing()
		{
			return false;
		}

		/// <summary>
		/// Returns false here, which BeginEditingAtAnyLevel treats as a signal to try a child
		/// instead.
		/// </summary>
		public virtual bool BeginEditingLocal()
		{
			var result = false;
			return result;
		}
		public virtual bool CanEditLocal()
		{
			return false;
		}

		public virtual void StopEditingLocal()
		{
		}

		/// <summary>
		/// Tries this node first, then each direct child's BeginEditingLocal in order, and stops at
		/// the first that accepts. Only one level down is tried, because children get
		/// BeginEditingLocal rather than this recursive method. The result is false when nothing
		/// accepts, including a node with no children.
		/// </summary>
		public bool BeginEditingAtAnyLevel()
		{
			var result = BeginEditingLocal();
			if (!result)
			{
				foreach (var child in GetChildren())
				{
					result = child.BeginEditingLocal();
					if (result)
					{
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Stops editing on this node before recursing depth-first into every child, so the whole
		/// subtree ends up not editing.
		/// </summary>
		public virtual void StopEditingTree()
		{
			StopEditingLocal();
			foreach (var euis in GetChildren())
			{
				euis.StopEditingTree();
			}
		}

		protected AbstractExpressionUIState(AbstractExpressionUIState otherState)
		{
		}

		IExpressionUIState IExpressionUIState.CloneExpressionUIState()
		{
			return CloneExpressionUIState();
		}

		/// <summary>
		/// Returns a scaled copy: the clone gets the stylesheet that StyleSheets.Magnifying builds
		/// from factor and this node's current stylesheet. This node keeps its old stylesheet.
		/// </summary>
		public IExpressionUIState Scale(float factor)
		{
			var result = CloneExpressionUIState();
			var oldStyleSheet = GetStyleSheet();
			var newStyleSheet = StyleSheets.Magnifying(factor, oldStyleSheet, null);
			result.SetStyleSheet(newStyleSheet);
			return result;
		}

		public override bool IsText()
		{
			return false;
		}

		public virtual bool IsList => false;

		public virtual IEnumerable<IExpressionUIState> GetChildren()
		{
			// ReSharper disable once ArrangeMethodOrOperatorBody
			return Enumerable.Empty<IExpressionUIState>();
		}

		#region Constructors

		protected AbstractExpressionUIState()
		{
		}

		#endregion Constructors

		/// <summary>
		/// True if this node is editing or, depth-first, any descendant is; the search stops at the
		/// first editing node it finds. A childless node whose GetEditing is false gives false.
		/// </summary>
		public virtual bool HasEditingDescendant()
		{
			var result = false;
			if (GetEditing())
			{
				result = true;
			}
			else
			{
				foreach (var euis in GetChildren())
				{
					if (euis.HasEditingDescendant())
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Follows GetEditingChild links down until a node has none and returns that node. It is
		/// this node itself when there is no editing child, so the result is never null.
		/// </summary>
		public IExpressionUIState GetDeepestEditingDescendant()
		{
			var editingChild = GetEditingChild();
			var result = editingChild == null ? this : editingChild.GetDeepestEditingDescendant();
			return result;
		}

		public abstract ExpressionUIStateType StateType { get; }

		public abstract IExpressionUIState GetEditingChild();

		public abstract string CopyText();
		public abstract string ToDebugString();

		/// <summary>
		/// Only a node with no parent, that is where GetParent gives null, reports that it can be
		/// copied.
		/// </summary>
		public bool CanCopy()
		{
			var result = GetParent() == null;
			return result;
		}

		//---------------------------------------------------Drawer--------------------------------------------------------

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}

		public abstract string GetLocalBriefDescriptor();

		public abstract string ToShortString();
		public abstract IEnumerable<object> GetTreeDescriptionChildren();
	}

	public static class AbstractExpressionUIStateAdditions
	{
		//---------------------------------------------------Debugging---------------------------------------------------

		[System.Diagnostics.Conditional("DEBUG")]
		public static void SanityCheckChildParents(this IExpressionUIState state)
		{
			// The Conditional attribute removes calls to this method from builds without DEBUG, so
			// the walk costs nothing there.
			foreach (var l in state.GetChildren())
			{
				l.GetExpressionUIStateParent();
			}
		}

		/// <summary>
		/// Builds the text recursively: the node's own local descriptor, then, if it has children,
		/// each child's full descriptor inside braces. A fraction gives "_{NN}", because its two
		/// nailed children report no children of their own.
		/// </summary>
		public static string GetBriefTreeDescriptor(this IExpressionUIState state)
		{
			var result = state.GetLocalBriefDescriptor();
			var children = state.GetChildren();

			if (!children.IsEmptyEnumerable())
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
}
