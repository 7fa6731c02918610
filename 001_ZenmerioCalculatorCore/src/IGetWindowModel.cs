
/*
 * Contract for supplying a CalculatorWindowModel; IApplyWindowModel takes such a source.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IGetWindowModel
    {
        CalculatorWindowModel GetWindowModel();
    }
}
