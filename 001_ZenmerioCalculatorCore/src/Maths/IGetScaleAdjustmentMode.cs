/*
 * Gives callers the current ScaleAdjustmentMode.
 */
namespace Zenmerio.Calculator.Core.Maths
{
    internal interface IGetScaleAdjustmentMode
    {
        ScaleAdjustmentMode GetScaleAdjustmentMode();
    }
}
