/*
 * Lets an element be given the MeasureStrategy used for its measuring.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface IRequestMeasureStrategy
    {
        void RequestMeasureStrategy(MeasureStrategy strategy);
    }
}
