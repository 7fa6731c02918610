/*
 * Whether a flexible-dictionary operation loads, saves, or checks.
 */
namespace Zenmerio.Common
{
    public enum FlexibleDictionaryOperationType
    {
        Load, Save, Check
    }
}
