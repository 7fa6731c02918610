/*
 * Base node of the element tree, combining layout, drawing, touch dispatch and links to a platform
 * native element. Parent and native element are held through weak references, so either lookup can
 * return null, and several calls fall back to ancestors: menus, native objects and invalidation.
 * Layout runs as Measure, which caps the available size, pads it and clamps the result, followed
 * by Arrange, which clamps the assigned size and then arranges default children inside the content
 * area. Draw wraps LocalDraw between AdjustDrawingPosition and RestoreDrawingPosition. Touch
 * events go to every handler from GetTouchHandlers.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.AccessibilityStrats;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Resources;
using Zenmerio.Common.SystemKeyboard;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	public class Element : GenericLayout, IElement
	{
		#region Generic Properties

		/// <summary>
		/// Reset to transparent by Initialize; the cloning constructor copies it instead.
		/// </summary>
		private Color _BackgroundColor = Color.Transparent;
		private bool _Hidden;

		#endregion

		#region Abstract Element Stuff

		/// <summary>
		/// Held weakly; GetParent returns null when this is unset or its target has been collected.
		/// </summary>
		public WeakReference<IElement> ParentReference { get; set; }
		public bool CouldBeAccessible { get; set; }

		/// <summary>
		/// Held weakly like the parent; set by RegisterNativeElement and cleared by
		/// UnregisterNativeElement.
		/// </summary>
		public WeakReference<INativeElement> NativeElementReference { get; set; }

		public virtual LinearMeasure Width { get; set; }
		public virtual LinearMeasure Height { get; set; }
		public virtual LinearMeasure MinWidth { get; set; }
		public virtual LinearMeasure MaxWidth { get; set; }

		private LinearMeasure _MinHeight { get; set; }
		public virtual LinearMeasure MinHeight {
			get { return this._MinHeight; }
			set { this._MinHeight = value; }
		}

		public virtual LinearMeasure MaxHeight { get; set; }

		public virtual ICommonMenu GetLocalRightClickMenu()
		{
			return null;
		}

		/// <summary>
		/// Recurses upward with the same flag, so it returns the nearest local menu on the path to
		/// the root, or null if none has one.
		/// </summary>
		public virtual ICommonMenu GetRightClickMenu(bool tryAncestors)
		{
			ICommonMenu answer = this.GetLocalRightClickMenu();
			if (answer.IsNull() &&
				tryAncestors)
			{
				answer = this.GetParent()?.GetRightClickMenu(tryAncestors);
			}

			return answer;
		}

		/// <summary>
		/// Walks the notification up the parent chain; at the root, where GetParent returns null,
		/// it stops.
		/// </summary>
		public virtual void ScrollerVisibilityChanged()
		{
			IElement parent = this.GetParent();
			if (parent.IsNonNull())
			{
				parent.ScrollerVisibilityChanged();
			}
		}

		/// <summary>
		/// Keeps only the paths that pass IsNotWhiteSpace. Subclasses supply the paths through
		/// DoGetBitmapPaths.
		/// </summary>
		public IEnumerable<string> GetBitmapPaths()
		{
			return from str in this.DoGetBitmapPaths() where str.IsNotWhiteSpace() select str;
		}

		protected virtual IEnumerable<string> DoGetBitmapPaths()
		{
			yield break;
		}

		public void LoadBitmaps()
		{
			// An exception from any path ends the loop and is swallowed, so later paths are not
			// loaded in that call.
			try
			{
				IEnumerable<string> paths = this.GetBitmapPaths();
				ResourceProvider provider = this.GetResourceProvider();
				foreach (string path in paths)
				{
					if (path.IsNonNull())
					{
						Bitmap.LoadAllBitmapVersions(provider, path, BitmapLoadStyleArrays.PreferAsync);
					}
				}
			}
			catch
			{
				// probably okay
			}
		}

		public virtual IEnumerable<ITouchHandler> GetTouchHandlers()
		{
			return Enumerable.Empty<ITouchHandler>();
		}

		#endregion

		#region IElement Implementation

		public virtual string ToShortString()
		{
			return this.DebugDescription();
		}

		public bool RequiresMainThreadForTreeDescription() => false;

		public void DebugLogPreferNative()
		{
		}

		public virtual bool ExpectsParent()
		{
			return true;
		}

		public virtual AccessibilityStrategy GetAccessibilityStrategy(bool tryHard)
		{
			// tryHard picks the Local strategy; otherwise the element reports through the
			// Inaccessible strategy.
			return tryHard ? AccessibilityStrategies.Local : AccessibilityStrategies.Inaccessible;
		}

		public virtual AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
		{
			AccessibilityStrategy strategy = this.GetAccessibilityStrategy(tryHard);
			return strategy.GetAccessibilityInfo(this);
		}

		public virtual AccessibilityInfo GetLocalAccessibilityInfo()
		{
			return AccessibilityInfos.Empty;
		}

		public virtual IEnumerable<object> GetTreeDescriptionChildren()
		{
			return this.GetChildren(ElementChildTypes.All);
		}

		public IEnumerable<ILayoutNode> GetLayoutNodeChildren()
		{
			return this.GetDefaultChildren();
		}

		/// <summary>
		/// Fetches the native scroll offset, or default(PointF) if there is none.
		/// </summary>
		public PointF GetNativeScrollOffset()
		{
			return this.GetNativeElement() is IGetNativeScrollOffset scrollable ?
				scrollable.GetNativeScrollOffset() :
				default(PointF);
		}


		/// <summary>
		/// Returns ListViewScrollPositions.None when there is no native element or it does not
		/// implement IGetNativeListOffset.
		/// </summary>
		public IListViewScrollPosition GetNativeListOffset()
		{
			return this.GetNativeElement() is IGetNativeListOffset scrollable ?
				scrollable.GetNativeListOffset() :
				ListViewScrollPositions.None;
		}

		/// <summary>
		/// The result only says whether a focusable native element was found, not whether hiding
		/// the keyboard succeeded.
		/// </summary>
		public virtual bool TryHideSystemKeyboard()
		{
			var focusable = this.GetFocusableNativeElement(false);
			bool returnSelf = focusable.IsNonNull();
			if (returnSelf)
			{
				focusable.TryHideSystemKeyboard();
			}

			return returnSelf;
		}

		public virtual void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw)
		{
			// With a native element present, it invalidates itself. Otherwise the nearest
			// IHandleDescendantInvalidateElement found through the parent is told; if there is no
			// parent or no such ancestor, nothing happens.
			INativeElement native = this.GetNativeElement();
			if (native.IsNonNull())
			{
				native.Invalidate(type);
			}
			else
			{
				this.GetParent()?.FindAncestor<IHandleDescendantInvalidateElement>()?
				.DescendantWasInvalidated(this, type);
			}
		}

		#endregion

		#region Generic Layout

		/// <summary>
		/// When true, ClearWidthsAndHeights keeps Width and Height, and CanMeasure depends on the
		/// platform or a registered native element.
		/// </summary>
		public virtual bool IsNativelySized { get { return false; } }

		public virtual bool GetCanDraw()
		{
			return false;
		}

		public virtual ElementType GetElementType()
		{
			return ElementType.Plain;
		}

		/// <summary>
		/// No-op here; BorderedElement overrides it to store padding.
		/// </summary>
		public virtual void SetPadding(ThicknessF value)
		{ }

		#endregion

		#region Children and Parents

		public virtual IElement GetParent()
		{
			WeakReference<IElement> reference = this.ParentReference;
			IElement returnMe = null;
			if (reference.IsNonNull())
			{
				reference.TryGetTarget(out returnMe);
			}

			return returnMe;
		}

		/// <summary>
		/// Goes through WeakReferenceAdditions.CreateOrUpdate with the current reference, so the
		/// link to the parent stays weak.
		/// </summary>
		public void SetParentReference(IElement value)
		{
			this.ParentReference = WeakReferenceAdditions.CreateOrUpdate(value, this.ParentReference);
		}

		/// <summary>
		/// Not intended to be called anywhere but by "GetDefaultChildren".
		/// </summary>
		/// <returns>The default children.</returns>
		protected virtual IEnumerable<IElement> DoGetDefaultChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		/// <summary>
		/// Gets the children. Kind of leftover, now, but its nice because
		/// it filters out null children.
		/// </summary>
		/// <returns>The children.</returns>
		public IEnumerable<IElement> GetDefaultChildren()
		{
			// Lazily evaluated: each enumeration calls DoGetDefaultChildren again, so a Contains
			// check or a second loop rebuilds the sequence.
			IEnumerable < IElement> list = this.DoGetDefaultChildren();
			foreach (IElement element in list)
			{
				if (element.IsNonNull())
				{
					yield return element;
				}
			}
		}

		public virtual IEnumerable<IElement> GetScrollContentChildren()
		{
			return Enumerable.Empty<IElement>();
		}
		
		public virtual IEnumerable<IElement> GetExistingListCellChildren()
		{
			return Enumerable.Empty<IElement>();
		}
		
		public virtual IEnumerable<IElement> GetDummyChildren()
		{
			return Enumerable.Empty<IElement>();
		}

		#endregion

		/// <summary>
		/// Called from the Element(IElement) constructor, so an override runs before the derived
		/// class's constructor body. The cloning constructor does not call it.
		/// </summary>
		public virtual void Initialize()
		{
			this.Width = LinearMeasure.Empty;
			this.Height = LinearMeasure.Empty;
			this.MinWidth = LinearMeasure.Empty;
			this.MaxWidth = LinearMeasure.Empty;
			this.MinHeight = LinearMeasure.Empty;
			this.MaxHeight = LinearMeasure.Empty;
			this._BackgroundColor = Color.Transparent;
		}

		/// <summary>
		/// parent may be null, as the BorderedElement parameterless constructor passes.
		/// </summary>
		public Element(IElement parent)
		{
			this.SetParentReference(parent);
			this.Initialize();
		}
		
		public virtual bool UpdateContentFromModel()
		{
			return false;
		}
		
		#region NativeElement
		
		public INativeElement GetNativeElement()
		{
			WeakReference<INativeElement> reference = this.NativeElementReference;
			INativeElement returnMe = null;
			if (reference.IsNonNull())
			{
				reference.TryGetTarget(out returnMe);
			}
			
			return returnMe;
		}
		
		/// <summary>
		/// Climbs the parent chain to the nearest element with a live native element; returns null
		/// if none on the path has one.
		/// </summary>
		public object GetNativeObject()
		{
			object result = this.GetNativeElement();
			if (result.IsNullReference())
			{
				IElement parent = this.GetParent();
				if (parent.IsNonNull())
				{
					result = parent.GetNativeObject();
				}
			}
			
			return result;
		}
		
		#endregion
		
		/// <summary>
		/// Null when there is no native element or it is not an ITreeDescription.
		/// </summary>
		public ITreeDescription TryGetOwner()
        => this.GetNativeElement() as ITreeDescription;
		
		public virtual void RegisterNativeElement(INativeElement nativeElement)
		{
			this.NativeElementReference =
				WeakReferenceAdditions.CreateOrUpdate(nativeElement,
				                                   this.NativeElementReference);
		}

		public virtual void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren)
		{
			// Clears the reference only when given the current native element or null. The
			// recursive call below passes null, so every child from GetAllChildren clears its own
			// reference and passes the request on.
			if (object.ReferenceEquals(this.GetNativeElement(),
			                           nativeElement) ||
				nativeElement.IsNull())
			{

				if (this.NativeElementReference.IsNonNull())
				{
					this.NativeElementReference.SetTarget(null);
				}
			}

			if (unregisterChildren)
			{
				foreach (IElement child in this.GetAllChildren())
				{
					child.UnregisterNativeElement(null, unregisterChildren);
				}
			}
		}
		
		public virtual void FontSizeSettingChangedLocal()
		{ }
		
		#region ILayout Stuff
		
		#region ClearLayout

		/// <summary>
		/// Besides the base clearing, Width and Height are reset by default, so the next measure
		/// does not reuse sizes from the earlier layout.
		/// </summary>
		public override void	ClearLayout(bool includingWidthAndHeightProperties = true)
		{
			base.ClearLayout(includingWidthAndHeightProperties);
			if(includingWidthAndHeightProperties)
			{
				this.ClearWidthsAndHeights();
			}
		}
		
		public virtual void FontSizeSettingChangedTree()
		{
			// Children are notified first and this element last, so a local handler sees its
			// descendants already updated.
			foreach (var child in this.GetChildren(ElementChildTypes.All))
			{
				child.FontSizeSettingChangedTree();
			}
			
			this.FontSizeSettingChangedLocal();
		}

		public virtual void Pause() { }
		public virtual void Resume() { }
		
		#endregion

		/// <summary>
		/// internalSize is the content size (arranged size minus padding); placement is delegated
		/// to FamilyMeasureStrategiesN.Default for the non-null default children.
		/// </summary>
		public virtual void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var system = FamilyMeasureStrategiesN.Default;
			var children = this.GetDefaultChildren();
			system.UnadjustedArrangeChildren(internalSize, this, children);
		}

		public virtual void CacheNativeScrollOffset()
		{ }

		protected virtual void ClearWidthsAndHeights()
		{
			if (!this.IsNativelySized)
			{
				this.Width = LinearMeasure.Empty;
				this.Height = LinearMeasure.Empty;
			}
		}
		
		/// <summary>
		/// Max is applied before min, so min wins when they conflict: w = 150 with MaxWidth 100 and
		/// MinWidth 120 becomes 100, then 120.
		/// </summary>
		protected virtual SizeF AdjustBounds(LinearMeasure w, LinearMeasure h)
		{
			if (w > this.MaxWidth)
			{
				w = this.MaxWidth;
			}
			
			if (w < this.MinWidth)
			{
				w = this.MinWidth;
			}
			
			if (h > this.MaxHeight)
			{
				h = this.MaxHeight;
			}
			
			if (h < this.MinHeight)
			{
				h = this.MinHeight;
			}
			
			return new SizeF(w.ValueOrDefault, h.ValueOrDefault);
		}

		/// <summary>
		/// The proposed width is capped at LinearMeasure.Coalesce of Width, MaxWidth, MinWidth and
		/// MaxValue, taken in that order.
		/// </summary>
		public override LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth)
		{
			return Math.Min(proposedWidth, LinearMeasure.Coalesce(this.Width,
			                                                      this.MaxWidth, this.MinWidth, LinearMeasure.MaxValue));
		}

		public override LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight)
		{
			return Math.Min(proposedHeight, LinearMeasure.Coalesce(this.Height,
			                                                       this.MaxHeight, this.MinHeight, LinearMeasure.MaxValue));
		}

		public virtual SizeF AdjustBounds(SizeF unadjusted)
		{
			this.ComplainIfKilled();

			LinearMeasure w = unadjusted.Width;
			LinearMeasure h = unadjusted.Height;
			return this.AdjustBounds(w, h);
		}

		/// <summary>
		/// Re-measures and re-arranges the descendants inside the current Arranged size minus
		/// padding; this element's own Measured and Arranged are not changed.
		/// </summary>
		public virtual void UpdateDescendantLayouts(ElementChildTypes childTypes, bool invalidate)
		{
			this.ClearDescendantLayouts(childTypes);

			SizeF size = this.SizeForChildren;
			
			this.MeasureChildren(size);
			this.ArrangeChildrenIfPossible();

			if (invalidate)
			{
				this.InvalidateDescendants(childTypes, InvalidationType.FrameBackgroundDraw);
			}
		}

		public virtual void MeasureChildren(SizeF internalAvailable)
		{
			FamilyMeasureStrategiesN.Default.MeasureChildren(this, internalAvailable);
		}

		public virtual SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			return FamilyMeasureStrategiesN.Default.DoUnadjustedMeasureSelfAfterMeasuringChildren(this, internalAvailable);
		}

		/// <summary>
		/// Children must be measured first, because the self measurement that follows is computed
		/// from their results.
		/// </summary>
		public virtual SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			this.MeasureChildren(internalAvailable);

			// after child measurements are done, calculate own measurement
			return this.DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable);
		}

		public override bool CanMeasure()
		{
			bool returnBase;
			// A natively sized element can measure when the platform allows it without a native
			// element, or when one is registered.
			if (this.IsNativelySized)
			{
				bool featureEnabled = WJOperatingSystem.Current.CanGetHeightOfNativelySizedElementWithoutNativeElement();
				INativeElement native = this.GetNativeElement();
				returnBase = featureEnabled || native.IsNonNull();
			}
			else
			{
				returnBase = base.CanMeasure();
			}

			return returnBase;
		}
		
		/// <summary>
		/// There's only one reason for this function to exist: canvasText
		/// still relies on it, and we don't want any forgotten overrides.
		/// </summary>
		/// <returns>The measure.</returns>
		/// <param name="available">Available.</param>
		public virtual SizeF DoMeasure(SizeF available)
		{
			// Padding is removed before the children are measured and added back afterwards, then
			// the result is clamped. Example: available 200x100 with a padding LinearSize of 20x10
			// gives 180x90 internally; an unadjusted 150x40 becomes 170x50 before AdjustBounds.
			SizeF paddingSize = this.GetPadding().LinearSize();
			SizeF safeInternalAvailable = available.Minus(paddingSize);
			SizeF unadjustedMeasure = this.DoUnadjustedMeasure(safeInternalAvailable).Plus(paddingSize);
			return this.AdjustBounds(unadjustedMeasure);
		}
		
		/// <summary>
		/// Arrangement only clamps the assigned size to the min and max bounds; the position is
		/// applied by Arrange.
		/// </summary>
		public virtual SizeF DoArrange(SizeF assigned)
		{
			LinearMeasure w = assigned.Width;
			LinearMeasure h = assigned.Height;
			return this.AdjustBounds(w, h);
		}
		
		protected virtual void AdjustChildFrames()
		{ }

		/// <summary>
		/// Can be zero or negative when padding exceeds the arranged size; CanArrangeChildren
		/// guards against that.
		/// </summary>
		public SizeF SizeForChildren => this.Arranged.Size - this.GetPadding().LinearSize();

		public bool CanArrangeChildren()
		{
			var s = this.SizeForChildren;
			return s.Width > 0 && s.Height > 0;
		}

		/// <summary>
		/// Children are placed only when the content area is positive in both directions, and
		/// AdjustChildFrames must follow UnadjustedArrangeChildren so subclasses can shift the
		/// frames just placed.
		/// </summary>
		protected virtual void ArrangeChildrenIfPossible()
		{
			if (this.CanArrangeChildren())
			{
				var size = this.SizeForChildren;
				this.UnadjustedArrangeChildren(size);
				this.AdjustChildFrames();
			}
			
			if (CommonDebug.ObjectIsFlagged(this))
			{
				this.LogStringTree();
			}
		}

		/// <summary>
		/// Does nothing on a zero dimension, or when a layout already exists; ReLayout clears the
		/// layout first for that reason. The arranged rectangle is the available one limited to the
		/// measured size: available (10,10,300,200) with Measured 120x250 arranges at
		/// (10,10,120,200).
		/// </summary>
		public override void Layout(RectangleF available)
		{
			if (available.Width == 0 || available.Height == 0)
			{
				return;
			}

			if (!this.HasLayout)
			{
				SizeF size = available.Size;

				this.Measure(size);
				RectangleF arrangeSpace = new RectangleF(available.Left, available.Top,
				                                         Math.Min(available.Width, this.Measured.Width),
				                                         Math.Min(available.Height, this.Measured.Height));
				
				this.Arrange(arrangeSpace);
			}
		}
		
		public virtual void ReLayout(RectangleF newArranged, bool setDisplayMode,
		                             InvalidationType invalidate, PointF externalDXY = default(PointF))
		{
			SizeF newSize = newArranged.Size;
			var oldSize = this.Arranged.Size;
			// An unchanged width re-lays default, scroll content and dummy children only; a width
			// change also includes every other type in All, such as list view cells.
			ElementChildTypes reLayoutTypes =
				newSize.Width == oldSize.Width ?
				ElementChildTypes.Default | ElementChildTypes.ScrollViewContent | ElementChildTypes.Dummy :
				ElementChildTypes.All;

			if (setDisplayMode)
			{
				this.SetDisplayMode(newSize);
			}

			this.ClearLayoutTree(reLayoutTypes);
			this.Layout(newArranged);
			this.InvalidateAllTree(invalidate);
		}

		public override void Measure(SizeF available)
		{
			// The available size is capped at MaxWidth and MaxHeight, converted to float, before
			// DoMeasure, and the result becomes Measured.
			float maxHeightValue = (float)this.MaxHeight;
			float maxWidthValue = (float)this.MaxWidth;

			if (maxHeightValue < available.Height)
			{
				available.Height = maxHeightValue;
			}

			if (maxWidthValue < available.Width)
			{
				available.Width = maxWidthValue;
			}

			this.Measured = this.DoMeasure(available);
		}

		public override void Arrange(RectangleF assigned)
		{
			SizeF unadgjustedAssigned = assigned.Size;
			// The assigned location is kept, while the size is clamped by DoArrange; children are
			// then arranged within the clamped size.
			SizeF assignedSize = this.DoArrange(unadgjustedAssigned);
			this.Arranged = new RectangleF(new PointF(assigned.Left, assigned.Top),
			                               assignedSize);

			this.ArrangeChildrenIfPossible();
		}
		
		#endregion
		#region Drawing
		protected virtual void AdjustDrawingPosition(GraphicsContext g)
		{ }
		
		protected virtual void RestoreDrawingPosition(GraphicsContext g)
		{ }
		
		public virtual void Draw(GraphicsContext g)
		{
			this.ComplainIfKilled();
			
			this.LayoutSanityCheck(false, ElementChildTypes.None, true, true, ErrorHandling.BreakPoint);
			// ideally, we would sanity check everything right here
			//and not just the top-level element being drawn because
			//we never know where the errors came from
			
			bool canDraw = this.GetArranged().Size.IsSane(false, 100000f);
			// Drawing is skipped when the arranged size fails IsSane(false, 100000f); otherwise
			// the adjust, local draw and restore steps run in that order.
			if(canDraw)
			{
				this.AdjustDrawingPosition(g);
				
				this.LocalDraw(g);
				
				this.RestoreDrawingPosition(g);
			}
		}
		
		public virtual void LocalDraw(GraphicsContext g)
		{ }
		#endregion
		#region Setup & Layout
		public virtual void SetDisplayMode(SizeF size)
		{ }

		public override string ToString()
		{
			return ObjectNamer.NameForObject(this) + " " + this.Arranged.ToShortString();
		}

		#endregion
		#region Background Color

		public virtual Color GetBackgroundColor()
		{
			return this._BackgroundColor;
		}

		public virtual void SetBackgroundColor(Color value)
		{
			this._BackgroundColor = value;
		}

		public virtual Color? GetSelectedBackgroundColor()
		{
			return default(Color?);
		}
		#endregion

		#region Drawing

		protected virtual Splat.IBitmap GetIBitmap(string path)
		{
			ResourceProvider provider = this.GetResourceProvider();
			return Bitmap.GetLoaded(path, provider, true);
		}

		protected void PlatformDrawNinePatchBitmap(GraphicsContext g, string pathPrefix, RectangleF outputRect,
		                                           ThicknessF nonstretchThickness, Color? colorForAlphaImages = null)
		{
			// Drawing only happens when the platform's ShouldDrawBitmapsWhenDrawingElements
			// returns true.
			if (WJOperatingSystem.Current.ShouldDrawBitmapsWhenDrawingElements())
			{
				this.PlatformDrawNinePatchBitmapImplementation(g, pathPrefix, outputRect,
				                                               nonstretchThickness, colorForAlphaImages);
			}
		}

		public virtual ResourceProvider GetResourceProvider()
		{
			return AppType.Current.GetCalculatorResourceProvider();
		}

		protected void PlatformDrawNinePatchBitmapImplementation(GraphicsContext g, string pathPrefix, RectangleF outputRect,
		                                           ThicknessF nonstretchThickness, Color? colorForAlphaImages = null)
		{

			if (pathPrefix.IsNonNull())
			{
				float left = outputRect.Left;
				float bottom = outputRect.Top;
				int width = (int)outputRect.Width;
				ResourceProvider provider = this.GetResourceProvider();
				// The image version is chosen for the output width truncated to an int. If it is
				// not loaded yet, loading of all versions starts asynchronously, and the possibly
				// null image is still passed to DrawNinePatchBitmap.
				string path = ResourceProviderAdditions.SelectImageVersion(provider, pathPrefix, width, this).File;
				SizeF region = outputRect.Size;
				Splat.IBitmap image = this.GetIBitmap(path);
				if (image.IsNull())
				{
					Bitmap.LoadAllBitmapVersions(provider, pathPrefix, BitmapLoadStyleArrays.AsyncOnly);
				}

				g.DrawNinePatchBitmap(image, left, bottom, nonstretchThickness, region, colorForAlphaImages);
			}
		}

		protected RectangleF PlatformDrawBitmap(GraphicsContext g, string pathPrefix, float x, float y,
		                                        float anchorXProportion, float anchorYProportion,
		                                        IImageVersionElementErrorFinder errorFinder,
		                                        bool really = true)
		{
			// Stays RectangleFAdditions.NaN when pathPrefix is null or the image is not loaded.
			// With really false, the rectangle is computed without drawing.
			RectangleF answer = RectangleFAdditions.NaN;

			if (pathPrefix.IsNonNull())
			{
				// Image size is converted from pixels by dividing by the screen scale, then
				// anchored. For example, 60x40 pixels at scale 2 is 30x20; anchors 0.5 and 0.5 at
				// (100,100) give a left of 85 and a y of 90.
				string path = ResourceProviderAdditions.SelectImageVersion(this.GetResourceProvider(), pathPrefix, errorFinder, this).File;
				float scale = Screen.MainScreen.Scale;

				Splat.IBitmap image = this.GetIBitmap(path);
				if (image.IsNonNull())
				{
					float imageWidth = image.Width;
					float imageHeight = image.Height;
					float actualWidth = imageWidth / scale;
					float actualHeight = imageHeight / scale;

					float left = x - anchorXProportion.MultiplyAndRound(actualWidth, false);
					float bottom = y - anchorYProportion.MultiplyAndRound(actualHeight, false);

					if (really)
					{
						g.DrawBitmap(image, left, bottom);
					}
					answer = new RectangleF(left, bottom, actualWidth, actualHeight);
				}
			}

			return answer;
		}
		
		#endregion
		#region External Keyboard
		
		protected virtual bool GetWantsSystemKeyboardInternal()
		{
			return false;
		}

		public bool GetWantsSystemKeyboard()
		{
			// Each call that returns true registers this element again with SystemKeyboardNotifier
			// as a hide listener.
			bool returnMe = this.GetWantsSystemKeyboardInternal();
			if (returnMe)
			{
				SystemKeyboardNotifier.AddHideListener(this);
			}

			return returnMe;
		}
		
		#endregion
		#region Gesture Stuff
		
		public virtual bool AcceptsTouches()
		{
			return true;
		}

		public virtual bool TouchesBegan(List<PointF> locationsOfSortedTouches)
		{
			bool buttonHasHandledTouches = false;
			var handlers = this.GetTouchHandlers();
			foreach (ITouchHandler handler in handlers)
			{
				// |= does not short-circuit, so every handler receives the touches even after one
				// has handled them; the result is true if any handler returned true.
				buttonHasHandledTouches |= handler.TouchesBegan(locationsOfSortedTouches);
			}

			return buttonHasHandledTouches;
		}

		public virtual bool TouchesMoved(List<PointF> locationsOfSortedTouches)
		{
			bool buttonHasHandledTouches = false;
			var handlers = this.GetTouchHandlers();
			foreach (ITouchHandler handler in handlers)
			{
				buttonHasHandledTouches |= handler.TouchesMoved(locationsOfSortedTouches);
			}

			return buttonHasHandledTouches;
		}

		public virtual bool TouchesEnded(List<PointF> locationsOfSortedTouches)
		{
			bool buttonHasHandledTouches = false;
			var handlers = this.GetTouchHandlers();
			foreach (ITouchHandler handler in handlers)
			{
				buttonHasHandledTouches |= handler.TouchesEnded(locationsOfSortedTouches);
			}

			return buttonHasHandledTouches;
		}

		public virtual void TouchesCancelled(List<PointF> locationsOfSortedTouches)
		{
			var handlers = this.GetTouchHandlers();
			foreach (ITouchHandler handler in handlers)
			{
				handler.TouchesCancelled(locationsOfSortedTouches);
			}
		}
		#endregion
		#region Pseudo-View Subview Functionality

		public bool GetIsHidden()
		{
			return this._Hidden;
		}

		public void SetIsHidden(bool value)
		{
			// The native element is told only on a real change, and only if one is registered.
			if (value != this._Hidden)
			{
				this._Hidden = value;
				INativeElement native = this.GetNativeElement();
				native?.UpdateVisibilityFromModel();
			}
		}

		#endregion

		// for cloning differently
		public Element(IElement parent, Element cloneMe)
		: base(cloneMe, false)
		{
			// Copies the size limits, accessibility flag, background and hidden state; Initialize
			// is not run. No native element is registered at this point, so SetIsHidden only
			// stores the value.
			this.SetParentReference(parent);
			this.MaxHeight = cloneMe.MaxHeight;
			this.MaxWidth = cloneMe.MaxWidth;
			this.Height = cloneMe.Height;
			this.Width = cloneMe.Width;
			this.MinHeight = cloneMe.MinHeight;
			this.MinWidth = cloneMe.MinWidth;
			this.CouldBeAccessible = cloneMe.CouldBeAccessible;
			this.SetBackgroundColor(cloneMe.GetBackgroundColor());
			this.SetIsHidden(cloneMe.GetIsHidden());
		}

		public virtual IElement GetUnarrangedScaledElement(IElement parent, float scale)
		{
			return null;
		}

		public IElement GetScaledElement(IElement parent, float scale)
		{
			IElement answer = this.GetUnarrangedScaledElement(parent, scale);

			// Only an element that already has a layout lays out its copy, using its arranged
			// rectangle multiplied by scale: (10,20,100,50) at scale 2 becomes (20,40,200,100).
			if(answer.IsNonNull() &&
			   this.HasLayout)
			{
				RectangleF resizedArranged = this.GetArranged().Times(scale);
				answer.Layout(resizedArranged);
			}

			return answer;
		}

		// IGetCopyPaste

		public ICopyText GetCopyText()
		{
			// The element itself serves as the copy source and the paste target, with CopyText and
			// PasteTo as the overridable behaviour.
			return this;
		}

		public IPasteTo GetPasteTo()
		{
			return this;
		}

		// ICopyText

		public virtual string CopyText()
		{
			return "Copying from " + AnyType.DebugName(this, true);
		}

		// IPasteTo

		public virtual void PasteTo(PasteAction pasteMe)
		{ }

		public virtual bool CanPerform(EditAction action)
		{
			return false;
		}

		public virtual void EditMenuStateChanged(bool showing)
		{ }

		public virtual ExternalKeyboardStrategy GetExternalKeyboardStrategy()
		{
			return ExternalKeyboardStrategies.None;
		}

		public virtual bool AcceptsExternalKeyboardInput()
		{
			// Keyboard handling is delegated to the strategy, which is
			// ExternalKeyboardStrategies.None unless a subclass overrides
			// GetExternalKeyboardStrategy.
			var strat = this.GetExternalKeyboardStrategy();
			return strat.AcceptsExternalKeyboardInput(this);
		}

		public virtual void HandleExternalKeypress(Key key, object data)
		{
			var strat = this.GetExternalKeyboardStrategy();
			strat.HandleExternalKeypress(this, key, data);
		}
	}
}
