/*
 * Plain store for style values: every getter returns whatever its setter last stored, ignoring
 * target, provider and scale. Nullable values that were never set stay null, which the chain and
 * parent-walk lookups treat as unset and pass over.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	class MutableStyleSheet : StyleSheet, IMutableStyleSheet
	{
		public MutableStyleSheet()
		{
		}

		/// <summary>
		/// Returning true lets GetMutableStyleSheet hand this sheet out for writing directly
		/// instead of wrapping it.
		/// </summary>
		public override bool IsMutable()
		{
			return true;
		}

		private ThicknessF PaddingQ { get; set; }
		
		private Color? BackgroundColorQ { get; set; }

		private Color? TextColorQ { get; set; }

		private Color? GhostedTextColorQ { get; set; }

		/// <summary>
		/// Unset ghosted text stays null rather than the empty string StyleSheet returns by
		/// default, so GetGhostedTextViaSS keeps searching the parents.
		/// </summary>
		private string GhostedText { get; set; }

		private CommonFont Font { get; set; }

		private HorizontalAlignmentEnum? HorizontalAlignmentQ { get; set; }

		private VerticalAlignmentEnum? VerticalAlignmentQ { get; set; }

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			return PaddingQ;
		}

		public override Color? GetBackgroundColorQ(IStylable target, IStylable provider)
		{
			return BackgroundColorQ;
		}

		public override Color? GetTextColorQ(IStylable target, IStylable provider)
		{
			return TextColorQ;
		}

		/// <summary>
		/// The scale argument is dropped; the stored font is returned as it was set.
		/// </summary>
		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return Font;
		}

		public override string GetGhostedText(IStylable target, IStylable provider)
		{
			return GhostedText;
		}

		public override Color? GetGhostedTextColorQ(IStylable target, IStylable provider)
		{
			return GhostedTextColorQ;
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentQ;
		}

		public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
		{
			return VerticalAlignmentQ;
		}

		public void SetPaddingQ(ThicknessF value)
		{
			PaddingQ = value;
		}

		public void SetGhostedText(string value)
		{
			GhostedText = value;
		}

		public void SetGhostedTextColor(Color? value)
		{
			GhostedTextColorQ = value;
		}

		public void SetHorizontalAlignmentQ(HorizontalAlignmentEnum? value)
		{
			HorizontalAlignmentQ = value;
		}

		public void SetVerticalAlignQ(VerticalAlignmentEnum? value)
		{
			VerticalAlignmentQ = value;
		}

		public void SetFont(CommonFont value)
		{
			Font = value;
		}

		public void SetTextColor(Color? value)
		{
			TextColorQ = value;
		}

		/// <summary>
		/// Passing null makes this sheet count as unset for this color again.
		/// </summary>
		public void SetBackgroundColorQ(Color? value)
		{
			BackgroundColorQ = value;
		}
	}
}
