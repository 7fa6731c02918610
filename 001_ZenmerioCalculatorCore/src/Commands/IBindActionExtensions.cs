/*
 * Binds calculator keys to commands. BindKeyPress wraps a key name in a short-press KeyAction and
 * registers it with the binder. The digit and variable helpers use it to map each key name to an
 * insert command for the matching character.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Commands
{
    public static class IBindActionExtensions
    {
        public static void BindKeyPress(this IBindAction manager, string keyName, IGenericCommand command, KeyType keyType = KeyType.Calculator)
        {
            // Every key bound through here answers a short press, as the keyboard sends it; the key
            // type defaults to Calculator (an on-screen key).
            var action = new KeyAction(keyName, KeyActionType.ShortPress, keyType);
            manager.BindAction(action, command);
        }

        /// <summary>
        /// Makes ten bindings, from "key_0" through "key_9". Each inserts its own digit as text and
        /// uses the default Calculator key type.
        /// </summary>
        public static void BindDigits(this IBindAction bindAction)
        {
            bindAction.BindKeyPress("key_0", CalculatorCommands.InsertDigit("0"));
            bindAction.BindKeyPress("key_1", CalculatorCommands.InsertDigit("1"));
            bindAction.BindKeyPress("key_2", CalculatorCommands.InsertDigit("2"));
            bindAction.BindKeyPress("key_3", CalculatorCommands.InsertDigit("3"));
            bindAction.BindKeyPress("key_4", CalculatorCommands.InsertDigit("4"));
            bindAction.BindKeyPress("key_5", CalculatorCommands.InsertDigit("5"));
            bindAction.BindKeyPress("key_6", CalculatorCommands.InsertDigit("6"));
            bindAction.BindKeyPress("key_7", CalculatorCommands.InsertDigit("7"));
            bindAction.BindKeyPress("key_8", CalculatorCommands.InsertDigit("8"));
            bindAction.BindKeyPress("key_9", CalculatorCommands.InsertDigit("9"));
        }

        /// <summary>
        /// Only x and y get variable keys here. Each key inserts its letter as the variable name.
        /// </summary>
        public static void BindVariables(this IBindAction bindAction)
        {
            bindAction.BindKeyPress("key_x", CalculatorCommands.InsertVariable("x"));
            bindAction.BindKeyPress("key_y", CalculatorCommands.InsertVariable("y"));
        }
    }
}
