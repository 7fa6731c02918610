/*
 * Number input and output modes; Fraction is pinned to 3, which matches its position in the list.
 */
namespace Zenmerio.Common
{
    public enum InputOutputMode
    {
        Decimal,
        Identity,
        SmartIdentity,     
        Fraction = 3,
        SmartFraction,
        MixedNumber

    }
}
