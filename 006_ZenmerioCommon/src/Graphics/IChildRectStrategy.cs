using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// From the composition over inheritance school, implementers of this interface implement a method of determing the arranged space for a child element based on the size that a parent determines it wants for this child.
	/// </summary>
	public interface IChildRectStrategy
	{
		/// <summary>
		/// Example: centring a 50x20 child in a 100x100 parent gives the rect (25,40,50,20).
		/// </summary>
		RectangleF GetChildRect(RectangleF parentRect, SizeF childSize);
	}
}
