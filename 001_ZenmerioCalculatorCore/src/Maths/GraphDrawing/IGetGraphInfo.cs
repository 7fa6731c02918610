/*
 * Lets a caller ask for a GraphInfo without knowing the concrete type. Both
 * IGetGraphInfoActionScreenContext and IGridlinesAndHashmarks extend it, so each of them also
 * supplies graph info.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public interface IGetGraphInfo
    {
        GraphInfo GetGraphInfo();
    }
}
