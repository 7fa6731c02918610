/*
 * Context for the expression under edit. It joins window screen actions, undo and redo, the user
 * expression store and a clear strategy, and adds the deletion strategy that delete keys follow.
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts.LoadSave;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public interface ICurrentExpressionContext : IWindowActionScreenContext, IUndoRedoActionContext, IGetExpressionStore, IGetClearStrategy
    {
        DeletionStrategy GetDeletionStrategy();
    }
}
