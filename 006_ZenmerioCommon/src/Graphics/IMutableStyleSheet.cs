/*
 * Writable style sheet: setters for padding, ghosted text and its color, both alignments, font,
 * text color and background color, the Q-suffixed ones mirroring IStyleSheet's Q getters.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface IMutableStyleSheet : IStyleSheet
	{
		void SetPaddingQ(ThicknessF value);
		void SetGhostedText(string value);
		void SetGhostedTextColor(Color? value);
		void SetHorizontalAlignmentQ(HorizontalAlignmentEnum? value);
		void SetVerticalAlignQ(VerticalAlignmentEnum? value);
		void SetFont(CommonFont value);
		void SetTextColor(Color? value);
		void SetBackgroundColorQ(Color? value);
	}
}
