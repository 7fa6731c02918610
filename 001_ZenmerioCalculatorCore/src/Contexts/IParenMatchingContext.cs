/*
 * Gives paren matching one call that makes its context refresh the combined equals and
 * right-parenthesis key. The method takes no arguments, so the context must work out the key's new
 * state itself.
 */
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Contexts
{
    public interface IParenMatchingContext
    {
        void UpdateEqualsRightParenKey();
    }
}
