/*
 * Vertically centers a target whose drawer model is a matrix-type ExpressionUIStateList, and
 * otherwise falls back to MatrixStyleSheet's alignment.
 */
using System.Drawing;

using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics
{
  internal class SystemOfEquationsContextStyleSheet : MatrixStyleSheet
  {
    public SystemOfEquationsContextStyleSheet(Color fg, Color bg) :
      base(fg, bg)
    {
    }

    public override VerticalAlignmentEnum? GetVerticalAlignmentQ(
      IStylable target, IStylable provider)
    {
      // A target that does not implement IGetDrawerModel, or whose drawer model is not an
      // ExpressionUIStateList, leaves list null.
      var target2 = target as IGetDrawerModel;
      ExpressionUIStateList list = target2?.GetDrawerModel() as
        ExpressionUIStateList;
      // Centering requires all three conditions; a matrix list whose first entry is not an
      // AbstractExpressionUIStateGrid falls through to the base.
      if (list.SafeFirstOrDefault() is AbstractExpressionUIStateGrid &&
        list != null && list.StateType == ExpressionUIStateType.Matrix)
      {
        return VerticalAlignmentEnum.Center;
      }

      else
      {
        return base.GetVerticalAlignmentQ(target, provider);
      }
    }
  }

  /// <summary>
  /// Sheet of the matrix overlay; styled as a matrix.
  /// </summary>
  internal class MatrixOverlayStyleSheet : MatrixStyleSheet
  {
  }

  /// <summary>
  /// Sheet of a system's solution entries; styled as a matrix.
  /// </summary>
  internal class SystemOfEquationsSolutionEntryStyleSheet : MatrixStyleSheet
  {
  }
}
