/*
 * An action context that also takes external keyboard input and supplies an external enter
 * command. It adds a single ClearAll entry point for the clear-all action.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
    public interface IClearAllActionContext : IActionContext, IExternalKeyboard, IGetExternalEnterCommand
    {
        void ClearAll();
    }
}
