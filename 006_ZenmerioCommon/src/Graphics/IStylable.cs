namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Something whose styles (font, colors, alignment, padding and the like) are chosen from style sheets.
	/// </summary>
	public interface IStylable : IGetParent<IStylable>
	{
		/// <summary>
		/// Return true iff this thingy represents text, which includes Text elements and TextInput elements.
		/// </summary>
		bool IsText();

		/// <summary>
		/// Set the style sheet that should be checked first when querying this object for values like font to use, color to use, etc.
		/// </summary>
		/// <param name="sheet">Style sheet.</param>
		void SetStyleSheet(IStyleSheet sheet);

		/// <summary>
		/// Returns the first style sheet checked; values missing from it are looked up through the
		/// parent chain.
		/// </summary>
		IStyleSheet GetStyleSheet();
	}
}
