
/*
 * Contract for applying a window model read from any IGetWindowModel source.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IApplyWindowModel
    {
        void ApplyWindowModel(IGetWindowModel window);
    }
}
