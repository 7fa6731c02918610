
/*
 * Assembly-internal contract for supplying the CalculatorWindowStyleSheets of a window.
 */
namespace Zenmerio.Calculator.Core
{
    interface IGetWindowStyleSheets
    {
        CalculatorWindowStyleSheets GetWindowStyleSheets();
    }
}
