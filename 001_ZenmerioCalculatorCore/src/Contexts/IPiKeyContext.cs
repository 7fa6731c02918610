/*
 * Screen context with window-model access through which the pi key can be changed. CanUpdatePiKey
 * reports whether the key may change now, and UpdatePiKey applies one of the states nested in
 * PiKeyUpdater, so callers can test before updating.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Rational = System.Numerics.BigInteger;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;

namespace Zenmerio.Calculator.Core.Contexts
{
    public interface IPiKeyContext : IScreenContext, IGetWindowModel
    {
        bool CanUpdatePiKey();
        void UpdatePiKey(PiKeyUpdater.PiKeyState state);
    }
}
