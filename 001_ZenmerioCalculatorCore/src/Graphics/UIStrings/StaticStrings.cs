/*
 * Fixed UI text: the Equations tab's right button title.
 */
namespace Zenmerio.Calculator.Core.Graphics.UIStrings
{
    internal static class StaticStrings
    {
        public const string EquationsTabRightButtonTitle = "Mode";
    }
}
