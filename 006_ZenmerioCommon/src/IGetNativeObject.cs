/*
 * Supplies a platform-native object, untyped.
 */
namespace Zenmerio.Common
{
    public interface IGetNativeObject
    {
        object GetNativeObject();
    }
}
