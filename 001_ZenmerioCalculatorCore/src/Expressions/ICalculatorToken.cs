namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Common;

    /// <summary>
    /// A token of a calculator expression: it shows a display string and carries attributes.
    /// </summary>
    public interface ICalculatorToken : IDisplayString, IAttributeCollection
    {
    }
}
