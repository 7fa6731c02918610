namespace Zenmerio.Calculator.Core.Functions
{
    /// <summary>
    /// A function of the calculator, built in or the user's.
    /// </summary>
    public interface IFunction
    {
    }
}
