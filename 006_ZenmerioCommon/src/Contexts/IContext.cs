/*
 * Base context exposing the requirements it meets locally.
 */
namespace Zenmerio.Common.Contexts
{
    public interface IContext
    {
        Requirements LocalMetRequirements { get; }
    }
}
