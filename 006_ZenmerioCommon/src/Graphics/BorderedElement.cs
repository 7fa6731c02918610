/*
 * Element subclass that stores its padding in an overridable Padding property and shifts child
 * frames by the value of DXY(). Default children are arranged first and shifted afterwards by
 * AdjustChildFrames, while other children are shifted as they are arranged. Drawing is wrapped in
 * a padding adjustment that RestoreDrawingPosition ends by popping a transform.
 */
using Zenmerio.Common.Debugging;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	public class BorderedElement : Element
	{
		public virtual ThicknessF Padding { get; set; }

		#region Padding

		/// <summary>
		/// Both accessors go through the virtual Padding property, so a subclass that overrides
		/// Padding changes what layout code reads and writes through GetPadding and SetPadding.
		/// </summary>
		public override ThicknessF GetPadding()
		{
			return this.Padding;
		}

		public override void SetPadding(ThicknessF value)
		{
			this.Padding = value;
		}

		#endregion

		/// <summary>
		/// Child frames are given relative to the content area and shifted by this element's
		/// offset; default children are left unshifted, as AdjustChildFrames shifts them later.
		/// </summary>
		protected void ArrangeChild(IElement child, RectangleF unadjustedChildFrame)
		{
			PointF parentOffset = this.GetDefaultChildren().Contains(child) ? PointF.Empty : this.DXY();
			RectangleF childFrame =
				RectangleFAdditions.Plus(unadjustedChildFrame, parentOffset);

			child.Arrange(childFrame);
		}

		protected override void AdjustChildFrames()
		{
			// Element.ArrangeChildrenIfPossible runs this right after UnadjustedArrangeChildren,
			// so default children get the DXY() shift here that ArrangeChild leaves out for them.
			PointF parentOffset = this.DXY();
			foreach (IElement child in this.GetDefaultChildren())
			{
				child.TranslateArranged(parentOffset);
			}
		}

		protected override void AdjustDrawingPosition(GraphicsContext g)
		{
			this.AdjustDrawingPositionForPadding(g);
		}

		protected override void RestoreDrawingPosition(GraphicsContext g)
		{
			// Element.Draw calls this right after LocalDraw, so one transform is popped off the
			// context for each draw.
			g.PopTransform();
		}

		// for cloning differently
		public BorderedElement(IElement parent, BorderedElement other)
		: base(parent, other)
		{
			// Copied through the virtual getter and setter, so a subclass overriding Padding on
			// either side takes part in cloning.
			ThicknessF otherPadding = other.GetPadding();
			this.SetPadding(otherPadding);
		}

		public BorderedElement(IElement parent) : base(parent)
		{ }

		/// <summary>
		/// No parent reference is given; GetParent returns null until SetParentReference is called.
		/// </summary>
		protected BorderedElement() : base(null)
		{ }
	}
}
