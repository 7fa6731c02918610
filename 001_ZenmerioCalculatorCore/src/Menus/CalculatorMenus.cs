/*
 * Builds the calculator's context and key menus: copy menus for history entries, tables and
 * equations, insert menus for functions, constants, powers, zeroes and roots, and cursor-jump
 * menus. Most builders turn a space-separated list of insert strings or computed strings into
 * ICommonMenuItem objects and pass them to CommonMenus.FromTitleAndItems. Several builders return
 * null when the context lacks a needed interface or the edition is not the pro calculator, so
 * callers must handle a missing menu. Exponential and Zeroes first format table rows into aligned
 * text with FauxColumns, then pair each row's text with an insert string computed from the same
 * powers in the same order.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
namespace Zenmerio.Calculator.Core.Menus
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zenmerio.Calculator.Core.Contexts;
    using Zenmerio.Calculator.Core.Display;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Calculator.Core.Expressions.User;
    using Zenmerio.Calculator.Core.Graphics;
    using Zenmerio.Calculator.Core.Maths;
    using Zenmerio.Common;
    using Zenmerio.Common.Commands;
    using Zenmerio.Common.Contexts;
    using Zenmerio.Common.Graphics;
    using Zenmerio.Common.Maths;
    using Zenmerio.Common.Maths.DisplayStrings;
    using Zenmerio.Common.Resources;
    using JCore = Calculator.Core;

    internal static class CalculatorMenus
    {
        /// <summary>
        /// Label for the copy item that holds the lossless answer; the leading dots match the style
        /// of the " . . . without commas" label built in InputOutputPair.
        /// </summary>
        public const string AllDigitsTitle = " . . . all available digits";

        public const string ConstantsSource = "{299792458@Display=c} {9.80665@Display=g} {6.6740%208E-11@Display=G}";

        /// <summary>
        /// Keeps menu labels short: null becomes "", and any string longer than 15 characters is
        /// cut to its first 8 plus an ellipsis, so an 18-character "123456789012345678" becomes
        /// "12345678…", while a 15-character string is kept whole.
        /// </summary>
        public static string Abbreviate(string shortenMe)
        {
            var returnValue = shortenMe ?? "";

            if (returnValue.Length > 15)
            {
                returnValue = returnValue.Substring(0, 8) + "…";
            }

            return returnValue;
        }

        public static ICommonMenu InputOutputPair(InputOutputPairElement entry)
        {
            // The abbreviated forms appear only in labels; the copy items below carry the full
            // input and output text.
            var input = entry.CopyInput();
            var output = entry.CopyOutput();

            var inputQuoted = StringAdditions.WrapInQuotes(Abbreviate(input));
            var outputQuoted = StringAdditions.WrapInQuotes(Abbreviate(output));

            var copyInput = SpecificCommonMenuItems.CopySpecial("Copy input " + inputQuoted, entry, input);
            var copyOutput = SpecificCommonMenuItems.CopySpecial("Copy output " + outputQuoted, entry, output);
            var items = new List<ICommonMenuItem> { copyInput, copyOutput };

            // For example, "1,234,567" gives "1234567"; an output without commas gives an
            // identical string, and the extra copy item is skipped.
            var outputSansComma = output.Replace(",", "", StringComparison.Ordinal);

            if (outputSansComma != output)
            {
                var outputSansCommaQuoted = StringAdditions.WrapInQuotes(Abbreviate(outputSansComma));
                
                var copyOutputSansComma = CommonMenuItems.ForElement(" . . . without commas " + outputSansCommaQuoted, entry, e => WJOperatingSystem.Current.SetCopyPasteBufferContents(outputSansComma, (IGetNativeObject)e));
                items.Add(copyOutputSansComma);
            }

            // Answer may be null when the entry has no list item or history entry. In that case no
            // all-digits item is added below.
            var answer = entry.ListItem?.HistoryEntry?.Answer;

            // The provider captures answer, and it is only invoked or handed on inside branches
            // that have already checked answer for null.
            const string allDigitsLabel = AllDigitsTitle;
            // ReSharper disable once ImplicitlyCapturedClosure
            Func<string> allDigitsValueProvider = () => answer.GetDisplayStringWithoutAttributes(DecimalDisplayOptionsFactory.Lossless);

            // A fast answer is rendered now so the all-digits item can be dropped when it adds
            // nothing new, that is, when it equals the shown output or its comma-free form.
            if (answer != null && answer.CanGetDisplayStringQuickly())
            {
                var allDigitsValue = allDigitsValueProvider();

                if (allDigitsValue != output && allDigitsValue != outputSansComma)
                {
                    var copyOutputAllDigits = SpecificCommonMenuItems.CopySpecial(allDigitsLabel, entry, allDigitsValue);

                    items.Add(copyOutputAllDigits);
                }
            }
            else if (answer != null)
            {
                //// So this at least doesn't block the UI thread.

                var copyOutputAllDigits = SpecificCommonMenuItems.CopySpecial(allDigitsLabel, entry, allDigitsValueProvider);

                // In this branch the provider itself is passed rather than its result, so the
                // lossless string is computed later instead of while the menu is being built;
                // there is no duplicate check here.
                items.Add(copyOutputAllDigits);
            }

            // The delete item is always the last entry, after the copy items.
            var deleteItem = CalculatorMenuItems.DeleteHistoryEntry(entry);
            items.Add(deleteItem);

            // The menu is built with an empty title.
            var returnValue = new CommonMenu(AttributedStrings.Empty(), items);

            return returnValue;
        }

        public static ICommonMenu Clear(ICurrentExpressionContext context)
        {
            ICommonMenu returnValue = null;

            // Returns null for any context that cannot clear everything; otherwise the menu has
            // the single Clear all item.
            if (context is IClearAllActionContext clearAllActionExpressionContext)
            {
                var clearAll = CalculatorMenuItems.ClearAll(clearAllActionExpressionContext);

                returnValue = CommonMenus.FromTitleAndItems("Clear", new ICommonMenuItem[] { clearAll });
            }

            return returnValue;
        }

        public static ICommonMenu DeleteKey(IScreenContext context)
        {
            ICommonMenu returnValue = null;

            // Returns null unless the context supports undeletion; an empty undeletion list is
            // replaced by one text-only item so the menu never opens blank.
            if (context is IUndeletionContext undeletionContext)
            {
                IEnumerable<ICommonMenuItem> undeletions = undeletionContext.GetUndeletionMenuItems();

                if (undeletions.SafeCount() == 0)
                {
                    undeletions = new List<ICommonMenuItem> { CommonMenuItems.TextOnly("Nothing to undelete") };
                }

                returnValue = CommonMenus.FromTitleAndItems("Undelete", undeletions);
            }

            return returnValue;
        }

        internal static ICommonMenu ModeledForDigit(string digit, ICurrentExpressionContext currContext)
        {
            // Yields null when no recents menus are configured in the global settings.
            return GlobalCalculatorSettings.G.RecentsMenus?.GetRecentsMenu(digit, currContext);
        }

        public static ICommonMenu Constants(ICurrentExpressionContext context)
        {
            var functions = ConstantsSource;

            return CalculatorMenus.FromTitleAndProgrammableInserts(context, "Constants", functions);
        }

        /// <summary>
        /// The angles item is inserted at index 0, so it comes first, ahead of the six trig
        /// functions; this relies on the returned menu's Items being a mutable list.
        /// </summary>
        public static ICommonMenu Trig(ICurrentExpressionContext context)
        {
            var functions = "sin(_) cos(_) tan(_) csc(_) sec(_) cot(_)";
            
            var returnValue = FromTitleAndProgrammableInserts(context, "Trig", functions);

            var anglesItem = CalculatorMenuItems.Angles(context as IGetWindowModel);

            returnValue.Items.Insert(0, anglesItem);

            return returnValue;
        }

        public static CommonMenu Functions(ICurrentExpressionContext context)
        {
            var functions = "ln(_) log(_) abs(_) cbrt(_) fact(_) y1(_) y2(_) y3(_) y4(_)";

            return CalculatorMenus.FromTitleAndProgrammableInserts(context, "Functions", functions);
        }

        /// <summary>
        /// Maps a function-list key to its menu; any unlisted source falls back to the Functions
        /// menu, the same as FUNC.
        /// </summary>
        public static ICommonMenu ForFunctionListSource(ICurrentExpressionContext context, JCore.Commands.Calculator.FunctionListSource source)
        {
            switch (source)
            {
                case JCore.Commands.Calculator.FunctionListSource.FUNC:

                    return CalculatorMenus.Functions(context);

                case JCore.Commands.Calculator.FunctionListSource.CNST:

                    return CalculatorMenus.Constants(context);

                case JCore.Commands.Calculator.FunctionListSource.TRIG:

                    return CalculatorMenus.Trig(context);

                case JCore.Commands.Calculator.FunctionListSource.MATRIX:

                    return CalculatorMenus.Matrix(context);

                default:
                    return CalculatorMenus.Functions(context);
            }
        }

        /// <summary>
        /// Splits the source string with ToHumanFriendlyList and turns each entry into a
        /// programmable insert item for the given context; the Select is lazy and is passed
        /// straight to FromTitleAndItems.
        /// </summary>
        public static CommonMenu FromTitleAndProgrammableInserts(ICurrentExpressionContext context, string title, string humanFriendlyFunctions)
        {
            var items = humanFriendlyFunctions.ToHumanFriendlyList().Select(str => (ICommonMenuItem)CalculatorMenuItems.ProgrammableInsert(str, context));
            var returnValue = CommonMenus.FromTitleAndItems(title, items);
            return returnValue;
        }

        /// <summary>
        /// Thin wrapper over PowersOfTen.Illion, used by Zeroes to pair with the Illiard name.
        /// </summary>
        private static string IllionForPower(int power)
        {
            var returnValue = PowersOfTen.Illion(power);

            return returnValue;
        }

        public static ICommonMenu Summation(ICurrentExpressionContext context)
        {
            ICommonMenu returnValue = null;

            // Non-pro editions get null; the pro edition gets four items, sumY1 through sumY4,
            // labelled "summation of y1" to "summation of y4".
            if (CalculatorAppEnvironment.IsProCalculator())
            {
                var items = new List<ICommonMenuItem>();

                for (var i = 1; i <= 4; i++)
                {
                    var item = CalculatorMenuItems.ProgrammableInsert($"sumY{i}( , )", context, $"summation of y{i}");
                    items.Add(item);
                }

                returnValue = CommonMenus.FromTitleAndItems("Summations", items);
            }

            return returnValue;
        }

        /// <summary>
        /// Builds a menu of E-notation inserts for the powers 24, 21, down to 3 and then -3 down to
        /// -24, skipping 0, with each label showing the value, its abbreviation and its prefix name
        /// as aligned columns.
        /// </summary>
        public static ICommonMenu Exponential(ICurrentExpressionContext context)
        {
            // With the cursor after a non-digit, or at the start, the prefix is "1", so power 3
            // inserts "1E3"; after a digit the prefix is empty and the insert "E3" attaches to the
            // number already typed.
            var prefix = Prefix1OrEmpty(context);

            var rows = new List<List<string>>();

            var items = new List<ICommonMenuItem>();

            for (var power = 24; power >= -24; power -= 3)
            {
                if (power == 0)
                {
                    continue;
                }

                var row = new List<string>();
                var prefixMultiple = PowersOfTen.Prefix(power);

                // A row is added only for powers that PowersOfTen.Prefix names; a power with no
                // prefix name adds no row.
                if (prefixMultiple != null)
                {
                    rows.Add(row);

                    var value = prefix + "E" + power;

                    var abbreviation = PowersOfTen.abbreviationForPower(power) ?? "";

                    row.Add(value);
                    row.Add(abbreviation);
                    row.Add(prefixMultiple);
                }
            }

            var font = new AttributedString("",
                () => CommonFonts.Menu(), System.Drawing.Color.Black); 

            // FauxColumns pads the cells of each row into one aligned string measured with the
            // menu font.
            var columns = AttributedStrings.FauxColumns(rows, font, HorizontalAlignmentEnum.Left, 2);

            // Walks the same powers in the same order as the first loop and takes the next
            // formatted row off the front of the list each time, so item text and insert string
            // stay paired.
            for (var power = 24; power >= -24; power -= 3)
            {
                if (power == 0)
                {
                    continue;
                }

                var column = columns[0];
                var colText = column.Text;

                columns.RemoveAt(0);

                var input = prefix + "E" + power;

                var item = CalculatorMenuItems.ProgrammableInsert(input, context, colText);

                items.Add(item);
            }

            var returnValue = CommonMenus.FromTitleAndItems("", items);

            return returnValue;
        }

        /// <summary>
        /// Returns "" when there is no current expression; otherwise it returns "1" unless the
        /// token just before the cursor is a digit.
        /// </summary>
        private static string Prefix1OrEmpty(ICurrentExpressionContext context)
        {
            var expression = context.GetCurrentExpression()?.Value;

            var prefix = "";

            if (expression != null)
            {
                var index = expression.GetCursorLogicalIndex();
                var previous = expression.GetTokenBeforeCursorLogicalIndex(index);

                if (previous == null || !previous.IsDigit(true))
                {
                    prefix = "1";
                }
            }

            return prefix;
        }

        /// <summary>
        /// Builds a table-style menu of inserts that append 3, 6, up to 21 zeroes, labelled with
        /// the short-scale name and, where it differs, the long-scale name; the header row supplies
        /// the menu title.
        /// </summary>
        public static ICommonMenu Zeroes(ICurrentExpressionContext context)
        {
            var prefix = Prefix1OrEmpty(context);

            var rows = new List<List<string>>();

            var firstRow = new List<string> { "Zeroes", "U.S.", "Some E.U." };
            rows.Add(firstRow);

            var items = new List<ICommonMenuItem>();

            // max is 24, and the loop bound is exclusive, so the powers run 3, 6, 9, 12, 15, 18
            // and 21, giving seven rows after the header.
            var max = 6 * 4;

            for (var power = 3; power < max; power += 3)
            {
                var row = new List<string>();

                // Only the first row spells out its zeroes, as prefix plus "000"; the others show
                // a count such as "x6".
                row.Add(power == 3 ? prefix + "000" : "x" + power);
                
                var illion = CalculatorMenus.IllionForPower(power);
                var illiard = PowersOfTen.Illiard(power);

                row.Add(illion);

                // The third cell is added only when the two names differ, so some rows have two
                // cells instead of three.
                if (illiard != illion)
                {
                    row.Add(illiard);
                }

                rows.Add(row);
            }

            var font = new AttributedString("",
                () => CommonFonts.Menu(), System.Drawing.Color.Black);

            var columns = AttributedStrings.FauxColumns(rows, font, HorizontalAlignmentEnum.Left, 2);

            for (var power = 3; power < max; power += 3)
            {
                // Row 0 is the header, so power 3 reads row 1, power 6 reads row 2, and so on; for
                // example, power 6 with prefix "1" inserts "1000000".
                var column = columns[power / 3];
                var columnText = column.Text;

                var input = prefix + new string('0', power);

                var item = CalculatorMenuItems.ProgrammableInsert(input, context, columnText);

                items.Add(item);
            }

            // The aligned header row becomes the menu title, so its column positions line up with
            // the items beneath it.
            var returnValue = CommonMenus.FromTitleAndItems(columns[0].Text, items);

            return returnValue;
        }

        /// <summary>
        /// Lazy sequence of eight items: cube root first, then nroot inserts for the 4th through
        /// 10th roots, each labelled with its ordinal name.
        /// </summary>
        public static IEnumerable<ICommonMenuItem> RootItems(ICurrentExpressionContext context)
        {
            yield return CalculatorMenuItems.ProgrammableInsert("cbrt( )", context, "cube root");

            for (var root = 4; root <= 10; root++)
            {
                var name = $"{Ordinals.NameForNth(root)} root";

                yield return CalculatorMenuItems.ProgrammableInsert($"nroot({root}, )", context, name, 1);
            }
        }

        /// <summary>
        /// Passes the lazy RootItems sequence straight through with an empty title.
        /// </summary>
        public static ICommonMenu Roots(ICurrentExpressionContext context)
        {
            var items = RootItems(context);

            var returnValue = CommonMenus.FromTitleAndItems("", items);

            return returnValue;
        }

        // ReSharper disable PossibleMultipleEnumeration

        public static List<ICommonMenuItem> List<TChild>(ListElement<TChild> list) where TChild : IElement
        {
            // Adds one copy item for each child with non-empty copy text, then a "Copy row" item
            // when at least one child had text, and always a final "Copy entire table" item. Each
            // child must implement ICopyText, or the cast throws InvalidCastException.
            var items = new List<ICommonMenuItem>();

            var all = "";
            var first = true;

            foreach (var child in list.Children)
            {
                var copy = ((ICopyText)child).CopyText();

                if (!string.IsNullOrEmpty(copy))
                {
                    var copyAll = Abbreviate(copy);

                    var copyItem = SpecificCommonMenuItems.CopySpecial("Copy " + copyAll, list, copy);

                    items.Add(copyItem);

                    // The first flag makes the single-space separators go between entries only, so
                    // copies "a" and "b" give "a b" with no leading space.
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        all += " ";
                    }

                    all += copy;
                }
            }

            if (!first)
            {
                var copyRow = SpecificCommonMenuItems.CopySpecial("Copy row", list, all);

                items.Add(copyRow);
            }

            var copyItems = CalculatorMenuItems.CopyList("Copy entire table", list);

            items.Add(copyItems);
            return items;
        }

        // ReSharper restore PossibleMultipleEnumeration

        public static CommonMenu UserEquation(EquationListItemElement element)
        {
            // Builds the equation menu: copy the bare expression, copy the full name-with-value
            // display when it differs, and copy all equations.
            var calcEquation = element.Expression;

            var fullDisplay = calcEquation.FullDisplayNameWithValue();

            var expressionDisplay = calcEquation.Expression.GetDisplayString();

            var only = fullDisplay == expressionDisplay;

            var copyExpression = SpecificCommonMenuItems.CopySpecial("Copy " + Abbreviate(expressionDisplay), element, expressionDisplay);

            // When the two displays match, this slot is null and is passed as null in the items
            // array given to FromTitleAndItems.
            var copyFullDisplay = only ? null : SpecificCommonMenuItems.CopySpecial("Copy " + Abbreviate(fullDisplay), element, fullDisplay);

            // The predicate passed to CopyList matches null, blank or whitespace strings and a
            // lone "=".
            var copyAllEquations = CalculatorMenuItems.CopyList("Copy all equations", element, str => string.IsNullOrWhiteSpace(str) || str == "=");

            var returnValue = CommonMenus.FromTitleAndItems("", new ICommonMenuItem[] { copyExpression, copyFullDisplay, copyAllEquations });
            return returnValue;
        }

        public static ICommonMenu ResolveTokenInserts(TokenInsertsMenu menu, ICurrentExpressionContext context, string title = null)
        {
            // ToList materializes the items here, so each programmable insert is created once,
            // when the menu is built.
            var items = menu.ProgrammingStrings.Select(str => (ICommonMenuItem)CalculatorMenuItems.ProgrammableInsert(str, context)).ToList();

            var returnValue = CommonMenus.FromTitleAndItems(title, items);

            return returnValue;
        }

        /// <summary>
        /// The checks run in order: a target of 0 reads "to 0" and a target equal to the length
        /// reads "to end", even if they are also backward or forward moves; otherwise it gives the
        /// distance, so moving from 5 to 3 gives "back 2".
        /// </summary>
        private static string GetCursorMoveTitle(int fromIndex, int toIndex, int expressionLength)
        {
            if (toIndex == 0)
            {
                return "to 0";
            }
            else if (toIndex == expressionLength)
            {
                return "to end";
            }
            else if (toIndex < fromIndex)
            {
                var back = fromIndex - toIndex;

                return "back " + back;
            }
            else
            {
                var forward = toIndex - fromIndex;

                return "forward " + forward;
            }
        }

        /// <summary>
        /// Lazily yields jump targets whose offset doubles from 10 in the given direction, kept
        /// strictly inside the expression, then always ends with 0 for a negative direction or the
        /// expression length otherwise. With cursor 5 and length 50 going right it yields 15, 25,
        /// 45 and then 50; with cursor 35 going left it yields 25, 15 and then 0.
        /// </summary>
        public static IEnumerable<int> GetCursorToIndexes(ICurrentExpressionContext context, int direction)
        {
            var currentIndex = context.GetCurrentExpression().GetCursorLogicalIndex();
            var expressionLength = context.GetCurrentExpression().GetCursorLength();

            var delta = 10 * direction;
            var toIndex = currentIndex + delta;

            // The strict bounds keep the loop from yielding 0 or the length itself, so the final
            // endpoint is never yielded twice; a zero direction skips the loop and yields only the
            // length.
            while (toIndex > 0 && toIndex < expressionLength && delta != 0)
            {
                yield return toIndex;
                delta *= 2;
                toIndex = currentIndex + delta;
            }

            if (direction < 0)
            {
                yield return 0;
            }
            else
            {
                yield return expressionLength;
            }
        }

        /// <summary>
        /// The cursor position is read again here to build each item's title, separately from the
        /// lazy enumeration inside GetCursorToIndexes.
        /// </summary>
        public static ICommonMenu MoveCursor(ICurrentExpressionContext context, string menuTitle, int direction)
        {
            var indexes = CalculatorMenus.GetCursorToIndexes(context, direction);

            var propertyStore = context.GetCurrentExpression();

            var currentIndex = propertyStore.GetCursorLogicalIndex();
            var expressionLength = propertyStore.GetCursorLength();

            var items = new List<ICommonMenuItem>();

            foreach (var toIndex in indexes)
            {
                var menuItemTitle = GetCursorMoveTitle(currentIndex, toIndex, expressionLength);

                var item = CalculatorMenuItems.MoveCursorToIndex(context, toIndex, menuItemTitle);
                
                items.Add(item);
            }

            var returnValue = CommonMenus.FromTitleAndItems(menuTitle, items);

            return returnValue;
        }

        /// <summary>
        /// A direction of 1 makes the targets move toward the end of the expression.
        /// </summary>
        public static ICommonMenu Right(ICurrentExpressionContext context)
        {
            var returnValue = CalculatorMenus.MoveCursor(context, "Right", 1);
            return returnValue;
        }

        /// <summary>
        /// A direction of -1 makes the targets move toward the start of the expression.
        /// </summary>
        public static ICommonMenu Left(ICurrentExpressionContext context)
        {
            var returnValue = CalculatorMenus.MoveCursor(context, "Left", -1);
            return returnValue;
        }

        public static ICommonMenu Pi(ICurrentExpressionContext context)
        {
            var menuValues = "π/2 π/4 1/π 2/π sqrt(2π) sqrt(π/2)".ToHumanFriendlyList();

            var items = new List<ICommonMenuItem>();

            foreach (var menuValue in menuValues)
            {
                // Values not already ending in ")" are wrapped in parentheses, so "π/2" is
                // inserted as "(π/2)" and stays grouped beside neighbouring tokens, while
                // "sqrt(2π)" is inserted as written; the label is always the unwrapped value.
                var item = CalculatorMenuItems.ProgrammableInsert(menuValue.EndsWithInvariant(")") ? menuValue : string.Format("({0})", menuValue), context, menuValue, 0);

                items.Add(item);
            }

            var returnValue = CommonMenus.FromTitleAndItems("π", items);

            return returnValue;
        }

        /// <summary>
        /// The insert strings use the same "_" placeholder format as the Functions and Trig menus.
        /// </summary>
        public static ICommonMenu Matrix(ICurrentExpressionContext context)
        {
            var functions = "dot(_) cross(_) det(_) mInverse(_) rowReduce(_) eigenValues(_) eigenVectors(_)";
            
            var returnValue = FromTitleAndProgrammableInserts(context, "Vector+Matrix", functions);

            return returnValue;
        }

        public static ICommonMenu MatrixList(ICurrentExpressionContext context)
        {
            var items = new List<ICommonMenuItem>();

            foreach (var matrix in MatrixStringConstants.AllMatrixNames)
            {
                // Each matrix name is inserted with "Matrix" prepended and shown with the bare
                // name as its label.
                var item = CalculatorMenuItems.ProgrammableInsert("Matrix" + matrix, context, matrix);
                items.Add(item);
            }

            return CommonMenus.FromTitleAndItems("Matrices", items);
        }
    }
}
