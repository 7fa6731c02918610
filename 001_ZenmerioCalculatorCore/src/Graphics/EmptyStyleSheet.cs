/*
 * Base for single-purpose style sheets in which every query answers "unset": null for alignments,
 * colors, font and ghosted text, and ThicknessF.NaN() for both paddings. A subclass overrides only
 * the one property it supplies and leaves everything else unspecified. Targets and providers are
 * ignored throughout.
 */
using System;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal abstract class EmptyStyleSheet : ExpressionStyleSheet
  {
    /// <summary>
    /// White and black go to the ExpressionStyleSheet constructor, whose overridden getters here
    /// still report no colors.
    /// </summary>
    protected EmptyStyleSheet() : 
      base(Color.White, Color.Black)
    {
    }

    public override VerticalAlignmentEnum? GetVerticalAlignmentQ(
      IStylable target, IStylable provider)
    {
      return null;
    }

    public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
      IStylable target, IStylable provider)
    {
      return null;
    }

    public override string GetGhostedText(IStylable target, IStylable provider)
    {
      string result = null;
      return result;
    }

    public override Color? GetGhostedTextColorQ(IStylable target, IStylable provider)
    {
      return null;
    }

    public override Color? GetBackgroundColorQ(
      IStylable target, IStylable provider)
    {
      return null;
    }

    public override CommonFont GetFontQ(IStylable target,
      IStylable provider, float scale = Single.NaN)
    {
      return null;
    }

    public override ThicknessF GetMatrixPadding(
      IStylable target, IStylable provider)
    {
      return ThicknessF.NaN();
    }

    public override ThicknessF GetNonMatrixPadding(
      IStylable target, IStylable provider)
    {
      return ThicknessF.NaN();
    }

    public override Color? GetTextColorQ(
      IStylable target, IStylable provider)
    {
      return null;
    }
  }
}
