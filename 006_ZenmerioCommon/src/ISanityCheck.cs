/*
 * Reports whether the object's state passes a sanity check.
 */
namespace Zenmerio.Common
{
    public interface ISanityCheck
    {
        bool IsSane();
    }
}
