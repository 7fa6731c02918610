/*
 * Distinguishes calculator keys from external text and special keys.
 */
namespace Zenmerio.Common.Actions
{
    public enum KeyType
    {
        Calculator,
        ExternalText,
        ExternalSpecial
    }
}
