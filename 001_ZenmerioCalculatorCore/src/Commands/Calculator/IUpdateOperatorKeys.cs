/*
 * Combines window-model and keyboard access with lookups for drawing operator keys, highlighted or
 * not, and for highlighting programmable buttons.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public interface IUpdateOperatorKeys : IGetWindowModel, IGetKeyboard
    {
        string OperatorKeyBitmapPath(bool highlighted);
        bool ShouldHighlightProgrammableButton(string name, ProgrammingType state);
    }
}
