/*
 * Wraps one grid of cells as a matrix expression state whose StateType is Matrix. The grid becomes
 * a child of this state through the ContentState setter. Copy text and debug text come from that
 * grid. Cloning builds a new grid from the existing one, which deep-copies its cells. Drawing and
 * measuring go to the drawer that the FamilyDrawer picks for this state.
 */
using Zenmerio.Common.Debugging;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.Expressions
{
    public class MatrixExpressionUIState : AbstractExpressionUIState
    {

		private ConcreteExpressionUIStateGrid _ContentState { get; set; }
		/// <summary>
		/// The setter does nothing when given the grid already held. Otherwise it makes this state
		/// the grid's parent and then stores the grid.
		/// </summary>
		public ConcreteExpressionUIStateGrid ContentState
		{
			get
			{
				return _ContentState;
			}
			set
			{
				if (value != _ContentState)
				{
					value.SetParent(this);
					_ContentState = value;
				}
			}
		}

		public MatrixExpressionUIState ( ConcreteExpressionUIStateGrid content )
		{
			this.ContentState = content;
		}

        /// <summary>
        /// The grid is the only child.
        /// </summary>
        public override IEnumerable<IExpressionUIState> GetChildren ( )
        {
			yield return ContentState;
        }

        /// <summary>
        /// The grid's copy constructor clones every cell, so the new matrix shares no cells with
        /// the existing one.
        /// </summary>
        public MatrixExpressionUIState ( MatrixExpressionUIState existing ) : this(new
            ConcreteExpressionUIStateGrid(existing.ContentState))
        {
            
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


		public override AbstractExpressionUIState CloneExpressionUIState ( )
        {
            return new MatrixExpressionUIState(this);
        }

        /// <summary>
        /// Always throws BreakingException, so callers must not ask a matrix for its editing child.
        /// </summary>
        public override IExpressionUIState GetEditingChild ( )
        {
            throw new BreakingException();
        }

        public override string CopyText ( )
        {
            return this.ContentState.CopyText();
        }

        public override string ToDebugString ( )
        {
            return ContentState.ToDebugString();
        }

        public override string GetLocalBriefDescriptor ( )
        {
            return "Matrix";
        }

        public override string ToShortString ( )
        {
            return "Matrix";
        }

		/// <summary>
		/// The tree description lists no children, although GetChildren yields the content grid.
		/// </summary>
		public override IEnumerable<object> GetTreeDescriptionChildren ( )
		{
			yield break;
		}

		public override ExpressionUIStateType StateType
        {
            get
            {
                return ExpressionUIStateType.Matrix;
            }
        }

    }
}
