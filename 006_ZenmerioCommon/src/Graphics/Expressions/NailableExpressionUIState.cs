/*
 * Base for nodes built from one root state plus nailed children placed relative to it. The root is
 * kept apart from _Children, and both the Root setter and the constructor make this node the
 * parent of the root and of each child. GetChildren yields the root first, then the nailed
 * children. Measuring starts from the root's size and unions in each child's rectangle as placed
 * by its measure nail, while drawing and drawing bounds are left to drawers.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Nailing;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public abstract class NailableExpressionUIState : AbstractExpressionUIState
	{
		//We do not add the root to Children to avoid creation of utility methods to handle root
		protected List<NailedExpressionUIState> _Children { get; set; } = new List<NailedExpressionUIState>();

		private IExpressionUIState _Root;

		#region Constructors

		protected NailableExpressionUIState()
		{
		}

		public override IEnumerable<object> GetTreeDescriptionChildren()
		{
			yield return Root;
			foreach (var child in _Children)
			{
				yield return child;
			}
		}

		#endregion Constructors

		public override string ToShortString()
		{
			return "Nailable";
		}

		public override bool GetEditing()
		{
			return false;
		}

		public override IExpressionUIState GetEditingChild()
		{
			return null;
		}

		public IExpressionUIState Root
		{
			get { return _Root; }
			set
			{
				// The root's parent is set to this node before the root is stored.
				value.SafeSetParent(this);
				_Root = value;
			}
		}

		public IEnumerable<NailedExpressionUIState> GetRootChildren()
		{
			return _Children;
		}

		public override IEnumerable<IExpressionUIState> GetChildren()
		{
			return Enumerables.Prepend<IExpressionUIState>(GetRootChildren(), Root);
		}

		public void AddChild(NailedExpressionUIState child)
		{
			child.SetParent(this);
			_Children.Add(child);
		}

		/// <summary>
		/// The list passed in is kept itself rather than copied, so later AddChild calls add to the
		/// caller's list object.
		/// </summary>
		protected NailableExpressionUIState(
			IExpressionUIState root,
			List<NailedExpressionUIState> children)
		{
			Root = root;
			_Children = children;
			foreach (var child in children)
			{
				child.SetParent(this);
			}
		}

		public abstract void AcceptNailableVisitor(NailableExpressionUIStateVisitor visitor);

		#region Drawing

		public override bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			//drawers handle this.
			return true;
		}

		/// <summary>
		/// Returns the all-zero rectangle at the origin.
		/// </summary>
		public override RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return default(RectangleF);
		}

		/// <summary>
		/// Starts with a rectangle of the root's size. For each nailed child it works out where the
		/// child's padded size lands when its MeasureNail is resolved against that root rectangle,
		/// and unions the result NaN-aware. Only the size of the union is returned, so a child
		/// placed partly above the root adds the part that sticks out to the height.
		/// </summary>
		public override SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
		{
			var rootMeasure = Root.ResolveDoUnadjustedMeasure(available, drawer);
			var result = rootMeasure.ToRectangleF();
			foreach (var child in GetRootChildren())
			{
				var childCenter = child.MeasureNail;
				var childSize = child.ResolveDoMeasureIncludingPadding(available, drawer);
				var rectFromNail = rootMeasure.ToRectangleF()
					.ResolveNail(child, childCenter, childSize, this);

				result = RectangleFAdditions.UnionNanAware(result, rectFromNail);
			}

			return result.Size;
		}

		public override ExpressionUIStateType StateType
		{
			get { return ExpressionUIStateType.Nailable; }
		}

		#endregion Drawing
	}
}
