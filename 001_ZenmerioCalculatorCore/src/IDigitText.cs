/*
 * Contract exposing a read-only DigitText string for its implementers.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IDigitText
    {
        string DigitText { get; }
    }
}
