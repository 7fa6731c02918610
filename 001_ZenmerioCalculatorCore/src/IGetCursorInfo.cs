/*
 * Contract mapping a touch point to cursor information for that location.
 */
using System.Drawing;

using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
    public interface IGetCursorInfo
    {
        TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation);
    }
}
