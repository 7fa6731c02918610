/*
 * Combines several style sheets into one ordered list and sends every setter to a mutable sheet at
 * the front of that list, creating and inserting one there when none is present. Reads are
 * inherited from GenericChainedStyleSheet.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
	public class ChainedStyleSheet : GenericChainedStyleSheet, IMutableStyleSheet
	{
		public List<IStyleSheet> ChildSheets
		{
			get; set;
		}

		public ChainedStyleSheet(IEnumerable<IStyleSheet> children)
		{
			// ToList builds a new list, so later changes to the passed sequence do not reach this
			// chain.
			ChildSheets = children.ToList();
		}

		public override IEnumerable<IStyleSheet> GetChildSheets()
		{
			return ChildSheets;
		}

		public IMutableStyleSheet GetMutableChild()
		{
			// Any IMutableStyleSheet counts here, including a nested ChainedStyleSheet, which
			// would then receive the write and pass it on to its own first child.
			var recv = GetChildSheets().FirstOrDefault() as IMutableStyleSheet;
			if (recv == null)
			{
				recv = StyleSheets.Mutable();
				ChildSheets.Insert(0, recv);
			}
			return recv;
		}

		public void SetPaddingQ(ThicknessF value)
		{
			GetMutableChild().SetPaddingQ(value);
		}

		public void SetGhostedText(string value)
		{
			GetMutableChild().SetGhostedText(value);
		}

		public void SetGhostedTextColor(System.Drawing.Color? value)
		{
			GetMutableChild().SetGhostedTextColor(value);
		}

		public void SetHorizontalAlignmentQ(HorizontalAlignmentEnum? value)
		{
			GetMutableChild().SetHorizontalAlignmentQ(value);
		}

		public void SetVerticalAlignQ(VerticalAlignmentEnum? value)
		{
			GetMutableChild().SetVerticalAlignQ(value);
		}

		public void SetFont(CommonFont value)
		{
			GetMutableChild().SetFont(value);
		}

		public void SetTextColor(System.Drawing.Color? value)
		{
			GetMutableChild().SetTextColor(value);
		}

		public void SetBackgroundColorQ(System.Drawing.Color? value)
		{
			GetMutableChild().SetBackgroundColorQ(value);
		}
	}
}
