/*
 * Exposes a read-only function name.
 */
namespace Zenmerio.Common
{
    public interface IGetFunctionName
    {
        string FunctionName { get; }
    }
}
