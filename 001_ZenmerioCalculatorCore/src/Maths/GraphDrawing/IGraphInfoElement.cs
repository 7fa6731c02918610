/*
 * An element carrying a GraphInfo that can be read and replaced.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
    public interface IGraphInfoElement : IElement, ILayout
    {
        GraphInfo GraphInfo { get; set; }
    }
}
