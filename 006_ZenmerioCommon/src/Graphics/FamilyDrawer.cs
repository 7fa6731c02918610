/*
 * Drawer families choose a model drawer for each concrete model type. Most GetDrawer overloads
 * return null by default, three throw, and subclasses override the ones they support. Draw,
 * GetDrawingBounds and DoUnadjustedMeasure start here and call the model's Resolve methods,
 * passing this family. FamilyDrawers exposes shared default, simple and settings-title families,
 * and builds chains of families.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    #region Drawer

    /// <summary>
    /// Chooses the model drawer to use for each kind of drawer model.
    /// </summary>
    public abstract class FamilyDrawer : IDrawer
    {
        public FamilyDrawer()
        {
        }

        public virtual IModelDrawer<ListDrawerModel> GetDrawer(ListDrawerModel list) { return null; }

        public virtual IModelDrawer<DotDrawerModel> GetDrawer(DotDrawerModel model) { return null; }

        public virtual IModelDrawer<TextElementModel> GetDrawer(TextElementModel model) { return null; }

        public virtual IModelDrawer<TextWithHint> GetDrawer(TextWithHint twh) { return null; }

        public virtual IModelDrawer<TextExpressionUIState> GetDrawer(TextExpressionUIState state) { return null; }

        public virtual IModelDrawer<HorizontalLineDrawerModel> GetDrawer(HorizontalLineDrawerModel model){ return null; }

        public virtual IModelDrawer<AdjustableNumberExpressionUIState> GetDrawer(AdjustableNumberExpressionUIState model) { return null; }

        public virtual IModelDrawer<ImageDrawerModel> GetDrawer(ImageDrawerModel image) { return null; }

        /// <summary>
        /// Unlike the null-returning overloads, the grid, matrix and nailable defaults throw
        /// BreakingException, so a family that receives these models has to override them.
        /// </summary>
        public virtual IModelDrawer<ConcreteExpressionUIStateGrid> GetDrawer(ConcreteExpressionUIStateGrid grid) { throw new BreakingException(); }

        public virtual IModelDrawer<MatrixExpressionUIState> GetDrawer(MatrixExpressionUIState state) { throw new BreakingException(); }

        public virtual IModelDrawer<NailableExpressionUIState> GetDrawer(NailableExpressionUIState nailable) { throw new BreakingException(); }

        public virtual IModelDrawer<ExpressionUIStateList> GetDrawer(ExpressionUIStateList list) { return null; }

        /// <summary>
        /// Builds a new element on every call, with this family as its drawer; no existing element
        /// is reused here, unlike DrawerElements.CreateOrUpdate.
        /// </summary>
        public virtual IDrawerElement GetDrawerElement(IElement parent, IDrawerModel model) { return DrawerElements.FromModel(parent, model, this); }

        /// <summary>
        /// Each of these three delegates to the model and passes this family back to it.
        /// </summary>
        public bool Draw(GraphicsContext g, RectangleF rect, IDrawerModel model) => model.ResolveDraw(g, rect, this);

        public RectangleF GetDrawingBounds(RectangleF available, IDrawerModel model) => model.ResolveGetDrawingBounds(available, this);

        public SizeF DoUnadjustedMeasure(SizeF internalAvailable, IDrawerModel model) => model.ResolveDoUnadjustedMeasure(internalAvailable, this);
    }

    #endregion Drawer

    public static class FamilyDrawers
    {
        public static FamilyDrawer Default { get; } = new DefaultDrawer();

        public static FamilyDrawer Simple { get; } = new SimpleDrawer();

        public static FamilyDrawer SettingsTitle { get; } = new SettingsTitleDrawer();

        /// <summary>
        /// Its initializer reads Simple and Default, so it must stay below them: static
        /// initializers run in text order, and moving it up would put nulls in the chain.
        /// </summary>
        public static FamilyDrawer SimpleDefault = new ChainedFamilyDrawer(new List<FamilyDrawer>() { Simple, Default });
        /// <summary>
        /// Builds a new two-family chain on each call, keeping the order of the arguments.
        /// </summary>
        public static FamilyDrawer Chained(FamilyDrawer family1, FamilyDrawer family2) => new ChainedFamilyDrawer(new List<FamilyDrawer>() { family1, family2 });
    }

    internal class SettingsTitleDrawer : DefaultDrawer
    {
        /// <summary>
        /// Only the two text overloads change: plain text uses the shared Text drawer, and
        /// text-with-hint uses the settings-title drawer.
        /// </summary>
        public override IModelDrawer<TextElementModel> GetDrawer(TextElementModel model) => ModelDrawers.Text;

        public override IModelDrawer<TextWithHint> GetDrawer(TextWithHint twh) => ModelDrawers.SettingsTitle;
    }

    internal class SimpleDrawer : DefaultDrawer
    {
        public SimpleDrawer() { }

        /// <summary>
        /// Draws a text-with-hint the way plain text is drawn.
        /// </summary>
        public override IModelDrawer<TextWithHint> GetDrawer(TextWithHint model) => ModelDrawers.TextWithHintAsText;
    }
}
