/*
 * Provides helpers for graph labels: building one styled text label, filling and arranging the
 * label holder from nested lists of label states, and drawing that holder when labeling is on.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    internal static class ILabeledGraphElementAdditions
    {
        /// <summary>
        /// Returns a one-item list holding a constant text state styled with the given color and
        /// the graph label font size truncated to int; the element itself is not read.
        /// </summary>
        public static List<IExpressionUIState> CreateStyledGraphLabelStates(this ILabeledGraphElement element, string text, System.Drawing.Color color)
        {
            var textState = TextExpressionUIStates.Constant(text);
            var fontSize = (int)CalculatorFonts.GraphLabelFontSize();
            textState.SetStyleSheet(CalculatorStyleSheets.GraphLabelStyleSheet(color, fontSize));
            return new List<IExpressionUIState>() { textState };
        }

        public static void DrawGraphLabels(this ILabeledGraphElement element, GraphicsContext g)
        {
            // Nothing is drawn when labeling is off, when the font scale factor is zero or
            // negative, or when no holder exists. The holder draws from the origin.
            if (((IGetGraphSettings)element).GetGraphSettings().LabelGraph)
                if (((IGetGraphInfo)element).GetGraphInfo().FontScaleFactor > 0)
                {
                    var holder = element.GraphLabelHolder;
                    if (holder == null)
                        return;
                    holder.RecursiveDraw(g, PointF.Empty);
                }
        }

        public static void PrepareGraphLabels(this ILabeledGraphElement element, List<List<IExpressionUIState>> list, bool recycleLabelsWhenDone = true)
        {
            // The holder is filled before it is arranged.
            element.GraphLabelHolder.PrepareGraphLabels(list, element);
            element.ArrangeLabelHolder(true);
        }
    }
}
