using System.Linq;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;

using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Expressions
{
	/* In this factory class, the result is effectively "passed up" instead of "down" as in a visitor.
	 * 
	 * Anticipate that we may only be handling cases with a limited size.  However, this interface will keep it general.
	 * */
	internal class MatrixExpressionUIStateFactory : ExpressionUIStateFactory<ConcreteExpressionUIStateGrid>
	{
		public MatrixExpressionUIStateFactory()
		{
		}

		/// <summary>
		/// Builds one row of cells per inner list and one cell per scalar in that row. The result
		/// is null when the token is not an expression, has no rows, has a nested list inside a
		/// row, or has a cell the text factory rejects.
		/// </summary>
		public override ConcreteExpressionUIStateGrid SpecificFromToken (ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null, ConcreteExpressionUIStateGrid recycleMe = null)
		{
			var asExpr = token as TokenExpression;
			ConcreteExpressionUIStateGrid ret = null;
			if (asExpr != null) {
				var fact = ExpressionUIStateFactories.Text;
				var rows = asExpr.UnwrappedFromList ();
				var height = 0;
				var ok = false;
				List<List<AbstractExpressionUIState>> stateRows = null;
				if (!rows.IsNullOrEmpty()) {
					ok = true;
					var first = true;
					stateRows = new List<List<AbstractExpressionUIState>> ();
					foreach (var row in rows) {
						//OK, so we haven't unwrapped the row here.
						//At this point in the cycle, the row can be anything; we then have to verify that it's a list of all scalars.
						var scalarArgumentsProvisional = row.UnwrappedFromList ();
						var scalarStateRow = new List<AbstractExpressionUIState> ();
					
						// The row is added before it is filled, so a row with no entries still
						// gives an empty grid row.
						stateRows.Add (scalarStateRow);
						var scalarArgumentsEnumerable = scalarArgumentsProvisional as TokenExpression[] ?? scalarArgumentsProvisional.ToArray ();
						var scalarArguments = scalarArgumentsEnumerable.ToList ();
						if (first) {
							// Only the first row's count is kept, and rows of other lengths are
							// not rejected here.
							height = scalarArguments.Count;
						}
						foreach (var scalarArgument in scalarArguments) {
							var cursorLogicalIndex = scalarArgument.GetCursorLogicalIndexOrMinus1();
							// Only the cell that holds the cursor is built in editing mode; every
							// other cell gets index 0.
							var withCursor = cursorLogicalIndex != -1;
							if (scalarArgument.IsListExpression()) {
								// A list nested inside a row gives up on the whole grid at once.
								return null;
							}
							var scalarState = fact.SpecificFromToken (scalarArgument, withCursor, cursorLogicalIndex == -1 ? 0 : cursorLogicalIndex) ;
							if (scalarState == null) {
								ok = false;
								break;
							}
							scalarStateRow.Add (scalarState);
						}
						if (!ok) {
							break;
						}
					}
				}
				if (ok) {
					ret = new ConcreteExpressionUIStateGrid(stateRows);
				}
			}
			return ret;
		}
	}
}
