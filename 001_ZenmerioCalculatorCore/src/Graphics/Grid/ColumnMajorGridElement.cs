/*
 * Abstract GridElement base that adds nothing of its own: its constructor passes parent, the
 * nested data lists and the tap context straight to GridElement.
 */
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    internal abstract class ColumnMajorGridElement<TData> : GridElement<TData>
    {
        public ColumnMajorGridElement(
            IElement parent,
            List<List<TData>> data,
            ITappableGrid context)
            : base(parent, data, context)
        {}

    }
}
