/*
 * Contract for a readable and writable LabelGraph flag on an object.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IGetSetLabelGraph
    {
        bool LabelGraph { get; set; }
    }
}
