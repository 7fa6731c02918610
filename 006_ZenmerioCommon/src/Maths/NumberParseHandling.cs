/*
 * Three number-parsing modes; Default is 0, so an unset field selects it.
 */
namespace Zenmerio.Common.Maths
{
    public enum NumberParseHandling
    {
        Default,
        Coefficient,
        EmptyToZero,
    }
}
