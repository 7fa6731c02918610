/*
 * Supplies the target that pastes are sent to.
 */
namespace Zenmerio.Common
{
    public interface IGetPasteTo
    {
        IPasteTo GetPasteTo();
    }
}
