using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Use this interface to hide the underlying mechanism for containing styles in implementations, and how precisely they are combined.
	/// </summary>
	public interface IStyleSheet
	{
		/// <summary>
		/// Get alignment that this stylable should use.
		/// </summary>
		/// <returns>The alignment to use, or null if none is defined.</returns>
		HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider);


        /// <summary>
        /// Get vertical alignment that this stylable should use.
        /// </summary>
        VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider);

		/// <summary>
		/// Get background color for this object
		/// </summary>
		Color? GetBackgroundColorQ(IStylable target, IStylable provider);

		/// <summary>
		/// Get font for this object
		/// </summary>
		CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN);

		/// <summary>
		/// Get text color for this object
		/// </summary>
		Color? GetTextColorQ(IStylable target, IStylable provider);

		/// <summary>
		/// Get precise padding to use, if defined.
		/// </summary>
		ThicknessF GetPaddingQ(IStylable target, IStylable provider);

		/// <summary>
		/// Get the color of ghosted text, like the placeholder of a TextInput
		/// </summary>
		Color? GetGhostedTextColorQ(IStylable target, IStylable provider);

		/// <summary>
		/// Get the ghosted text
		/// </summary>
		string GetGhostedText(IStylable target, IStylable provider);

		/// <summary>
		/// A linear (font size) shrink ratio for single line text that cannot fit in its space, which needs to be communicated to the native element when applying the style sheet.
		/// </summary>
		float GetSingleLineTextShrinkRatio(IStylable target, IStylable provider);

		/// <summary>
		/// Pushes this sheet's values onto the target, including natively backed elements.
		/// </summary>
		void Apply(IStylable target);

		/// <summary>
		/// If false, the sheet is fixed and cannot be cast to IMutableStyleSheet to change it.
		/// </summary>
		bool IsMutable();

		/// <summary>
		/// Return true if this style sheet covers attributes left out by all others.
		/// </summary>
		bool IsLastResort();
	}
}
