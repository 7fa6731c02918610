/*
 * Fraction node: a horizontal line serves as the nailable root, and the numerator and denominator
 * are its two nailed children at index 0 and 1. The constructor gives the fraction a stylesheet
 * that scales by 0.9 from its ancestors. Copy text and debug text flatten the fraction into slash
 * form. GetChildren lists only the numerator and denominator, leaving out the line, and visitors
 * are sent to their fraction overload.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Debugging;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public class FractionExpressionUIState : NailableExpressionUIState
	{
		public FractionExpressionUIState(NailedExpressionUIState numerator,
			NailedExpressionUIState denominator) : base(new HorizontalLineExpressionUIState(),
			new List<NailedExpressionUIState> {numerator, denominator})
		{
			// The 0.9 scaling sheet is set on the fraction node itself, while square root and
			// superscript set theirs on the inner nailed child.
			IStyleSheet ss = new AncestorScalingStyleSheet(0.9f);
			SetStyleSheet(ss);
		}

		public NailedExpressionUIState Numerator()
		{
			return _Children[0];
		}

		public NailedExpressionUIState Denominator()
		{
			return _Children[1];
		}

		public override AbstractExpressionUIState CloneExpressionUIState()
		{
			// The clone gets its own copies of the child nodes; the constructor then makes the clone
			// their parent.
			return new FractionExpressionUIState(
				(NailedExpressionUIState) Numerator().CloneExpressionUIState(),
				(NailedExpressionUIState) Denominator().CloneExpressionUIState());
		}

		public override string GetLocalBriefDescriptor()
		{
			return "_";
		}

		public override string CopyText()
		{
			// Each part is wrapped in brackets, so "1+2" over "3" copies as "(1+2)/(3)".
			return "(" + Numerator().CopyText() + ")/(" + Denominator().CopyText() + ")";
		}

		public override string ToDebugString()
		{
			// Unlike CopyText, no brackets are added here, so the two parts' debug strings are
			// joined directly around the slash.
			return Numerator().ToDebugString() + "/" + Denominator().ToDebugString();
		}

		#region Container Functions

		/// <summary>
		/// Replaces the base list of root plus children, so the horizontal line is skipped by
		/// editing walks and by the brief descriptor.
		/// </summary>
		public override IEnumerable<IExpressionUIState> GetChildren()
		{
			yield return Numerator();
			yield return Denominator();
		}

		public override bool IsFractionEUIState()
		{
			return true;
		}

		#endregion Container Functions

		//--------------------------------------------Drawer---------------------------------------------------

		#region Drawing

		public override void AcceptNailableVisitor(NailableExpressionUIStateVisitor visitor)
		{
			visitor.Visit(this);
		}
		#endregion

		public override string ToShortString()
		{
			return "Fraction";
		}

		public override SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize)
		{
			return base.ResolveRemeasure(initialMeasuredSize, containerArrangingSize);
		}
	}
}
