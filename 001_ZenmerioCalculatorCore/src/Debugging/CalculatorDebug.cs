using System;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Debugging
{
    #if DEBUG
    internal static class CalculatorDebug 
    {
        public static void RecordAction(IAction action, IActionContext context)
        {
            var selContext = context as ICurrentExpressionContext;
            var property = (selContext as IGetCurrentExpression)?.GetCurrentExpression();
            string selText = property?.Value?.GetDisplayString();
            if (selText != null && selText.Trim().Length == 0)
            {
                selText = "(empty)";
            }
            CommonDebug.RecordOperation("Handling", action, "in", context, selText ?? "");
        }
    }
    #endif
}
