namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// A named variable of an expression, such as x.
    /// </summary>
    public interface IVariable
    {
    }
}
