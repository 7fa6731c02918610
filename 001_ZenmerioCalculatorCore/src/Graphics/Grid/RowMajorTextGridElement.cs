/*
 * Grid of attributed-string rows whose drawer comes from ModelDrawers.RowMajorTextGrid and is
 * stored as Drawer by GridElement's constructor.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    internal class RowMajorTextGridElement
        : RowMajorGridElement<AttributedString>
    {
        public RowMajorTextGridElement(IElement parent, List<List<AttributedString>> textRows, ITappableGrid context)
            : base(parent, textRows, context)
        {}

        public override GridDrawer<AttributedString> CreateDrawer(List<List<AttributedString>> data)
        {
            return ModelDrawers.RowMajorTextGrid(data);
        }

        /// <summary>
        /// Null whenever the factory's drawer is not a RowMajorTextGridDrawer, because the cast
        /// uses as.
        /// </summary>
        public RowMajorTextGridDrawer GetRowMajorTextGridDrawer()
        {
            return this.Drawer as RowMajorTextGridDrawer;
        }
    }
}
