using System;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Common.Graphics.Expressions {
	//in theory this code could be calculated somewhere, but it is kind of complicated
	//so I'm just saving time by having it here.
	internal class MinAscentGettingEuiStateVisitor : NailableExpressionUIStateVisitor {
		private Func<ExpressionNodeElement, float> _Result;

		/// <summary>
		/// Holds the measure picked by the last Visit call; it is null until the state has accepted
		/// this visitor.
		/// </summary>
		public Func<ExpressionNodeElement, float> GetResult() {
			return _Result;
		}
		
		//this should be exposed on GenericIndirectDecorationExpressionUIState under the name GetMinAscent
		//but is done here with a NailableExpressionUIStateVisitor (which is being replaced by a more generic IExpressionUIStateVisitor)
		//for the sake of speed.
		public static float GetMinAscent(ExpressionNodeElement e) {
			// The state picks which Visit overload runs, so one visitor is made per call and its
			// lambda is applied to the same element.
			var state = e.NailableExpressionUIState;
			MinAscentGettingEuiStateVisitor visitor = new MinAscentGettingEuiStateVisitor();
			state.AcceptNailableVisitor(visitor);
			return visitor.GetResult()(e);
		}
		
		/// <summary>
		/// Adds the child's offset so the child's own minimum ascent is moved into this element's
		/// coordinates.
		/// </summary>
		float GetMinAscentViaChild(ExpressionNodeElement e, IExpressionElement child) {
			//I took the sign off the min descent for minascent.
			return ((IGetMinAscent)child).GetMinAscent() + child.Arranged.Y;
		}
		
		float GetMinAscentViaRootChild(ExpressionNodeElement e, int index) {
			var child = e.RootChildren[index];
			return GetMinAscentViaChild(e,child);
		}
		
		float GetMinAscentViaRoot(ExpressionNodeElement e) {
			return ((IGetMinAscent)e.Root).GetMinAscent() + e.Root.Arranged.Y;
		}
		
		/// <summary>
		/// Fraction ascent is the root's top plus 0.56 of the point size; at 20 pt with the root at
		/// 4 that gives 4 + 11.2 = 15.2.
		/// </summary>
		public override void Visit(FractionExpressionUIState state) {
			_Result = e => {
				var rootBasis = e.Root.Arranged.Y;
				var pointSize = e.GetFontViaSS().GetPointSize();
				return rootBasis + pointSize * 0.56F;
			};
		}
		
		/// <summary>
		/// Only root child 0 is used, so a square root needs at least one root child.
		/// </summary>
		public override void Visit(SquareRootExpressionUIState state) {
			_Result = e => {
				return GetMinAscentViaRootChild(e, 0);
			};
		}
		
				
		public override void Visit(SuperscriptExpressionUIState state) {
			_Result = e => {
				return GetMinAscentViaRoot(e);
			};
		}
		
	}//end class MinAscentGettingEuiStateVisitor

}//end namespace Zenmerio.Common.Graphics.Expressions
