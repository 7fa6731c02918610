/*
 * Offers shared right-paren key updaters for the calculator, equation and solve screens, each
 * fixed to a pair of strings. It also offers None, an object that does not update the key.
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics
{
    static class RightParenKeyUpdaters
    {

        static public RightParenKeyUpdater Calculator { get; } = new RightParenKeyUpdater("=)", "=");

        static public RightParenKeyUpdater Equation { get; } = new RightParenKeyUpdater("save", "save");

        static public RightParenKeyUpdater Solve { get; } = new RightParenKeyUpdater("solve", "solve");

        static public IRightParenKeyUpdater None { get; } = new RightParenKeyNotUpdater();
    }
}
