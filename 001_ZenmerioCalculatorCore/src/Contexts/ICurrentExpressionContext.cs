using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.SolutionExplanation;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Gestures.MouseWheel;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Buttons;
using Zenmerio.Common.Graphics.ListView.TextBox;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Maths.TextScalers.Structs;
using Zenmerio.Common.Maths.StringMangling;
using Zenmerio.Common.Resources.Colors;
using Zenmerio.Common.Maths.Numbers.Ordering;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Actions;
using Zenmerio.Common.CommandLine.CommandMakers;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Keyboard;
using Setting = Zenmerio.Common.Graphics.Setting;
using Zenmerio.Common.Resources.Buttons;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Expression screen context with undo and redo, an expression store, and a clear strategy.
    /// </summary>
    public interface ICurrentExpressionContext : IWindowActionScreenContext, IUndoRedoActionContext, IGetExpressionStore, IGetClearStrategy
    {
        /// <summary>
        /// Strategy for deleting content.
        /// </summary>
        DeletionStrategy GetDeletionStrategy();
    }
}
