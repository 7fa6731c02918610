/*
 * Holds one shared PasteActionManager for pasting tokens, created once as a
 * TokensPasteActionManager.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Actions
{
    public class CalculatorPasteActionManagers
    {
        public static PasteActionManager Tokens { get; } = new TokensPasteActionManager();
    }
}
