/*
 * An element that pairs a drawer model with a drawer. Styling, padding, background, accessibility,
 * measuring and drawing are forwarded to the model's style sheet or to DrawerStatics.
 * DrawerElements builds these elements, or reuses one whose parent matches. The scaling helper
 * wraps a scaled copy of the model in a new element.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    #region DrawerElements

    public class DrawerElement : AbstractDrawerElement
    {
        private IDrawerModel _Model { get; set; }

        private IDrawer _Drawer { get; set; }

        /// <summary>
        /// Needs a model to be set: unlike GetStyleSheet, there is no null-conditional here.
        /// </summary>
        public override void SetStyleSheet(IStyleSheet sheet) => GetSpecificDrawerModel().SetStyleSheet(sheet);

        public override IStyleSheet GetStyleSheet() => GetSpecificDrawerModel()?.GetStyleSheet();

        public override string ToShortString()
        {
            var name = base.ToShortString();
            var model = GetSpecificDrawerModel();
            // When the model reports text, a space and that text are appended; otherwise the
            // model's debug name is appended directly, including when the model is null.
            if (model?.GetText() is string text) name += " " + text;
            else name += AnyType.DebugName(model, true);
            return name;
        }

        public override IDrawerModel GetSpecificDrawerModel() => _Model;

        /// <summary>
        /// Replaces only the model; the drawer set at construction stays, and CreateOrUpdate relies
        /// on that when recycling.
        /// </summary>
        public virtual void SetDrawerModel(IDrawerModel model) => _Model = model;

        public override IDrawer GetDrawer() => _Drawer;

        public override void LocalDraw(GraphicsContext g) => DrawerStatics.LocalDraw(g, this);

        public override ThicknessF GetPadding() => this.GetPaddingViaSS();

        public override void SetBackgroundColor(Color value) => this.SetStyleSheetBackgroundColorQ(value);

        public override void SetPadding(ThicknessF value) => this.SetStyleSheetPaddingQ(value);

        public override Color GetBackgroundColor() => GetSpecificDrawerModel().GetBackgroundColorViaSS();

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            if (_Model is AbstractExpressionUIState)
            {
                CommonDebug.DoNothing();
            }
            return DrawerStatics.DoUnadjustedMeasureSelfAfterMeasuringChildren(internalAvailable, this);
        }

        protected override void AdjustDrawingPosition(GraphicsContext g) => this.AdjustDrawingPositionForPadding(g);

        public DrawerElement(IElement parent, IDrawerModel model, IDrawer drawer)
    : base(parent)
        {
            _Model = model;
            if (model is IExpressionUIState)
            {
                CommonDebug.DoNothing();
            }
            _Drawer = drawer;
        }

        public override AccessibilityInfo GetAccessibilityInfo(bool tryHard = false) => GetSpecificDrawerModel().GetAccessibilityInfo();

        /// <summary>
        /// Shares the other element's model and drawer references instead of copying the objects;
        /// the style sheet is then read and written through that model.
        /// </summary>
        public DrawerElement(DrawerElement other)
            : base(other)
        {
            _Model = other._Model;
            _Drawer = other._Drawer;
            SetStyleSheet(other.GetStyleSheet());
        }

        /// <summary>
        /// Can return null when there is no model or the model gives no scaled copy; the sealed
        /// override below routes every scaled-element request through this virtual.
        /// </summary>
        public virtual IDrawerElement GetScaledDrawerElement(IElement parent, float scale) => this.GetNaiveScaledDrawerElement(parent, scale);

        public sealed override IElement GetUnarrangedScaledElement(IElement parent, float scale) => GetScaledDrawerElement(parent, scale);
    }

    #endregion DrawerElements

    public static class DrawerElements
    {
        public static DrawerElement FromModel(IElement parent, IDrawerModel model, IDrawer drawer) => new DrawerElement(parent, model, drawer);

        /// <summary>
        /// recycleMe is reused only when it is a DrawerElement whose parent equals parent. It then
        /// takes the new model but keeps its old drawer, even if drawer differs. Otherwise a new
        /// element is built.
        /// </summary>
        public static DrawerElement CreateOrUpdate(IElement parent, IDrawerModel model, IDrawer drawer, IDrawerElement recycleMe)
        {
            if (recycleMe as DrawerElement is DrawerElement old && old.GetParent() == parent)
            {
                old.SetDrawerModel(model);
                return old;
            }
            return FromModel(parent, model, drawer);
        }
    }

    public static class IDrawerElementAdditions
    {
        public static IDrawerElement GetNaiveScaledDrawerElement(this IDrawerElement element, IElement parent, float scale)
        {
            // Stays null when the element has no model or GetScaledDrawerModel returns null, which
            // the DrawerModel base does for every scale unless overridden.
            IDrawerElement scaledDrawerElement = null;
            var model = element.GetSpecificDrawerModel();
            if (model != null)
            {
                var scaledModel = model.GetScaledDrawerModel(scale);
                if (scaledModel != null)
                {
                    var backgroundColor = element.GetBackgroundColor();
                    var drawer = element.GetDrawer();

                    scaledDrawerElement = new DrawerElement(parent, scaledModel, drawer);
                    // The original element's drawer and background color carry over to the new
                    // element around the scaled model.
                    scaledDrawerElement.SetBackgroundColor(backgroundColor);
                }
            }

            return scaledDrawerElement;
        }
    }
}
