/*
 * Fixes horizontal alignment to the value given at construction for every target; all other
 * queries keep EmptyStyleSheet's unset answers.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal partial class HorizontalAlignmentStyleSheet : EmptyStyleSheet
  {
    HorizontalAlignmentEnum MyHorizontalAlignment { get; }

    public HorizontalAlignmentStyleSheet(
      HorizontalAlignmentEnum align)
    {
      MyHorizontalAlignment = align;
    }

    public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(
      IStylable target, IStylable provider)
    {
      return MyHorizontalAlignment;
    }
  }
}
