/*
 * Root element with no parent that holds the content and at most one modal overlay. ShowModal
 * frames the modal using the style and wraps it in a dimming element when the style is dimmed. It
 * then lays the modal out, adds it as a native child and stores it as Overlay. While an overlay is
 * showing, ShowModal returns null and does nothing; RemoveModalChild undoes it. ReLayout moves the
 * content by the position change and reframes any overlay from the stored modal rect.
 */
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	public class WindowElement : WrapperElement<IElement>
	{
		public WindowElement() : base(null, Funcs.NullElement(), Funcs.NullElement())
		{
		}

		public override bool ExpectsParent() => false;

		public override IElement Content
		{
			get => base.Content;
			set
			{
				if (base.Content != value)
				{
					base.Content = value;
					if (value != null)
					{
						// The window's background follows the new content; setting null keeps the
						// old colour.
						this.SetBackgroundColor(value.GetBackgroundColor());
					}
				}
			}
		}

		void ArrangeModal(IElement coreModal, System.Drawing.RectangleF fromRect)
		{
			if (coreModal != null)
			{
				var coreModalMeasured = coreModal.Measured;
				// An exact size match only arranges; otherwise Layout is called on the full rect.
				if (coreModalMeasured == fromRect.Size)
				{
					coreModal.Arrange(fromRect);
				}
				else
				{
					coreModal.Layout(fromRect);
				}
			}
		}

		/// <summary>
		/// The rect chosen when the modal was first shown, kept so ReLayout can pass it to
		/// OverlayFrame.
		/// </summary>
		System.Drawing.RectangleF OverlayFromRect { get; set; }

		public IElement ShowModal(IElement coreModal, ModalStyle style)
		{
			IElement newOverlay = null;
			var theOverlay = this.Overlay;
			if (theOverlay == null)
			{
				var arranged = this.Arranged;
				System.Drawing.SizeF mySizeAvailable = arranged.Size;
				System.Drawing.RectangleF firstModalRect = style.GetModalFrame(mySizeAvailable, coreModal);
				OverlayFromRect = firstModalRect;
				if (style.Dimmed())
				{
					newOverlay = new DimmingElement(this, coreModal);
				}
				else
				{
					newOverlay = coreModal;
				}
				this.ArrangeModal(newOverlay, firstModalRect);
				this.AddNativeChild(newOverlay);
				this.Overlay = newOverlay;
			}

			return newOverlay;
		}

		public bool RemoveModalChild()
		{
			bool didRemove = false;

			var myOverlay = this.Overlay;

			if (null != myOverlay)
			{
				var container = this.GetNativeElement() as INativeContainerElement;
				if (null != container)
				{
					container.RemoveNativeChild(myOverlay);
					didRemove = true;
				}
				// Overlay is cleared even when there is no native container; in that case nothing
				// is removed natively and false is returned.
				this.Overlay = null;
			}

			return didRemove;
		}

		public override void SetDisplayMode(System.Drawing.SizeF size)
		{
			var theContent = Content;
			if(theContent != null)
			{
			theContent.SetDisplayMode(size);
			}
		}

		public override void ReLayout(System.Drawing.RectangleF newArranged, bool setDisplayMode, InvalidationType invalidate, System.Drawing.PointF externalDXY = default(System.Drawing.PointF))
		{
			// Does nothing until a native element exists.
			if(this.GetNativeElement() != null)
			{

				var side = this.Arranged;
				// Shift of the window's origin plus the passed offset. Moving from (0,0) to (5,10)
				// with externalDXY (1,1) gives (6,11), which is passed to the content.
				var difference = newArranged.Location.Minus(side.Location).Plus(externalDXY);
				var theContentElement = GetContentElement();
				// Measured and Arranged are taken straight from the new rect; no measure pass runs
				// here.
				this.Measured = newArranged.Size;
				this.Arranged = newArranged;
				theContentElement.ReLayout(newArranged.Size, setDisplayMode, invalidate, difference);
				var theOverlay = Overlay;
				if (null != theOverlay)
				{
					var fromRect = OverlayFromRect;
					System.Drawing.RectangleF overlayFrame = this.OverlayFrame(this.GetArranged().Size, fromRect);
					
					theOverlay.ReLayout(overlayFrame,  setDisplayMode, invalidate, externalDXY );
				}
				this.Invalidate(invalidate);
			}
		}

		public override void Measure(System.Drawing.SizeF available)
		{
			// The window claims all of the available size, whatever its children need.
			this.Measured = available;

			MeasureChildren(available);
		}
	}
}
