/*
 * Superscript node: the base expression is the nailable root and the exponent is the single nailed
 * child. The constructor gives the exponent a stylesheet that scales by 0.7 from its ancestors.
 * Copy text and debug text join the base and the exponent with a caret.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class SuperscriptExpressionUIState : NailableExpressionUIState
	{
		#region Client Area

		public SuperscriptExpressionUIState(IExpressionUIState root,
			NailedExpressionUIState superscript) : base(root,
			new List<NailedExpressionUIState> { superscript })
		{
			IStyleSheet ss = new AncestorScalingStyleSheet(0.7f);
			superscript.SetStyleSheet(ss);
		}

		public IExpressionUIState Superscript()
		{
			return GetRootChildren().FirstOrDefault();
		}

		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			// Passes the current root and superscript objects, so the constructor makes the new
			// node their parent.
			return new SuperscriptExpressionUIState(Root, GetRootChildren().First());
		}

		public override string CopyText()
		{
			// No brackets are added: a base that copies as "x" and an exponent that copies as "2"
			// give "x^2".
			return Root.CopyText() +
			       "^" +
			       Superscript().CopyText();
		}


		public override string GetLocalBriefDescriptor()
		{
			return "^";
		}

		public override string ToDebugString()
		{
			return Root.ToDebugString() +
			       "^" +
			       Superscript().ToDebugString();
		}

		public override void AcceptNailableVisitor(NailableExpressionUIStateVisitor visitor)
		{
			visitor.Visit(this);
		}

		#endregion Drawing
	}
}
