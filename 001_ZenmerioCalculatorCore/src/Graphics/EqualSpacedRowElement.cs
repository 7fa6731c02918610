/*
 * Lays out a row of child elements while giving no explicit width to any child. It also supplies
 * its own right-click menu built from the calculator's menu list. The non-generic class at the end
 * fixes the entry type to IElement.
 */
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Menus;

namespace Zenmerio.Calculator.Core.Graphics
{
    class EqualSpacedRowElement<TEntry> : FixedWidthRowElement<TEntry>
        where TEntry: IElement
    {
        public EqualSpacedRowElement(IElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Every child gets null here, so this method never sets a width for any child, and the
        /// base row class decides how to size them.
        /// </summary>
        public override int? GetWidthForChild(TEntry child, int childIndex, float myInternalWidth)
        {
            return null;
        }

        public override ICommonMenu GetLocalRightClickMenu()
        {
            var items = CalculatorMenus.List(this);

            // The menu has an empty title and only the items listed for this element.
            return CommonMenus.FromTitleAndItems("", items);
        }
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            return base.DoUnadjustedMeasure(internalAvailable);
        }
    }

    /// <summary>
    /// Shorthand for rows whose entries are plain IElement values.
    /// </summary>
    class EqualSpacedRowElement : EqualSpacedRowElement<IElement>
    {
        public EqualSpacedRowElement(IElement parent)
            : base(parent)
        {
        }
    }
}
