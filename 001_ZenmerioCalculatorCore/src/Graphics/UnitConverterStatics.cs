/*
 * Builds and refreshes the unit converter's three-column picker: column 0 lists quantities, and
 * columns 1 and 2 list the selected quantity's units for the left and right sides.
 * FromUnitConverterContext picks the work by update type, either creating a new picker through
 * OSWidgets or pushing fresh column lists into the recycled one. Every list and column is styled
 * by the converter style info from CalculatorAppEnvironment. Selection indices come from the
 * context, and a missing selection is shown as the first row when columns are built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Picker;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
    static class UnitConverterStatics
    {

        /// <summary>
        /// this no longer works this way because the unit converter projects will not see resources!!!
        /// </summary>
        static public string IconPath(Quantity quantity)
        {
            // Lower-cases the name, so a quantity named Length gives
            // UnitConverter.QuantityIcons.lengthicon.
            string nameForPath = quantity.Name.ToLowerInvariant();

            return $"UnitConverter.QuantityIcons.{nameForPath}icon";
        }


        /// <summary>
        /// Fully opaque, and the same value on every read.
        /// </summary>
        static public Color SelectedBackgroundColor { get { return Color.FromArgb(255, 136, 198, 254); } }

        /// <summary>
        /// A unit's row: like a quantity's, it shows the converter's selected background when selected.
        /// </summary>
        class UnitTextElement : TextElement
        {
            /// <summary>
            /// Unit rows use black text and start with no parent element.
            /// </summary>
            public UnitTextElement(string text, CommonFont font) : base(null, text, font, Color.Black) { }

            public override Color? GetSelectedBackgroundColor() => SelectedBackgroundColor;
        }

        /// <summary>
        /// Makes one element per quantity, each with a background chosen by its position in the
        /// list. The raw SelectedQuantityIndex, -1 included, goes into the update info; only
        /// QuantityElement maps -1 to 0.
        /// </summary>
        static public PickerColumnUpdateInfo QuantityElementList(UnitConverterContext context)
        {
            var quantityList = context.QuantityList;
            var selectedQuantityIndex = context.SelectedQuantityIndex;
            var quantityElementList = new List<IElement>();


            // Read once and used for every row's background color.
            UnitConverterStyleInfo styleInfo = CalculatorAppEnvironment.GetConverterStyleInfo();

            int quantityIndex = 0;
            foreach (var quantity in quantityList)
            {
                var quantityBaseElement = new UnitConverterQuantityElement(null, quantity);

                var color = styleInfo.GetQuantityBackgroundColor(quantityIndex);
                quantityBaseElement.SetBackgroundColor(color);

                quantityElementList.Add(quantityBaseElement);

                quantityIndex++;
            }

            return new PickerColumnUpdateInfo(quantityElementList, selectedQuantityIndex);
        }

        static public IPickerColumnElement QuantityElement(UnitConverterContext context, IPickerElement picker)
        {
            var listUpdate = QuantityElementList(context);
            //set selected index when there is something selected
            var selectedQuantityIndex = context.SelectedQuantityIndex;
            if (selectedQuantityIndex == -1)
            {
                //when nothing is selected, show first one as default
                selectedQuantityIndex = 0;
            }
            // Overwrites the index the list was built with, so -1 reaches the column as 0.
            listUpdate.SelectedIndex = selectedQuantityIndex;

            // Quantities go in column 0, the same index UpdateColumn uses for them when units are
            // reloaded.
            var column = PickerColumnElements.CreateOrUpdate(listUpdate, 0, picker, null);
            CalculatorAppEnvironment.GetConverterStyleInfo().StylePickerColumn(column);

            return column;
        }

        static public PickerColumnUpdateInfo UnitsElementList(Quantity quantity, UnitConverterQuantityContext quantityContext, int columnIndex)
        {
            var selectedQuantity = quantity;
            var units = selectedQuantity.Units;
            var unitElements = new List<IElement>();

            var style = CalculatorAppEnvironment.GetConverterStyleInfo();

            // Column 1 reads the left selected unit and any other column reads the right one, so
            // only 1 and 2 are meaningful here.
            int selectedUnitIndex = (columnIndex == 1) ? quantityContext.IndexOfLeftSelectedUnit(quantity)
                : quantityContext.IndexOfRightSelectedUnit(quantity);

            // A quantity with no selected unit on that side shows its first unit as selected.
            if (selectedUnitIndex == -1) selectedUnitIndex = 0;

            int unitIndex = 0;
            foreach (var unit in units)
            {
                var labelText = unit.Name;
                var font = CalculatorFonts.UnitConverterUnitFont();
                var textElement = new UnitTextElement(labelText, font);

                // The row index lets the style vary rows by position.
                style.StyleUnitElement(textElement, unitIndex);

                unitElements.Add(textElement);


                unitIndex++;
            }

            var updateInfo = new PickerColumnUpdateInfo(unitElements, selectedUnitIndex);

            return updateInfo;
        }

        static public IPickerColumnElement UnitsElement(Quantity quantity, UnitConverterQuantityContext quantityContext,
            int columnIndex, IPickerElement picker)
        {
            var updateInfo = UnitsElementList(quantity, quantityContext, columnIndex);
            // columnIndex both chooses the side and sets the column's position in the picker.
            var column = PickerColumnElements.CreateOrUpdate(updateInfo, columnIndex, picker, null);
            CalculatorAppEnvironment.GetConverterStyleInfo().StylePickerColumn(column);
            return column;
        }

        static public IPickerElement FromUnitConverterContext(UnitConverterContext context,
            UnitConverterElement converterElement, IPickerElement recycleMe,
            UnitConverterElement.ConverterPickerUpdateType updateType)
        {

            // A selected quantity must be set; its name looks up the per-quantity context that
            // supplies the left and right unit choices.
            var selectedQuantity = context.SelectedQuantity;
            var quantityName = selectedQuantity.Name;
            var quantityContext = context.QuantityContext(quantityName);
            IPickerElement result;
            switch (updateType)
            {

                // Builds all three columns, passing the recycled picker to each, then has
                // OSWidgets create the picker with the converter element passed twice and the
                // style's column width getter.
                case UnitConverterElement.ConverterPickerUpdateType.New:
                    var quantityColumn = QuantityElement(context, recycleMe);

                    var leftUnitColumn = UnitsElement(selectedQuantity, quantityContext, 1, recycleMe);
                    var rightUnitColumn = UnitsElement(selectedQuantity, quantityContext, 2, recycleMe);

                    var osWidgets = OSWidgets.Current;

                    var columnWidthGetter = CalculatorAppEnvironment.GetConverterStyleInfo().GetPickerColumnWidthGetter();

                    result = osWidgets.CreatePicker(converterElement, converterElement, columnWidthGetter,
                        quantityColumn, leftUnitColumn, rightUnitColumn);

                    break;
                case UnitConverterElement.ConverterPickerUpdateType.Full:
                    result = recycleMe;

                    var quantityList = QuantityElementList(context);
                    var leftUnitList = UnitsElementList(selectedQuantity, quantityContext, 1);
                    var rightUnitList = UnitsElementList(selectedQuantity, quantityContext, 2);

                    // All three lists get a full reload and are handed over together in column
                    // order 0, 1, 2.
                    quantityList.UpdateType = leftUnitList.UpdateType = rightUnitList.UpdateType
                        = Common.Graphics.ListView.ListViewUpdateType.All;

                    var listUpdates = new List<PickerColumnUpdateInfo> { quantityList, leftUnitList, rightUnitList };
                    // The true flag is passed on every column update in this method.
                    result.UpdateColumns(listUpdates, true);

                    break;

                case UnitConverterElement.ConverterPickerUpdateType.ReloadUnits:
                    {

                        result = recycleMe;

                        var quantityIndex = context.SelectedQuantityIndex;


                        var quantityList2 = QuantityElementList(context);
                        var leftUnitList2 = UnitsElementList(selectedQuantity, quantityContext, 1);
                        var rightUnitList2 = UnitsElementList(selectedQuantity, quantityContext, 2);

                        // The quantity column keeps its rows and only moves its selection, while
                        // both unit columns are fully reloaded for the selected quantity.
                        quantityList2.UpdateType = Common.Graphics.ListView.ListViewUpdateType.Selection;

                        leftUnitList2.UpdateType = Common.Graphics.ListView.ListViewUpdateType.All;
                        rightUnitList2.UpdateType = Common.Graphics.ListView.ListViewUpdateType.All;
                        result.UpdateColumn(0, quantityList2, true);
                        result.UpdateColumn(1, leftUnitList2, true);
                        result.UpdateColumn(2, rightUnitList2, true);
                        break;
                    }
                // SelectedUnit only moves the unit columns' selection to the picked units.
                case UnitConverterElement.ConverterPickerUpdateType.SelectedUnit:
                    result = recycleMe;
                    for (int unitColumn = 1; unitColumn <= 2; unitColumn++)
                    {
                        var unitSelection = UnitsElementList(selectedQuantity, quantityContext, unitColumn);
                        // Selection leaves the unit rows in place and only moves the highlight.
                        unitSelection.UpdateType = Common.Graphics.ListView.ListViewUpdateType.Selection;
                        result.UpdateColumn(unitColumn, unitSelection, true);
                    }
                    break;
                // Any other update type returns the recycled picker untouched.
                default:
                    result = recycleMe;
                    break;

            }
            return result;
        }
    }
}
