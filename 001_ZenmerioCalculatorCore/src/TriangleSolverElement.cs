using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Graphics.TouchStates.WriteExpression;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common.Actions;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures.Scroll;
using Zenmerio.Common.Gestures.SwipeTouchStates;
using Zenmerio.Common.Graphics.Accessibility;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Resources.Buttons;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Graphics.TouchStates.Accelerometer;
using Zenmerio.Calculator.Core.Graphics.TouchStates.WriteExpression.WriteSolution;
using Zenmerio.Calculator.Core.Maths.Accelerometer;
using Zenmerio.Calculator.Core.Maths.ErrorCalculation;
using Zenmerio.Calculator.Core.Maths.SolutionExplanation;
using Zenmerio.Common.CommandLine.CommandMakers;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics.AttributedStrings;
using Zenmerio.Common.Graphics.Buttons;
using Zenmerio.Common.Graphics.Drawing;
using Zenmerio.Common.Graphics.Native.Layers;
using Zenmerio.Common.Graphics.ScrollableLists;
using Zenmerio.Common.Maths.TextScalers.Structs;
using Zenmerio.Common.Maths.StringMangling;
using Zenmerio.Common.Maths.TextScalers.StructScalers;
using Zenmerio.Common.Resources.Colors;
using Zenmerio.Common.Resources.Fonts;
using Setting = Zenmerio.Common.Graphics.Setting;

namespace Zenmerio.Calculator.Core
{
}
