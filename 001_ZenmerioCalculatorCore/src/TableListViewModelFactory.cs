/*
 * Builds the rows of the equation value table in two modes. In auto mode the x values come from
 * TableSettings; in ask mode each row is an editable expression the user typed, parsed as an x
 * value. Both paths lay out one EqualSpacedRowElement per x value, with the x cell first and one y
 * cell per usable equation in list order. They then put a header row from FirstRowElement at index
 * 0 and mark it as a section title. Auto mode counts an equation as usable when it is on, valid
 * and yields a function; ask mode takes that list from its caller.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    internal static class TableListViewModelFactory
    {
        /// <summary>
        /// Header row: the first equation's first variable name, then "name=expression" for each
        /// valid equation with a non-blank expression. Assumes the first equation has at least one
        /// variable name, and with no equations the header has no cells.
        /// </summary>
        static EqualSpacedRowElement FirstRowElement(IElement parent, List<UserEquation> equations, List<UserEquation> validEquations, CommonFont font)
        {
            // Add the top element for the top/left
            EqualSpacedRowElement firstRow = new EqualSpacedRowElement(parent);
            firstRow.SetBackgroundColor(Color.FromArgb(255, 190, 190, 193));
            if (equations.Count > 0)
            {
                string name = equations[0].VariableNames[0];
                TextElement xTextElement = new TextElement(firstRow, name, font, Color.Black);
                firstRow.Children.Add(xTextElement);
            }

            // This counts every equation, skipped ones included, so each colour index is the
            // equation's position in the full list; for [A invalid, B valid], B gets colour index
            // 1.
            int numEquations = 0;
            foreach (UserEquation userEquation in equations)
            {
                // Bail if it is not valid --- it should appear as trailing with no equation
                if (!validEquations.Contains(userEquation))
                {
                    numEquations++;
                    continue;
                }

                string displayName = userEquation.FullDisplayName();
                string displayString = userEquation.GetExpressionDisplayStringNonEditing();
                if (!string.IsNullOrWhiteSpace(displayString))
                {
                    string fullDisplayString = displayName + "=" + displayString;
                    var mode = userEquation.EquationsTabType;
                    Color color = UserExpressionStore.UserEquationColor(null, numEquations, mode);

                    TextElement yTextElement = new TextElement(firstRow, fullDisplayString, font, color);
                    yTextElement.TryToBeAccessible = false;

                    firstRow.Children.Add(yTextElement);
                }
                numEquations++;
            }
            return firstRow;
        }

        public static CommonFont GetTableFont()
        {
            return CommonFonts.TextFont(float.NaN);
        }

        public static IEnumerable<IListItem> GetAutoModeRowsForModel(IElement parent, IGetWindowModel window, TableSettings settings, List<UserEquation> equations, IListScreenContext context)
        {
            settings.ClearCache();
            var values = settings.XValues;
            int numXValues = values.Count;
            int numEquations = equations.Count;
            CommonFont font = GetTableFont();

            var rows = new List<EqualSpacedRowElement>();

            // One row per x value, each starting with its x cell; y cells are appended later
            // equation by equation, so columns follow equation order.
            for(int i = 0; i < numXValues; i++)
            {
                EqualSpacedRowElement rowElement = new EqualSpacedRowElement(parent);
                // We will always show that there is an xValue
                string displayValue = values[i].DisplayStringWithCurrentSettings(window);
                TextElement xValueElement = new TextElement(rowElement, displayValue, font, Color.Black);
                xValueElement.TryToBeAccessible = false;
                rowElement.Add(xValueElement);
                rows.Add(rowElement);
            }

            // What the validEquations are
            var validEquations = new List<UserEquation>();
            for(int i = 0; i < numEquations; i++)
            {
                UserEquation userEquation = equations[i];
                if (userEquation.IsOnAndValid())
                {
                    // Create the function
                    using (var parameter = EvaluationParameters.NonChecking())
                    {
                        // All calls to function happen inside this using block, before the
                        // evaluation parameters are disposed. An equation whose function is null
                        // is left out of validEquations and gets no column.
                        var function = userEquation.Function(window, parameter);
                        if (function != null)
                        {
                            validEquations.Add(userEquation);
                            Color color = userEquation.GetColor(null, i);

                            // You can calculate it! Add it to each row
                            for(int j = 0; j < numXValues; j++)
                            {
                                // Example: with 3 x values and equations [E0 valid, E1 off, E2
                                // valid], every data row ends up with the x cell plus two y cells.
                                double x = values[j];

                                // Create our attributed string and element
                                AttributedString yDisplay = new AttributedString(function(x).DisplayStringWithCurrentSettings(window), font, color);
                                var rowElement = rows[j];
                                TextElement yTextElement = new TextElement(rowElement,yDisplay);
                                yTextElement.TryToBeAccessible = false;
                                rowElement.Add(yTextElement);
                            }
                        }
                    }
                }
            }

            // The header is built after evaluation because it needs the final validEquations list.
            EqualSpacedRowElement firstRow = FirstRowElement(parent, equations, validEquations,font);
            rows.Insert(0,firstRow);

            foreach (var row in rows)
            {
                var padding = ThicknessF.ProportionalThicknessIN(.1f, 0.04f, .1f, 0.04f);
                row.SetPadding(padding);
            }

            // Ask mode changes nothing here beyond a debug log line.
            if (settings.Mode == TableSettings.TableSettingsMode.Ask)
            {
                CommonDebug.WriteLine("Ask mode; need stuff here.");
            }


            // With no x values the list holds only the header.
            var items = rows.Select(e => ListItems.Concrete(e)).ToList<IListItem>();
            // The first row is a (non-selectable) section title
            items.FirstOrDefault()?.SetIsSectionTitle(true);
            return items;
        }


        /// <summary>
        /// Rows come from the user's stored expressions, and the row at ActiveRowIndex is drawn as
        /// being touched. validEquations is supplied by the caller and is not rechecked here.
        /// </summary>
        public static IListViewModel CreateOrUpdateAskModeModel(WindowModelElement parent, AskModeTableSettings settings, List<UserEquation> equations, List<UserEquation> validEquations, AskModeTableContext context, IListViewModel recycleMe)
        {
            var rows = new List<EqualSpacedRowElement>();
            var contentRows = settings.Expressions;
            CommonFont font = GetTableFont();
            int selectedRow = settings.ActiveRowIndex;

            int numContentRows = contentRows.Count;
            int numEquations = equations.Count;

            // Expression evaluation caching is switched on for the whole row loop and switched off
            // once all rows are built.
            UserExpressionEvaluator.EnableCaching();
            var uiFactory = ExpressionUIStateFactories.Text;
            for(int contentRowIndex = 0; contentRowIndex < numContentRows; contentRowIndex++)
            {
                TokenExpressionGenericPropertyStore contentRow = contentRows[contentRowIndex];
                var rowElement = new EqualSpacedRowElement(null);

                // Add the displayed expression
                TokenExpression expr = contentRow.Value;
                bool isUserTouching = contentRowIndex == selectedRow;
                var uiState = uiFactory.SpecificFromToken(expr, parent, isUserTouching);

                CalculatorStyleSheets.Table.Apply(uiState);
                IExpressionElement element = ExpressionElementFactories.ScrollingExpressionElement(rowElement, uiState, context, ScrollDirection.Horizontal, ExpressionTouchHandlings.None);
                rowElement.Add(element);

                // Determine whether the row is empty (and hence should not do any parsing)
                string displayString = expr.GetDisplayString();
                bool isEmpty = string.IsNullOrWhiteSpace(displayString);
                // The row's display text is parsed as the x value; blank text or a non-finite
                // result leaves every y cell as an empty string.
                double xValue = DoubleAdditions.TryParse(displayString);

                bool invalidXValue = !xValue.IsFinite();

                for(int indexOfEquationToEvaluate = 0; indexOfEquationToEvaluate < numEquations; indexOfEquationToEvaluate++)
                {
                    UserEquation userEquation = equations[indexOfEquationToEvaluate];
                    if(!validEquations.Contains(userEquation))
                    {
                        continue;
                    }

                    string yDisplay = "";
                    if(!invalidXValue && !isEmpty)
                    {
                        using (var parameter = EvaluationParameters.NonChecking())
                        {
                            // The function is rebuilt for each row and equation inside its own
                            // using block.
                            var function = userEquation.Function(parent, parameter);
                            if (function != null)
                            {
                                yDisplay = function(xValue).DisplayStringWithCurrentSettings(parent);
                            }
                        }
                    }

                    // An empty y cell is still added, so every row has one y cell per valid
                    // equation.
                    Color color = UserEquationAdditions.GetColor(userEquation, null, indexOfEquationToEvaluate);

                    var yElement = new TextElement(rowElement, yDisplay, font, color);
                    rowElement.Add(yElement);
                }
                rows.Add(rowElement);
            }
            UserExpressionEvaluator.DisableCaching();

            // Rows and header are created with a null parent; ListViewModel.CreateOrUpdate
            // receives the window element and the recycled model.
            EqualSpacedRowElement firstRow = FirstRowElement(null, equations, validEquations, font);
            rows.Insert(0, firstRow);
            var listViewModel = ListViewModel.CreateOrUpdate(parent, rows, context, recycleMe);
            // IMPORTANT: this row (i.e., the first one) should be labelled as a (non-selectable) section title
            // See ListViewModel.LastSectionTitle() for details
            listViewModel.FirstOrDefault()?.SetIsSectionTitle(true);

            listViewModel.UseScrollElement = true;

            return listViewModel;
        }
    }
}
