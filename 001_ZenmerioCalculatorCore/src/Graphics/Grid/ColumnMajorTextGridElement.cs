/*
 * Text grid whose data is a list of string columns. It supplies a ColumnMajorTextGridDrawer, which
 * GridElement's constructor stores as Drawer.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    internal class ColumnMajorTextGridElement
        : ColumnMajorGridElement<string>
    {
        public ColumnMajorTextGridElement(IElement parent, List<List<string>> textColumns, ITappableGrid context)
            : base(parent, textColumns, context)
        { }

        public override GridDrawer<string> CreateDrawer(List<List<string>> data)
        {
            return new ColumnMajorTextGridDrawer(data);
        }

        /// <summary>
        /// Yields null whenever Drawer is not a ColumnMajorTextGridDrawer, because the cast uses
        /// as.
        /// </summary>
        public ColumnMajorTextGridDrawer GetColumnMajorTextGridDrawer()
        {
            return this.Drawer as ColumnMajorTextGridDrawer;
        }
    }
}
