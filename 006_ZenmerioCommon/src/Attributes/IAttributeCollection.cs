using System.Collections;
using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// An object with layout and display attributes (tokens, expressions, attributed strings), kept
	/// in an AttributeCollection that exists only once something is set.
	/// </summary>
	public interface IAttributeCollection
	{
		/// <summary>
		/// With false, null while nothing is set.
		/// </summary>
		AttributeCollection GetAttributes(bool createIfNull);

		/// <summary>
		/// Null drops the attributes; otherwise the given ones are copied in.
		/// </summary>
		void SetAttributes(AttributeCollection attributes);

		RectangleF Location { get; set; }
		HorizontalAlignmentEnum? HorizontalAlignmentQ { get; set; }
		VerticalAlignmentEnum? VerticalAlignmentQ { get; set; }
		BitArray Underline { get; set; }
		string AccessibilityLabel { get; set; }
		string GhostedText { get; set; }
		string AttributeDisplayString { get; set; }
		float MaxWidth { get; set; }
		IGetFunctionName OutputForm { get; set; }
	}
}
