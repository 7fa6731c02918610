/*
 * Accepts a dictionary operation, optionally applying it recursively.
 */
namespace Zenmerio.Common
{
    public interface IDictionaryOperationTarget
    {
        void PerformOperation(DictionaryOperation op, bool recursive);
    }
}
