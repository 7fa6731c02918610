/*
 * Defines nine eigenvector display styles: None, then unit circle or unit square variants for each
 * signed axis.
 */
namespace Zenmerio.Calculator.Core
{
    public enum EigenvectorShowStyle
    {
        None,
        UnitCircleXPos,
        UnitCircleYPos,
        UnitCircleXNeg,
        UnitCircleYNeg,
        UnitSquareXPos,
        UnitSquareYPos,
        UnitSquareXNeg,
        UnitSquareYNeg
    }
}
