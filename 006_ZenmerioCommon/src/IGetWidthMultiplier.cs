/*
 * Supplies a width multiplier as a float.
 */
namespace Zenmerio.Common
{
    public interface IGetWidthMultiplier
    {
        float GetWidthMultiplier();
    }
}
