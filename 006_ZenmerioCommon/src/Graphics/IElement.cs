using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Resources;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Base UI element: a layout node that also handles touches, styling, invalidation, native
	/// backing, accessibility and clipboard.
	/// </summary>
	public interface IElement : ILayoutNode, ITouchHandler, IGetNativeListOffset, ISetDisplayMode, IGetBackgroundColor, IGetNativeScrollOffset, IHideSystemKeyboard,
		ITreeDescription, ITreeOwnerDescription, IInvalidate, IGetAccessibilityInfo,
		ICopyPaste, ICopyText, IPasteTo, IGetCopyPaste, IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IExternalKeyboard, IScrollerVisibilityChanged,
		IGetParent<IElement>
	{
		
		/// <summary>
		/// If true, an element with no parent is treated as not yet attached.
		/// </summary>
		bool ExpectsParent();
		AccessibilityInfo GetLocalAccessibilityInfo();

		/// <summary>
		/// Force either horizontal or vertical padding to avoid risk that anything could have different horizontal and vertical padding.
		/// </summary>
		void SetPadding(ThicknessF value);


		/// <summary>
		/// Return true if our screen wants the system keyboard
		/// </summary>
		bool GetWantsSystemKeyboard();

		/// <summary>
		/// Sets only the parent reference; it does not add this element to the parent's children.
		/// </summary>
		void SetParentReference(IElement value);

		/// <summary>
		/// Get default children, which are defined as those lying in ElementChildTypes.Default.
		/// </summary>
		IEnumerable<IElement> GetDefaultChildren();
		/// <summary>
		/// These getters split children by ElementChildTypes: existing list cells, scroll content
		/// and dummies.
		/// </summary>
		IEnumerable<IElement> GetExistingListCellChildren();
		IEnumerable<IElement> GetScrollContentChildren();
		IEnumerable<IElement> GetDummyChildren();

		ElementType GetElementType();

		/// <summary>
		/// Lay this element out again within a new arranged rect
		/// </summary>
		/// <param name="newArranged">New arranged size to use for layout</param>
		void ReLayout(RectangleF newArranged, bool setDisplayMode, InvalidationType invalidate, PointF externalDXY = default(PointF));

		/// <summary>
		/// Returns true when the content changed, so the caller knows to invalidate.
		/// </summary>
		bool UpdateContentFromModel();
		bool AcceptsTouches();
		IEnumerable<string> GetBitmapPaths();

		ResourceProvider GetResourceProvider();

		/// <summary>
		/// With tryAncestors, the lookup walks up the parents until one gives a menu.
		/// </summary>
		Commands.ICommonMenu GetRightClickMenu(bool tryAncestors);
		LinearMeasure Width { get; set; }
		LinearMeasure Height { get; set; }
		void CacheNativeScrollOffset();

		/// <summary>
		/// The Tree version applies the change to every descendant; the Local version only to this
		/// element.
		/// </summary>
		void FontSizeSettingChangedTree();
		void FontSizeSettingChangedLocal();

		/// <summary>
		/// Limits that clamp Width and Height during measuring.
		/// </summary>
		LinearMeasure MinWidth { get; set; }
		LinearMeasure MaxWidth { get; set; }
		LinearMeasure MinHeight { get; set; }
		LinearMeasure MaxHeight { get; set; }

		/// <summary>
		/// Children must be measured before this element is arranged.
		/// </summary>
		void MeasureChildren(SizeF available);

		/// <summary>
		/// Defined to clear whatever content this Element is holding onto, to free memory only.  Only intended for app pausing to free memory while the app is running in the background.
		/// </summary>
		void Pause();

		/// <summary>
		/// Pull back whatever was released in Pause(), and do any necessary prep to make the app show up again.
		/// </summary>
		void Resume();

		/// <summary>
		/// Draw renders the element and its subtree; LocalDraw renders only this element's own
		/// content.
		/// </summary>
		void Draw(GraphicsContext g);
		void LocalDraw(GraphicsContext g);

		/// <summary>
		/// Links a native control to this element; unregister it again when the element goes away.
		/// </summary>
		void RegisterNativeElement(INativeElement nativeElement);


		/// <summary>
		/// Unregister specified native element, and its children if unregisterChildren is true.
		/// </summary>
		void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren);

		INativeElement GetNativeElement();

		/// <summary>
		/// Arranges the children inside mySize, which has not yet been adjusted for padding.
		/// </summary>
		void UnadjustedArrangeChildren(SizeF mySize);

		/// <summary>
		/// The space left for children after this element's own adjustments.
		/// </summary>
		SizeF SizeForChildren { get; }
		void SetBackgroundColor(Color value);
		Color? GetSelectedBackgroundColor();

		/// <summary>
		/// Define this to be true if only a NativeElement can give an exact measure, false if we can measure ourselves.
		/// </summary>
		bool IsNativelySized { get; }

		/// <summary>
		/// As opposed to being marked hidden because of a pop transition (although pop handling could use this too).
		/// 
		/// The xamarin section of this class should set visibility in native elements.
		/// </summary>
		bool GetIsHidden();

		/// <summary>
		/// As opposed to hidden because of a pop transition (although pop handling could use this too).
		/// 
		/// </summary>
		void SetIsHidden(bool value);

		/// <summary>
		/// False while nothing can be drawn, for example before the element has a layout.
		/// </summary>
		bool GetCanDraw();

		void EditMenuStateChanged(bool showing);


		/// <summary>
		/// The frame set by the last Arrange, with margin applied but not padding.
		/// </summary>
		RectangleF Arranged { get; }
		/// <summary>
		/// Builds a scaled copy of this element under the given parent.
		/// </summary>
		IElement GetScaledElement(IElement parent, float factor);
	}
}
