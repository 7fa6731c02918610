/*
 * Adds settable calculator ad text to the base platform app contract.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public interface IPlatformCalculatorFamilyApp : IPlatformApp
    {
		string CalculatorAdText { get; set; }
    }
}
