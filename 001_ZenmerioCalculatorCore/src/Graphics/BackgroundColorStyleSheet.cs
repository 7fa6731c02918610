/*
 * Answers every background-color query with the color given at construction; all other queries
 * keep the unset answers of EmptyStyleSheet.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal class BackgroundColorStyleSheet : EmptyStyleSheet
  {
    public BackgroundColorStyleSheet(Color backgroundColor)
    {
      _BackgroundColor = backgroundColor;
    }

    public override Color? GetBackgroundColorQ(
      IStylable target, IStylable provider)
    {
      return _BackgroundColor;
    }
  }
}
