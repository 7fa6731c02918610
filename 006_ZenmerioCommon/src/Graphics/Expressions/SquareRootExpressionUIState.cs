/*
 * Square-root node: a root-sign symbol serves as the nailable root, and one nailed child holds the
 * content under it. The constructor gives that inner nailed child a stylesheet that scales by 0.9
 * from its ancestors. Copy text and debug text wrap the content in sqrt(...).
 */
#region

using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class SquareRootExpressionUIState : NailableExpressionUIState
	{
		/// <summary>
		/// The first nailed child, which the constructor sets to the wrapper it was given.
		/// </summary>
		public NailedExpressionUIState Inner => GetRootChildren().SafeFirstOrDefault();

		public SquareRootExpressionUIState(NailedExpressionUIState inner)
			: base(new SquareRootSymbolExpressionUIState(),
				new List<NailedExpressionUIState> { inner })
		{
			IStyleSheet ss = new AncestorScalingStyleSheet(0.9f);
			inner.SetStyleSheet(ss);
		}

		#region Container Functions

		public override IEnumerable<IExpressionUIState> GetChildren()
		{
			return base.GetChildren();
		}

		#endregion Container Functions

		#region Variants

		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			// Hands the existing inner wrapper to the new node, whose constructor makes the new
			// node its parent and sets the wrapper's stylesheet again.
			var result = new SquareRootExpressionUIState(Inner);
			return result;
		}

		public override string CopyText()
		{
			var result = "sqrt(" +
			             Inner.CopyText() +
			             ")";
			return result;
		}

		public override string ToDebugString()
		{
			var result = "sqrt(" +
			             Inner.ToDebugString() +
			             ")";
			return result;
		}

		public override string GetLocalBriefDescriptor()
		{
			return "q";
		}

		public override void AcceptNailableVisitor(NailableExpressionUIStateVisitor visitor)
		{
			visitor.Visit(this);
		}

		#endregion Variants
	}
}
