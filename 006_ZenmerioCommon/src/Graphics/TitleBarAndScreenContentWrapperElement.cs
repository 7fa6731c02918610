/*
 * Stacks a title bar above a content element. Measuring sizes the bar first and gives the content
 * the full width and whatever height is left. Arranging and relayout place the bar at the top with
 * its measured height and the content directly below, so the bar's measurement must be current
 * before frames are computed. GetOrCreate lets a caller reuse one wrapper while swapping its bar
 * and content.
 */
using System;
using System.Drawing; 
using System.Collections.Generic; 

using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics {
	/// <summary>
	/// Combines a BaseTitleBarElement and a content element into a single composite element that fills the screen.
	/// </summary>
	public class TitleBarAndScreenContentWrapperElement : BorderedElement, IGetContentElement {
		/// <summary>
		/// Backing field for Content; the setter takes care of reparenting.
		/// </summary>
		IElement _Content; 

        public TitleBarAndScreenContentWrapperElement(TitleBarElement bar, IElement content) : base(null) { 
            TitleBar = bar;
            Content = content; 
        }
		
		public TitleBarElement TitleBar {
			get; set; 
		}
		
		public IElement Content {
			get {
				return _Content;
			}
			// Assigning the same reference again does nothing. A different element becomes the
			// content and gets this wrapper as its parent.
			set {
                if (!Object.ReferenceEquals(value, _Content)) {
                    _Content = value; 
                    value.SetParent(this); 
                }
            }
        }
        
        /// <summary>
        /// Example: with 320x480 available and a bar measuring 44 high, the content is measured at
        /// 320x436.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable) {
            // This type is intended to be reusable, so be careful here.
            // The title bar is probably already measured. 
            TitleBarElement bar = TitleBar; 
            bar.Measure(internalAvailable); 
            float barHeight;
            {
                SizeF barMeasured = bar.Measured;
                barHeight = barMeasured.Height; 
            }
            float contentHeight = internalAvailable.Height - barHeight; // May be 0. 
			float contentWidth = internalAvailable.Width; 
			IElement content = this.Content;
            content.Measure(new SizeF(contentWidth, contentHeight));
        }

        /// <summary>
        /// With no wrapper to recycle it builds a new one. Otherwise it puts the new bar and
        /// content into the given wrapper and returns that same instance.
        /// </summary>
        public static TitleBarAndScreenContentWrapperElement GetOrCreate(TitleBarElement bar, IElement content, TitleBarAndScreenContentWrapperElement recycleMe) { 
            if (recycleMe == null) { 
                recycleMe = new TitleBarAndScreenContentWrapperElement(bar, content);
            } else {
                recycleMe.TitleBar = bar;
                recycleMe.Content = content; 
            }
            return recycleMe;
        }

        /// <summary>
        /// Spans the full width at the origin, using the bar's last measured height, so Measure
        /// must have run first.
        /// </summary>
        public RectangleF TitleBarFrame(SizeF internalSize) { 
            float width = internalSize.Width;
            float height = internalSize.Height;
            IElement bar = TitleBar;
            float barHeight = bar.Measured.Height;
            RectangleF frame = new RectangleF(0f, 0f, width, barHeight);

            return frame; 
        }

        /// <summary>
        /// Starts where the bar ends and takes the rest of the height. Example: size 320x480 with a
        /// 44-high bar gives (0, 44, 320, 436).
        /// </summary>
        public RectangleF ContentFrame(SizeF internalSize, RectangleF titleBarFrame) { 
            float barHeight = titleBarFrame.Height;
            float width = internalSize.Width;
            float height = internalSize.Height;
            float contentHeight = (height - barHeight);
            
            RectangleF frame = new RectangleF(0f, barHeight, width, contentHeight);
            
            return frame; 
        }

        /// <summary>
        /// Uses the same frame helpers as ReLayout, so both place the children the same way.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)  {
            IElement content = this.Content;
			IElement bar = TitleBar;
            RectangleF barFrame = this.TitleBarFrame(internalSize);
            RectangleF playFrame = this.ContentFrame(internalSize, barFrame);
			bar.Arrange(barFrame);
			content.Arrange (playFrame);
		}
		
		/// <summary>
		/// Bar first, then content.
		/// </summary>
		protected override IEnumerable<IElement> DoGetDefaultChildren() {
            {
                IElement child1 = TitleBar;
                IElement child2 = Content;
                List<IElement> children = new List<IElement>() { child1, child2 };
                return children; 
            }
		}

        /// <summary>
        /// After the base call only the content gets the display mode; the title bar isn't passed
        /// it here.
        /// </summary>
        public override void SetDisplayMode(SizeF size) {
			base.SetDisplayMode (size);
			IElement child = Content;
			if (child != null) {
				child.SetDisplayMode (size);
			}
		}
        
        public IElement GetContentElement() {
			return Content;
		}

        /// <summary>
        /// Works out how far the wrapper moved, e.g. from (0,0) to (0,20) gives dXY (0,20), and
        /// strips the padding to get the internal size. Both children are laid out again without
        /// invalidating, and then the whole tree is invalidated once with the requested type.
        /// </summary>
        public override void ReLayout(
			RectangleF newArranged, bool setDisplayMode, InvalidationType invalidate, PointF externalDXY = default(PointF)
            ) {
			RectangleF oldArranged = this.Arranged;  
			PointF dXY = newArranged.Location.Minus(oldArranged.Location); 
			SizeF internalAvailable = newArranged.Size.Minus (GetPadding ().LinearSize());
			RectangleF barFrame = TitleBarFrame (internalAvailable);
			RectangleF contentFrame = ContentFrame (internalAvailable, barFrame);
			
			Content?.ReLayout(contentFrame, setDisplayMode, InvalidationType.None, dXY);
            TitleBar?.ReLayout(barFrame, setDisplayMode, InvalidationType.None, dXY);

            // Note: Recursive versions of InvalidateCachedFrames, InvalidateSizes and AdjustSelf are 
            // not called explicitly here because the IElement interface seems to have evolved 
            // to guarantee that the invalidations have already been done at this point. 
            // And the ReLayout routines shouldn't be called unless they are needed. 
            this.InvalidateAllTree(invalidate);

		}

        
		
	}
	
}
