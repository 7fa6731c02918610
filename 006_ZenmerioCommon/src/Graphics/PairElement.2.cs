/*
 * Element holding an optional background and an optional foreground child that share one area. Its
 * measured size combines the two children's measured sizes with Union. Both children are arranged
 * by default into a frame covering the whole assigned size. Subclasses can move either child by
 * overriding its frame method.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	public class PairElement<TForeground,TBackground> : Element
	where TForeground : IElement
	where TBackground : IElement
	{
		public PairElement(TForeground foreground, TBackground background)
		{
			this.Foreground = foreground;
			this.Background = background;
		}
		
		public TForeground Foreground
		{
			get;
			set;
		}

		public TBackground Background
		{
			get;
			set;
		}
		
		/// <summary>
		/// Background is listed before foreground, and a null child is left out, so the list holds
		/// zero, one or two entries.
		/// </summary>
		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var foreground = (IElement)Foreground; // Local variable for performance
			var background = (IElement)Background; // Local variable for performance
			var children = new List<IElement>();
			if (background != null) children.Add(background);
			if (foreground != null) children.Add(foreground);
			return children;
		}
		
		/// <summary>
		/// MeasureChildren runs first so each child's Measured is current; a missing child counts
		/// as a zero size in the union.
		/// </summary>
		public override SizeL DoUnadjustedMeasure(SizeF available)
		{
			MeasureChildren(available);
			bool isFgn = Foreground != null;
			bool isBgn = Background != null;
			SizeF f = isFgn ? Foreground.Measured : new SizeF();
			SizeF b = isBgn ? Background.Measured : new SizeF();
			SizeF u = f.Union(b);
			SizeL result = new SizeL(u);
			return result;
		}
		
		/// <summary>
		/// Both frames default to a rectangle of the assigned size; overriding one of them places
		/// that child differently without touching the other.
		/// </summary>
		protected virtual RectangleF ForegroundFrame(SizeF assigned)
		{
			RectangleF result = assigned.ToRectangleF();
			return result;
		}

		protected virtual RectangleF BackgroundFrame(SizeF assigned)
		{
			RectangleF result = assigned.ToRectangleF();
			return result;
		}
		
		protected virtual void ArrangeForeground(SizeF assigned)
		{
			var foreground = (IElement)Foreground; // Local variable for performance
			if (foreground != null)
			{
				RectangleF frame = ForegroundFrame(assigned);
				if (frame.Y < 0) frame = ForegroundFrame(assigned);
				foreground.Arrange(frame);
			}
		}
		
		protected virtual void ArrangeBackground(SizeF assigned)
		{
			var background = (IElement)Background; // Local variable for performance
			if (background != null)
			{
				RectangleF frame = BackgroundFrame (assigned);
				background.Arrange(frame);
			}
		}
		
		/// <summary>
		/// The foreground is arranged before the background, which is the reverse of the children
		/// order.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			ArrangeForeground(assigned);
			ArrangeBackground(assigned);
		}
		
		public override void Arrange(RectangleF assigned)
		{
			base.Arrange(assigned);
		}
	}
}
