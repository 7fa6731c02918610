/*
 * Reports the text color given at construction for every target; all other queries stay unset as
 * in EmptyStyleSheet.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal partial class TextColorStyleSheet : EmptyStyleSheet
  {
    Color TextColor { get; }

    public TextColorStyleSheet(Color textColor)
    {
      TextColor = textColor;
    }

    public override Color? GetTextColorQ(
      IStylable target, IStylable provider)
    {
      return TextColor;
    }
  }
}
