/*
 * Matrix and non-matrix padding both come from one caller-supplied function applied to the target
 * being styled; the provider is ignored and all other queries stay unset.
 */
using System;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal partial class PaddingStyleSheet : EmptyStyleSheet
  {
    Func<IStylable, ThicknessF> PaddingGetter { get; }

    public PaddingStyleSheet(Func<IStylable, ThicknessF> paddingGetter)
    {
      PaddingGetter = paddingGetter;
    }

    public override ThicknessF GetNonMatrixPadding(
      IStylable target, IStylable provider)
    {
      return PaddingGetter(target);
    }

    public override ThicknessF GetMatrixPadding(
      IStylable target, IStylable provider)
    {
      return PaddingGetter(target);
    }
  }
}
