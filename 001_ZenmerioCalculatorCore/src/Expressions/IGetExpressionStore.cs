using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Files;
using Zenmerio.Common.Graphics.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.ReferenceResources;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Resources.Colors;
using static Zenmerio.Common.CommandLine.CommandMakers.Extensions;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.CommandLine.CommandMakers;

namespace Zenmerio.Calculator.Core.Expressions
{
    public interface IGetExpressionStore
    {
        /// <summary>
        /// Store that holds the user expressions.
        /// </summary>
        UserExpressionStore GetExpressionStore();
    }
}
