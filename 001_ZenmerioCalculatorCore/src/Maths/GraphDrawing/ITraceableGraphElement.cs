using Zenmerio.Common.Plist;
using Zenmerio.Calculator.Core.Plist.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Plist.GeneratedActions;

using Zenmerio.Calculator.Core.Maths.Equations;

using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

using Zenmerio.Calculator.Core.Translation;
using Zenmerio.Common.Graphics.Native.NativeComponents;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.IOperatingSystems;
using Zenmerio.Calculator.Core.Expressions.LineMaking;
using Zenmerio.Common.Threading;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Exceptions;
using Zenmerio.Calculator.Core.Graphics.GestureRecognition;
using Zenmerio.Calculator.Core.Maths.Functions;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal interface ITraceableGraphElement : ILabeledGraphElement
    {
        /// <summary>
        /// Places the trace line at the given x in graph coordinates.
        /// </summary>
        void SetupTraceLine(double x);
    }
}
