using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Resources;
using System.Drawing;
using Splat;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
	/// <summary>
	/// Base layout element: measured and arranged sizes are cached until ClearLayout, and the
	/// native view and parent are held only through weak references, so neither is kept alive by
	/// this element.
	/// </summary>
	public class Element : DebugObject, IElement, ILayout, IBindAccessory, IBindSelectItem, ITouchHandler, IGetNativeScrollOffset, IHideSystemKeyboard, IRequestArrangeStrategy, IRequestMeasureStrategy
	{
		public Element()
		{
			Initialize();
		}
		public WeakReference<IElement> ParentReference { get; set; }

		public PointF GetNativeScrollOffset()
		{
			// With no native view, or one without scrolling, the offset is zero.
			return (GetNativeElement() as IGetNativeScrollOffset)?.GetNativeScrollOffset() ?? new PointF();
		}
		public virtual bool TryHideSystemKeyboard()
		{
			var nativeElement = this.GetFocusableNativeElement(autoRegisterMustBeTrue: false);
			var foundNativeElement = nativeElement != null;
			if (foundNativeElement)
				nativeElement.TryHideSystemKeyboard();
			return foundNativeElement;
		}
		#region IElement implementation
		public virtual void Invalidate()
		{
			OnChanged();
		}
		public virtual bool IsNativelySized => false;
		public virtual bool GetCanDraw()
		{
			return false;
		}
		public virtual ElementType GetElementType()
		{
			return ElementType.Plain;
		}
		public virtual ThicknessF GetPadding()
		{
			return new ThicknessF();
		}


		public virtual IElement GetParent()
		{
			IElement parent = null;
			ParentReference?.TryGetTarget(out parent);
			return parent;
		}
		public void SetParent(IElement value)
		{
			ParentReference = new WeakReference<IElement>(value);
		}

		public virtual IEnumerable<IElement> GetDefaultChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		public virtual IEnumerable<IElement> GetScrollContentChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		public virtual IEnumerable<IElement> GetExistingListCellChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		public virtual IEnumerable<IElement> GetDrawerChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		public virtual void Initialize()
		{
			Width = LinearMeasure.Empty;
			Height = LinearMeasure.Empty;

			MinWidth = LinearMeasure.Empty;
			MaxWidth = LinearMeasure.Empty;

			MinHeight = LinearMeasure.Empty;
			MaxHeight = LinearMeasure.Empty;

			// Set here as well as in the initializer because Initialize is virtual and may be
			// called again to reset the element.
			BackgroundColor = Color.Transparent; //We need this to be set, because it might be LightGray from our text box styles.
		}

		protected virtual void OnChanged()
		{
			var nativeElement = GetNativeElement();
			if (nativeElement != null)
			{
				nativeElement.Invalidate();
			}
		}

		public WeakReference<INativeElement> NativeElementReference { get; set; }

		public INativeElement GetNativeElement()
		{
			INativeElement nativeElement = null;
			NativeElementReference?.TryGetTarget(out nativeElement);
			return nativeElement;
		}

		public virtual void RegisterNativeElement(INativeElement nativeElement)
		{
			NativeElementReference = new WeakReference<INativeElement>(nativeElement);
		}

		public virtual void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren)
		{
			var currentNativeElement = GetNativeElement();
			//Unregister the applicable native element.
			if (currentNativeElement == nativeElement || nativeElement == null)
			{
				if (NativeElementReference != null)
				{
					NativeElementReference.SetTarget(null);
				}
			}
			//Unregister children if there are any.
			if (unregisterChildren)
			{
				var children = this.GetAllChildren();
				foreach (var child in children)
				{
					// Children get null so each one drops its own current native element whichever
					// view it has.
					child.UnregisterNativeElement(null, unregisterChildren);
				}
			}
		}

		public virtual LinearMeasure Width { get; set; }
		public virtual LinearMeasure Height { get; set; }

		public virtual LinearMeasure MinWidth { get; set; }
		public virtual LinearMeasure MaxWidth { get; set; }

		public virtual LinearMeasure MinHeight { get; set; }
		public virtual LinearMeasure MaxHeight { get; set; }

		public virtual void Pause()
		{
		}

		public virtual void Resume()
		{
		}
		public virtual void UnadjustedArrangeChildren(SizeF internalSize)
		{
			foreach (var child in GetDefaultChildren())
			{
				var rect = internalSize.ToRectangleF(); //Default is just like a frame layout and fits everything into the entire rectangle.
				child.Arrange(rect);
			}
		}
		#endregion
		#region IRequestArrangeStrategy implementation
		public virtual void RequestArrangeStrategy(ChildArrangeStrategy strategy)
		{
		}
		#endregion
		#region IRequestMeasureStrategy implementation
		public virtual void RequestMeasureStrategy(MeasureStrategy strategy)
		{
		}
		#endregion
		#region ILayout implementation
		public virtual void ClearAllCaches()
		{
			ClearLayout();
		}
		public virtual void CacheNativeScrollOffset()
		{
		}
		#endregion
		#region Framework
		SizeF? _measured;
		RectangleF? _arranged;
		public virtual SizeF Measured
		{
			get { return _measured.GetValueOrDefault(); }
			set { _measured = value; }
		}
		public virtual RectangleF Arranged
		{
			get { return _arranged.GetValueOrDefault(); }
			set { _arranged = value; }
		}
		public bool HasLayout => _measured.HasValue && _arranged.HasValue;
		public bool HasMeasure => _measured.HasValue;
		#endregion
		#region NativeViewProxy

		/// <summary>
		/// Clears all of the native element sizes.
		/// </summary>
		protected virtual void ClearWidthsAndHeights()
		{
			// A natively sized element keeps its Width and Height because they come from the
			// native view, not from layout.
			var isNativelySized = this.IsNativelySized;
			//If our size is dictated by the native size then we shouldn't set it.
			if (!isNativelySized)
			{
				Width = LinearMeasure.Empty;
				Height = LinearMeasure.Empty;
			}
		}
		#endregion
		public void ClearLayout()
		{
			// Both caches are dropped together so HasLayout turns false and the next Layout call
			// performs a full measure and arrange.
			_arranged = null;
			_measured = null;
			ClearWidthsAndHeights();
		}
		#region NativeViewProxy
		/// <summary>
		/// Adjusts the bounds to within Min and Max Width and height as specified by the Width and Height Properties.
		/// </summary>
		/// <returns>The adjusted width and height.</returns>
		protected virtual SizeF AdjustBounds(LinearMeasure w, LinearMeasure h)
		{
			// Min is applied after Max, so when MinWidth exceeds MaxWidth the minimum wins; e.g.
			// MaxWidth 50, MinWidth 80 and w 100 gives 80.
			if ((float)w > (float)MaxWidth)
				w = MaxWidth;
			if ((float)w < (float)MinWidth)
				w = MinWidth;
			if ((float)h > (float)MaxHeight)
				h = MaxHeight;
			if ((float)h < (float)MinHeight)
				h = MinHeight;
			// Empty measures fall back to ValueOrDefault, so a dimension left unset by every limit
			// ends up as that default.
			return new SizeF(w.ValueOrDefault, h.ValueOrDefault);
		}
		#endregion
		#region NativeViewProxy
		/// <summary>
		/// Adjusts the linear size to within Min and Max Width and height as specified by the Width and Height Properties.
		/// </summary>
		/// <returns>The adjusted width and height.</returns>
		public virtual SizeF AdjustBounds(SizeL unadjusted)
		{
			var w = unadjusted.Width;
			var h = unadjusted.Height;
			var result = AdjustBounds(w, h);
			return result;
		}
		#endregion
		#region NativeViewProxy

		public virtual void UpdateDescendantLayouts(ElementChildTypes childTypes, bool invalidate)
		{
			// Descendant layouts are cleared first so measuring and arranging starts from fresh
			// caches; it reuses this element's current Arranged size without remeasuring itself.
			this.ClearDescendantLayouts(childTypes);
			var s = SizeForChildren;
			MeasureChildren(s);
			ArrangeChildrenIfPossible();
			if (invalidate)
			{
				this.InvalidateDescendants(childTypes);
			}
		}
		#endregion
		#region NativeViewProxy
		public virtual void MeasureChildren(SizeF internalAvailable)
		{
			foreach (var child in GetDefaultChildren())
			{
				child.Measure(internalAvailable);
			}
		}
		/// <summary>
		/// Do Unadjusted Measure after having already determined the measurements of the children.
		/// This allows for the children measurements to be cached and used during non-sizing.
		/// </summary>
		public virtual SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			// The first set value among Width, MaxWidth and MinWidth caps the width, and with none
			// set only the available width applies; e.g. available 200, Width empty and MaxWidth
			// 150 gives 150.
			var w = (LinearMeasure)System.Math.Min((float)available.Width, (float)LinearMeasure.Coalesce(Width, MaxWidth, MinWidth, LinearMeasure.MaxValue));
			var h = (LinearMeasure)System.Math.Min((float)available.Height, (float)LinearMeasure.Coalesce(Height, MaxHeight, MinHeight, LinearMeasure.MaxValue));
			var result = new SizeL(w, h);
			return result;
		}

		/// <summary>
		/// Does the unadjusted measure of the element
		/// </summary>
		/// <returns>The unadjusted measure.</returns>
		public virtual SizeL DoUnadjustedMeasure(SizeF internalAvailable)
		{
			MeasureChildren(internalAvailable);
			var result = DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable);
			return result;
		}

		/// <summary>
		/// Performs the main measure of the element
		/// </summary>
		public virtual SizeF DoMeasure(SizeF available)
		{
			// Padding is taken off before measuring the content and added back before clamping, so
			// the Min and Max limits apply to the padded size; e.g. available 100 with 10 padding
			// measures content in 90.
			var bounds = GetPadding();
			var padding = bounds.LinearSize();
			var internalAvailable = available.Minus(padding);
			var unadjusted = DoUnadjustedMeasure(internalAvailable);
			var unadjustedSize = new SizeF((float)unadjusted.Width, (float)unadjusted.Height);
			var unadjustedAdjustPadding = unadjustedSize.Plus(padding);
			var result = AdjustBounds(new SizeL(unadjustedAdjustPadding));
			return result;
		}

		/// <summary>
		/// Does the arrange, adjusting the size to the min/max constraints.
		/// </summary>
		public virtual SizeF DoArrange(SizeF assigned)
		{
			var w = assigned.Width;
			var h = assigned.Height;
			var result = AdjustBounds((LinearMeasure)w, (LinearMeasure)h);
			return result;
		}
		#endregion
		#region NativeViewProxy

		protected virtual void AdjustChildFrames()
		{
			//If the children need to be moved after they are arranged then it would go here.
		}
		/// <summary>
		/// Gets the size available for the children.
		/// </summary>
		public SizeF SizeForChildren => Arranged.Size - GetPadding().LinearSize();
		/// <summary>
		/// Determines if the children can be arranged.
		/// </summary>
		public bool CanArrangeChildren()
		{
			var available = this.SizeForChildren;
			// Children are arranged only when the padded inner area is positive in both
			// directions; a zero-size or fully padded element leaves its children's previous
			// arrangement untouched.
			var result = available.Width > 0 && available.Height > 0;
			return result;
		}
		/// <summary>
		/// Arranges the children if possible.
		/// </summary>
		protected virtual void ArrangeChildrenIfPossible()
		{
			var children = CanArrangeChildren();
			var available = this.SizeForChildren;
			if (children)
			{
				UnadjustedArrangeChildren(available);
				AdjustChildFrames();
			}
		}

		/// <summary>
		/// Translates the arrange rectangle location by the values provided.  This method is called to adjust for the native scroll view position.
		/// </summary>
		/// <param name="dxy">The amount to adjust the position</param>
		public virtual void TranslateArranged(PointF dxy)
		{
			var a = Arranged;
			var result = a.Plus(dxy);
			Arranged = result;
		}

		/// <summary>
		/// Always use this method to Layout an item since it will not lay it out again if it doesn't need it.
		/// This will allow you to Measure and Arrange Manually, or if it is already laid out then this won't do anything.
		/// If it was not called yet then it will call Layout properly
		/// </summary>
		public virtual void Layout(RectangleF available)
		{
			// A zero width or height skips layout entirely, so the element keeps whatever layout
			// it had, or stays without one, and Draw will then report it as not laid out.
			if (available.Width == 0 || available.Height == 0)
				return;
			// Once both Measured and Arranged are set this does nothing; call ClearLayout first to
			// force a new pass.
			if (!HasLayout)
			{
				Measure(available.Size);
				// The arranged rectangle keeps the available origin but never exceeds the
				// available size, e.g. available 100x50 and measured 80x70 gives 80x50.
				var actualSize = new RectangleF(available.Left, available.Top, System.Math.Min(available.Width, (float)Measured.Width), System.Math.Min(available.Height, (float)Measured.Height));
				Arrange(actualSize);
			}
		}

		/// <summary>
		/// Measures the size of this element
		/// </summary>
		public virtual void Measure(SizeF available)
		{
			Measured = DoMeasure(available);
		}

		/// <summary>
		/// Arranges the specified Rectangle
		/// </summary>
		/// <param name="assigned">The available size provided by the parent.</param>
		public virtual void Arrange(RectangleF assigned)
		{
			// Self is arranged before children because SizeForChildren is derived from the new
			// Arranged size.
			var result = DoArrange(assigned.Size);
			Arranged = new RectangleF(assigned.Location, result);
			ArrangeChildrenIfPossible();
		}
		#endregion

		protected virtual void AdjustDrawingPosition(GraphicsContext g)
		{
		}

		protected virtual void DrawDummyChildren(GraphicsContext g)
		{
			foreach (var childElement in GetDrawerChildren())
			{
				var p = childElement.DXY();
				// The translation is undone after each child so each child's offset is applied
				// relative to this element, not added to the previous one.
				g.TranslateTransform(p.X, p.Y);
				childElement.Draw(g);
				g.TranslateTransform(-p.X, -p.Y);
			}
		}

		public virtual void Draw(GraphicsContext g)
		{
			//The element must be laid out before this can work.
			if (!HasLayout)
			{
				var objectName = this.NameForObject();
				const string errorTemplate = "The element {0} Has to be laid out before you can draw it.  Measured= {1} {2} Arranged= {3}";
				var error = String.Format(errorTemplate, objectName, this.Measured.Width, this.Measured.Height, this.Arranged.ToShortString());
				CommonDebug.BreakPoint(error, new InvalidOperationException());
			}
			//Adjust the drawing position by the applicable distance.
			AdjustDrawingPosition(g);
			DrawDummyChildren(g);
		}

		public virtual void PrepareToLayout(RectangleF rect)
		{
			//By Default, this does nothing.
		}

		public override string ToString()
		{
			return this.NameForObject();
		}

		public virtual Color BackgroundColor { get; set; } = Color.Transparent;

		public virtual Color? GetSelectedBackgroundColor()
		{
			return null;
		}

		protected async Task<IBitmap> GetIBitmapAsync(string path)
		{
			return await Bitmap.LoadAsync(path);
		}

		protected IBitmap GetIBitmap(string path)
		{
			return Bitmap.Load(path);
		}

		protected void PlatformDrawNinePatchBitmap(GraphicsContext g, string pathPrefix, RectangleF outputRect, ThicknessF nonstretchThickness, Color? colorForAlphaImages = null)
		{
			if (OperatingSystem.CanDrawBitmaps)
			{
				PlatformDrawNinePatchBitmapImplementation(g, pathPrefix, outputRect, nonstretchThickness, colorForAlphaImages);
			}
		}

		/// <summary>
		/// This is async void, so the caller cannot await it and an exception from loading the
		/// bitmap is not seen by the caller; with the delayed path the drawing happens after this
		/// method returns.
		/// </summary>
		protected async void PlatformDrawNinePatchBitmapImplementation(GraphicsContext g, string pathPrefix, RectangleF outputRect, ThicknessF nonstretchThickness, Color? colorForAlphaImages = null)
		{
			//Draw the button usng a .9.png.
			if (pathPrefix != null)
			{
				var x = outputRect.X;
				var y = outputRect.Y;
				var width = (int)outputRect.Width;
				var resourceSelector = new CalculatorResourceProvider();
				// The image version is chosen by the whole-pixel output width, with the fraction
				// dropped by the cast.
				var path = resourceSelector.SelectImageVersion(pathPrefix, width).File;
				var outputSize = outputRect.Size;

				// When the platform allows a context switch during drawing the bitmap is loaded
				// asynchronously; otherwise it is loaded synchronously inside the draw call.
				var mustDelayDrawing = OperatingSystem.CanContextSwitchDuringDraw;
				if (mustDelayDrawing)
				{
					var nativeBitmap = await this.GetIBitmapAsync(path);
					g.DrawNinePatchBitmap(nativeBitmap, x, y, nonstretchThickness, outputSize, colorForAlphaImages);
				}
				else
				{
					var nativeBitmap = this.GetIBitmap(path);
					g.DrawNinePatchBitmap(nativeBitmap, x, y, nonstretchThickness, outputSize, colorForAlphaImages);
				}
			}
		}

		protected async void PlatformDrawBitmap(GraphicsContext g, string pathPrefix, float x, float y, float anchorXProportion, float anchorYProportion, IImageVersionErrorFinder errorFinder)
		{
			//Draw the image.
			if (pathPrefix != null)
			{
				var resourceSelector = new CalculatorResourceProvider();
				var path = resourceSelector.SelectImageVersion(pathPrefix, errorFinder).File;
				var mustDelayDrawing = OperatingSystem.CanContextSwitchDuringDraw;
				if (mustDelayDrawing)
				{
					var nativeBitmap = await this.GetIBitmapAsync(path);
					var w = nativeBitmap.Width;
					var h = nativeBitmap.Height;
					var scale = MainScreen.Scale;
					// The anchor shifts the image by a proportion of its size in screen points;
					// e.g. anchor 0.5, a 100-pixel bitmap and scale 2 move it left by 25.
					var adjustedX = (x - (anchorXProportion * w / scale)).RoundToFloat();
					var adjustedY = (y - (anchorYProportion * h / scale)).RoundToFloat();
					g.DrawBitmap(nativeBitmap, adjustedX, adjustedY);
				}
				else
				{
					var nativeBitmap = this.GetIBitmap(path);
					//Adjust the drawing based on the anchor.
					var w = nativeBitmap.Width;
					var h = nativeBitmap.Height;
					var scale = MainScreen.Scale;
					var adjustedX = (x - (anchorXProportion * w / scale)).RoundToFloat();
					var adjustedY = (y - (anchorYProportion * h / scale)).RoundToFloat();
					g.DrawBitmap(nativeBitmap, adjustedX, adjustedY);
				}
			}
		}

		protected async void PlatformDrawBitmap(GraphicsContext g, string pathPrefix, IImageVersionErrorFinder errorFinder)
		{
			//Draw the image.
			if (pathPrefix != null)
			{
				var resourceSelector = new CalculatorResourceProvider();
				var path = resourceSelector.SelectImageVersion(pathPrefix, errorFinder).File;
				var mustDelayDrawing = OperatingSystem.CanContextSwitchDuringDraw;
				if (mustDelayDrawing)
				{
					var nativeBitmap = await this.GetIBitmapAsync(path);
					g.DrawBitmap(nativeBitmap, 0, 0);
				}
				else
				{
					var nativeBitmap = this.GetIBitmap(path);
					g.DrawBitmap(nativeBitmap, 0, 0);
				}
			}
		}

		protected virtual bool GetWantsSystemKeyboardInternal()
		{
			return false;
		}
		public bool GetWantsSystemKeyboard()
		{
			var wants = GetWantsSystemKeyboardInternal();
			// Asking whether the keyboard is wanted also registers this element for hide
			// notifications, so this call has a side effect each time it returns true.
			if (wants)
				SystemKeyboardNotifier.AddHideListener(this);
			return wants;
		}
		#region ITouchHandler implementation
		public virtual bool TouchesBegan(List<PointF> locationsOfSortedTouches)
		{
			return false;
		}

		public virtual bool TouchesMoved(List<PointF> locationsOfSortedTouches)
		{
			return false;
		}

		public virtual bool TouchesEnded(List<PointF> locationsOfSortedTouches)
		{
			return false;
		}

		public virtual void TouchesCancelled(List<PointF> locationsOfSortedTouches)
		{
		}
		#endregion
		bool _Hidden;
		public bool GetIsHidden()
		{
			return _Hidden;
		}
		public void SetIsHidden(bool value)
		{
			// The native view is told to update only on a real change of the hidden state.
			if (value != _Hidden)
			{
				_Hidden = value;
				var nativeElement = GetNativeElement();
				if (nativeElement != null)
				{
					nativeElement.UpdateVisibilityFromModel();
				}
			}
		}
		public virtual void BindSelectItem(ISelectItem target, int index)
		{
		}
		public virtual void BindAccessory(IAccessoryBindingTarget target, int index)
		{
		}
	}
}
