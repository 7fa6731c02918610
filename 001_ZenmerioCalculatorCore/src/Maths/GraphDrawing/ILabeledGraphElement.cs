/*
 * Graph element that holds labels. Callers can arrange the label holder, redoing an existing
 * arrangement if asked, read the maximum label count, and get the largest size the holder may take
 * for a given element size.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;

using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;

using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public interface ILabeledGraphElement : IGraphElement, IElement
    {
        void ArrangeLabelHolder(bool redoIfArranged);
        int GetMaxLabels();
        SizeF GetLabelHolderMaxSize(SizeF mySize);
    }
}
