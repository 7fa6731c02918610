using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Something that understands the methods for constructing, measuring, and arranging a graph that represents the tree that depends on it:  children, parents, non-tree referencers. Be careful with interfaces that both inherit from this interface and have a child interface that contains methods specific to parent nodes, because layout methods are indeterminate as to whether they are performed on parents or nodes.
	/// </summary>
	public interface ILayout : IMeasure, IArrange, IClearLayout
	{
		/// <summary>
		/// Layout measures and then arranges within the available rect; HasLayout stays false until
		/// that has happened.
		/// </summary>
		void Layout(RectangleF available);
		SizeF Measured { get; }
		bool HasLayout {get;}
		/// <summary>
		/// These apply the width and height settings such as the min and max limits, without
		/// padding adjustment.
		/// </summary>
		LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth);
		LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight);

		/// <summary>
		/// Clients of a given class (and that class itself too) should only call this function to obtain the padding; subclassees should only call this to get the padding of something else or perform logic with the padding that involves multiple ThicknessF instances at once.
		/// </summary>
		ThicknessF GetPadding();
	}
}
