/*
 * Builds the complex-number part of the settings list: a section title, a boolean row tied to a
 * ComplexNumberSettings instance, and a row that opens the implementation-notes screen.
 * GetComplexNumberRowsForModel returns those three rows in that order.
 */
using System.Collections.Generic;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common;
using System;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class ComplexNumberSettingsListItemFactory
    {
        public static IListItem ComplexNumberSectionTitleRow()
            => SettingsListItems.SectionTitleRow("Complex Numbers");

        /// <summary>
        /// The getter and setter lambdas capture zs, so the row reads and writes zs.RoundSmallParts
        /// on that object directly.
        /// </summary>
        public static IListItem RoundSmallPartsRow(ComplexNumberSettings zs)
            => ListItems.Boolean(() => zs.RoundSmallParts, s => zs.RoundSmallParts = s, "Round small parts");

        public static IListItem ImplementationNotesRow() {
            return ListItems.PushContext<IWindowScreenContext>("implementation notes",
                parent => new ComplexNumbersImplementationNotesScreenContext(parent)
            );
        }

        public static List<IListItem> GetComplexNumberRowsForModel(
            IListItemCaching cache,
            ComplexNumberSettings zs
        ) {
            var zt = ComplexNumberSectionTitleRow();
            var roundSmallPartsRow = RoundSmallPartsRow(zs);
            var notesRow = ImplementationNotesRow();
            return new List<IListItem>() { zt, roundSmallPartsRow, notesRow };
        }
    }
}
