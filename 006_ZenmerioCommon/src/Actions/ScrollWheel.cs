/*
 * An action that carries a scroll-wheel movement as an integer delta.
 */
namespace Zenmerio.Common.Actions
{
    public class ScrollWheel : CalculatorAction
    {
        public int Delta { get; set; }

        public ScrollWheel(int delta)
        {
            Delta = delta;
        }
    }
}
