/*
 * Declares the solve context, which adds a Solve call to an action context driven by an external
 * keyboard; its flag says whether to refresh the UI. The triangle solver context builds on it: it
 * also moves between fields, performs updates, toggles the shown solution and reacts to a button
 * pressed on a named field. Two small enums name matrix edit modes and the selected side.
 */
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    public interface ISolveContext : IActionContext, IExternalKeyboard, IGetExternalEnterCommand
    {
        void Solve(bool updateUI);
    }

    public enum MatrixEditMode
    {
        Default,
        Resize,
        ResizeSystem,
    }

    public interface ITriangleSolverContext : IScreenContext, ISolveContext, IMoveFieldHorizontallyContext, IMoveFieldLeftRight, IPerformUpdate, IWindowActionScreenContext, IGetWindowModel
    {
        void ToggleSolution();
        void ButtonPressedOnFieldWithName(string fieldName);
    }

    public enum SelectedSide
    {
        Left,
        Right
    }
}
