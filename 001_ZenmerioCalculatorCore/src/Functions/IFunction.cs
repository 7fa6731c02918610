using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// A function of the calculator, built in or the user's, known to the user by its name.
    /// </summary>
    public interface IFunction : IGetFunctionName
    {
    }
}
