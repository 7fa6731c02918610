/*
 * Labeled graph element that can also set up a trace line at a given x value. It adds only
 * SetupTraceLine, so anything traceable must also arrange and size its labels.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common;


using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal interface ITraceableGraphElement : ILabeledGraphElement
    {
        void SetupTraceLine(double x);
    }
}
