using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Commands;

namespace Zenmerio.Calculator.Core
{
}
