/*
 * Three choices for how far native unregistration reaches: none, top level, or recursive.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public enum NativeElementUnregistrationHandling
    {
        None,
        TopLevelOnly,
        Recursive
    }
}
