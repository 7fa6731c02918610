/*
 * Answers each style query as the provider's parent would, and adds no values of its own. Each of
 * the six overrides takes the provider's parent and passes the same target to the matching ViaSS
 * lookup, with that parent as the new provider. A subclass can call the base method and adjust the
 * answer it inherits, as the scaling sheet does with fonts.
 */
using Zenmerio.Common.Graphics;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// This is a stylesheet which, when asked about a thing, asks its parent for the answer, and does nothing.
    /// This allows NESTED style sheets.
    /// </summary>
    public class AncestorModifyingStyleSheet : StyleSheet
    {
        public AncestorModifyingStyleSheet() : base()
        {
        }

        public override Color? GetBackgroundColorQ(IStylable target, IStylable provider)
        {
            IStylable gp = provider.GetParent();
            return target.GetBackgroundColorViaSS(gp);
        }

        public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
        {
            // The scale is passed on unchanged, so the ancestor's font lookup sizes the font as
            // the caller asked.
            IStylable gp = provider.GetParent();
            return target.GetFontViaSS(gp, scale);
        }

        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
        {
            IStylable gp = provider.GetParent();
            return target.GetHorizontalAlignmentViaSS(gp);
        }

        public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
        {
            IStylable gp = provider.GetParent();
            return target.GetPaddingViaSS(gp);
        }

        public override Color? GetTextColorQ(IStylable target, IStylable provider)
        {
            IStylable gp = provider.GetParent();
            return target.GetTextColorViaSS(gp);
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
        {
            IStylable gp = provider.GetParent();
            return target.GetVerticalAlignmentViaSS(gp);
        }
    }
}
