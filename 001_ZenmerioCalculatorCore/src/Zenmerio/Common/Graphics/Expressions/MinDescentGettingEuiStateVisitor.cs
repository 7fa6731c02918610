using System;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Common.Graphics.Expressions {
	//in theory this code could be calculated somewhere, but it is kind of complicated
	//so I'm just saving time by having it here.
	internal class MinDescentGettingEuiStateVisitor : NailableExpressionUIStateVisitor {
		private Func<ExpressionNodeElement, float> _Result;

		/// <summary>
		/// Holds the measure picked by the last Visit call; it is null until the state has accepted
		/// this visitor.
		/// </summary>
		public Func<ExpressionNodeElement, float> GetResult() {
			return _Result;
		}
		
		//this should be exposed on GenericIndirectDecorationExpressionUIState under the name GetMinDescent
		//but is done here with a NailableExpressionUIStateVisitor (which is being replaced by a more generic IExpressionUIStateVisitor)
		//for the sake of speed.
		public static float GetMinDescent(ExpressionNodeElement e) {
			// The state picks which Visit overload runs, so one visitor is made per call and its
			// lambda is applied to the same element.
			var state = e.NailableExpressionUIState;
			MinDescentGettingEuiStateVisitor visitor = new MinDescentGettingEuiStateVisitor();
			state.AcceptNailableVisitor(visitor);
			return visitor.GetResult()(e);
		}
		
		float GetMinDescentViaChild(ExpressionNodeElement e, IExpressionElement child) {
			// Adds the space between the child's bottom and this element's bottom; height 30 with
			// child bottom 24 and child descent 2 gives 8.
			return ((IGetMinDescent)child).GetMinDescent() + e.Arranged.Height - child.Arranged.Bottom;
		}
		
		float GetMinDescentViaRootChild(ExpressionNodeElement e, int index) {
			var child = e.RootChildren[index];
			return GetMinDescentViaChild(e, child);
		}
		
		float GetMinDescentViaRoot(ExpressionNodeElement e) {
			return ((IGetMinDescent)e.Root).GetMinDescent() + e.Arranged.Height - e.Root.Arranged.Bottom;
		}
		
		/// <summary>
		/// Fraction descent is the space under the root less 0.56 of the point size; height 40,
		/// root bottom 30 and 20 pt give 10 - 11.2 = -1.2.
		/// </summary>
		public override void Visit(FractionExpressionUIState state) {
			_Result = e => {
				var rootDescent = e.Arranged.Height - e.Root.Arranged.Bottom;
				var pointSize = e.GetFontViaSS().GetPointSize();
				return rootDescent - pointSize * 0.56F;
			};
		}
		
		/// <summary>
		/// Only root child 0 is used, so a square root needs at least one root child.
		/// </summary>
		public override void Visit(SquareRootExpressionUIState state) {
			_Result = e => {
				return GetMinDescentViaRootChild(e, 0);
			};
		}
		
		public override void Visit(SuperscriptExpressionUIState state) {
			_Result = e => {
				return GetMinDescentViaRoot(e);
			};
		}
		
	}//end class MinDescentGettingEuiStateVisitor

}//end namespace Zenmerio.Common.Graphics.Expressions
