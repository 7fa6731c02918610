/*
 * Internal constant holding the title of the options button.
 */
namespace Zenmerio.Calculator.Core
{
    internal static class TitleBarInfoStatics
    {
        public const string OptionsButtonTitle = "options";
    }
}
