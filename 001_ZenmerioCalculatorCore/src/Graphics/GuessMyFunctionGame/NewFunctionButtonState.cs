/*
 * State of the guess-my-function game's button: give up, or ask for a new function.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    public enum NewFunctionButtonState
    {
        GiveUp,
        NewFunction
    }
}
