/*
 * Lets any implementer hand out its user expression store, so callers can reach stored user
 * expressions without knowing the concrete context type.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Expressions
{
    public interface IGetExpressionStore
    {
        UserExpressionStore GetExpressionStore();
    }
}
