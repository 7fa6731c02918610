/*
 * Builds single menu items for calculator menus: inserting tokens, toggling the angle mode,
 * copying a list, clearing, moving the cursor, and deleting or restoring history entries. Each
 * factory captures what it needs, wraps the work in an action, and passes title, action and
 * context to CommonMenuItems.Create. Most actions read the context back from the item when they
 * run, cast it to the type the factory was given, and run a command or a view-model method on it.
 * History restores end with a forced update of the history view so the list is redrawn.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
namespace Zenmerio.Calculator.Core.Menus
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Zenmerio.Calculator.Core.Commands;
    using Zenmerio.Calculator.Core.Commands.Calculator;
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Calculator.Core.Contexts.Calculator;
    using Zenmerio.Calculator.Core.Display;
    using Zenmerio.Calculator.Core.ListView;
    using Zenmerio.Common;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Graphics;
    using Zenmerio.Common.Graphics.ListView;

    static class CalculatorMenuItems
    {
        public static CommonMenuItem ProgrammableInsert(string tokenText, ICurrentExpressionContext context,
            string title = null, int cursorMoveCountOverride = -1)
        {
            if (title == null)
            {
                var disp = "@Display=";
                if (tokenText.Contains(disp))
                {
                    title = tokenText
                        .SubstringFromFirstOccurrence(disp)
                        .SubstringToFirstOccurrence("}");
                }
                if (title.IsNullOrEmpty())
                {
                    title = tokenText.RemoveCharactersInString("(,) ");
                }
            }

            var command = CalculatorCommands.ProgrammableInsert(tokenText, cursorMoveCountOverride);
            Action<CommonMenuItem> action = (itm) =>
            {
                var ctx = itm.Context as ICurrentExpressionContext;
                command.ExecuteAndUpdate(ctx);
            };
            return CommonMenuItems.Create(title, action, context);
        }

        /// <summary>
        /// The title and the target mode are fixed when the item is built, so the item shows the
        /// mode at that moment and must be rebuilt after a change. Its child menu is the Trig menu,
        /// built on demand from the window cast to ICurrentExpressionContext.
        /// </summary>
        public static ICommonMenuItem Angles(IGetWindowModel window)
        {
            var currentAngleMode = window.GetAngleModeViaWM();
            var toggleAngleMode = currentAngleMode.Toggle();
            Action<ICommonMenuItem> action = (itm) =>
            {
                window.GetSettingsViaWM().AngleMode = toggleAngleMode;
            };
            CommonMenuItem item = CommonMenuItems.Create(
                "Angles in " + currentAngleMode.ToString(),
                action,
                window,
                "Change to " + toggleAngleMode.ToString(),
                $@"Angles in {currentAngleMode}. Select to change.",
                null
                );
            item.SetChildMenuGetter(() => { return Menus.CalculatorMenus.Trig(window as ICurrentExpressionContext); }, true);
            
            return item;
        }

        #region copying lists
        /// <summary>
        /// Returns null when the element has no ListViewModel ancestor, or when the copy text is
        /// empty after removing the lines the predicate matches, so callers must check for null.
        /// </summary>
        public static CommonMenuItem CopyList(
            string title,
            IElement listDescendant,
            Predicate<string> removeLines = null)
        {
            CommonMenuItem rv = null;
            var listViewModelDescendant = listDescendant.FindAncestor<ListViewModel>();
            if (listViewModelDescendant != null)
            {
                var copyText = listViewModelDescendant.CopyText();
                copyText = copyText.RemoveLines(removeLines);
                if (copyText.IsNonempty())
                {
                    rv = Zenmerio.Common.Commands.SpecificCommonMenuItems.CopySpecial(title, listDescendant, copyText);
                }
            }
            return rv;
        }

        #endregion


        public static CommonMenuItem ClearAll(IClearAllActionContext ca)
        {
            Action<CommonMenuItem> action = (itm) =>
            {
                var ctx = itm.Context as IClearAllActionContext;
                new ClearAllCommand().ExecuteAndUpdate(ctx);
            };
            return CommonMenuItems.Create("Clear all (triple tap)",
                action,
                ca);
        }


        public static CommonMenuItem MoveCursorToIndex(ICurrentExpressionContext context, int toIndex, string title)
        {
            Action<CommonMenuItem> move = (itm) =>
            {
                var ctx = itm.Context as ICurrentExpressionContext;
                new MoveCursorToCommand(toIndex).ExecuteAndUpdate(ctx);
            };
            return CommonMenuItems.Create(title, move, context);
        }

        #region History Menus

        /// <summary>
        /// The title shows the entry's calculation in the menu font, coloured red.
        /// </summary>
        public static CommonMenuItem DeleteHistoryEntry(InputOutputPairElement entry)
        {
            var calc = entry.ListItem.GetCalculationString(true);

            Action<CommonMenuItem> action = (itm) =>
            {
                var entry1 = itm.Context as InputOutputPairElement;
                entry1?.DeleteRequested();
            };
            var displayCalc = AttributedStrings.CreateOrUpdate("Delete calculation " + calc, CommonFonts.Menu(), Color.Red);
            return CommonMenuItems.Create(displayCalc, action, entry);
        }

        /// <summary>
        /// The title's calculation string comes from a calculator list item created or recycled for
        /// this entry. When run, the action restores the entry and forces a history update.
        /// </summary>
        public static CommonMenuItem RestoreHistoryEntry(CalculatorHistoryEntry entry, CalculatorContext ctx)
        {
            var calc = InputOutputPairListItems.CreateOrRecycleCalculator(null, ctx, entry).GetCalculationString(true);

            Action<CommonMenuItem> action = (itm) =>
            {
                var ctxt1 = itm.Context as CalculatorContext;
                if (AnyType.ReturningNullCheck(ctxt1))
                {
                    var vm1 = ctxt1.DisplayHistory;
                    vm1.RestoreDeletedEntry(entry);
                    vm1.ForceUpdate(true, ctxt1);
                }
            };
            var displayCalc = "Restore calculation " + calc;
            return CommonMenuItems.Create(displayCalc, action, ctx);
        }

        /// <summary>
        /// Restores every entry, then updates the history once. The loop runs over a copy made by
        /// ToList, so restoring may change the list passed in without breaking the iteration.
        /// </summary>
        public static CommonMenuItem RestoreAllHistoryEntries(List<CalculatorHistoryEntry> entries, CalculatorContext ctx)
        {
            var displayCalc = "Restore all deleted calculations";

            Action<CommonMenuItem> action = (itm) =>
            {
                var ctxt2 = itm.Context as CalculatorContext;
                if (AnyType.ReturningNullCheck(ctxt2))
                {
                    var vm2 = ctxt2.DisplayHistory;
                    foreach (var entry in entries.ToList())
                    {
                        vm2.RestoreDeletedEntry(entry);
                    }
                    vm2.ForceUpdate(true, ctxt2);
                }
            };
            return CommonMenuItems.Create(displayCalc, action, ctx);
        }
        #endregion
    }
}
