/*
 * Declares the contract every element in the layout tree fulfils. An element knows its parent
 * through a getter and a setter and reaches its children through four separate sequences (default,
 * list cell, scroll content and drawer), so a walk over the tree has to pick which ones to follow.
 * Through ILayout it takes Measure, Arrange and Layout calls, and it exposes the resulting
 * Measured size and Arranged rectangle as read-only values. An element can also be tied to one
 * native element through RegisterNativeElement, UnregisterNativeElement and GetNativeElement.
 */
using System.Collections.Generic;
using System.Drawing;
using ElementPath = System.Collections.Generic.List<Zenmerio.Calculator.Core.Graphics.Framework.IElement>;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Gestures;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface IElement : ILayout, IBindAccessory, IBindSelectItem, ITouchHandler, IGetNativeScrollOffset, IHideSystemKeyboard, IRequestArrangeStrategy, IRequestMeasureStrategy
    {
        ThicknessF GetPadding();
        IElement GetParent();
        bool GetWantsSystemKeyboard();
        void SetParent(IElement value);
        IEnumerable<IElement> GetDefaultChildren();
        IEnumerable<IElement> GetExistingListCellChildren();
        IEnumerable<IElement> GetScrollContentChildren();
        IEnumerable<IElement> GetDrawerChildren();
        ElementType GetElementType();

        /// <summary>
        /// Width, Height and their min and max bounds below are settable LinearMeasure values,
        /// unlike the read-only Measured and Arranged.
        /// </summary>
        LinearMeasure Width { get; set; }
        LinearMeasure Height { get; set; }

        void ClearAllCaches();

        void CacheNativeScrollOffset();

        LinearMeasure MinWidth { get; set; }
        LinearMeasure MaxWidth { get; set; }
        LinearMeasure MinHeight { get; set; }
        LinearMeasure MaxHeight { get; set; }
        SizeF Measured { get; }
        RectangleF Arranged { get; }      

        void MeasureChildren(SizeF available);

        bool HasLayout { get; }
        void ClearLayout();
        

        void Pause();
        void Resume();

        void Draw(GraphicsContext g);

        void RegisterNativeElement(INativeElement nativeElement);

        /// <summary>
        /// With unregisterChildren the caller chooses whether the unregistration also covers this
        /// element's children.
        /// </summary>
        void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren);

        INativeElement GetNativeElement();

        void UnadjustedArrangeChildren(SizeF mySize);

        void Invalidate();

        void PrepareToLayout(RectangleF rect);

        void TranslateArranged(PointF dxy);

        SizeF SizeForChildren { get; }

        // The background color for the element.
        Color BackgroundColor { get; }
        
        /// <summary>
        /// Nullable, unlike BackgroundColor, so an element can have no selected background color at
        /// all.
        /// </summary>
        Color? GetSelectedBackgroundColor();

        bool IsNativelySized { get; }
        bool GetIsHidden();
        void SetIsHidden(bool value);

        bool GetCanDraw();
    }
}
