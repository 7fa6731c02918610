/*
 * Abstract GridElement base for row-major data. Its constructor forwards parent, the rows and the
 * optional tap context unchanged, and it adds no behaviour.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    internal abstract class RowMajorGridElement<TData> : GridElement<TData>
    {
        public RowMajorGridElement(IElement parent,
            List<List<TData>> data,
            ITappableGrid tappableContext = null)
            : base(parent, data, tappableContext)
        {}
    }
}
