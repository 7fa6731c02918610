using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// Lays out the unit picker beside the keypad and display: picker on the left in landscape, on
    /// top in portrait. It reacts to picker selections and to unit conversion type changes.
    /// </summary>
    public class UnitConverterElement : Element, IPickerSelectionHandler
    {                 
        public UnitConverterElement(UnitConverterContext converterContext)
        {
            CreateChildren(converterContext);
            SetupNotifications(converterContext);
        }

        public UnitConverterKeyboardAndDisplayElement KeyboardAndDisplay { get; set; }

        public enum ConverterPickerUpdateType {
            New, Full, ReloadUnits, SelectedUnit
        }
        /// <summary>
        /// Column 0 is the quantity, so its unit lists must reload. Columns 1 and 2 are the from
        /// and to units, so only the selection changes. Any other column forces a full update.
        /// </summary>
        public ConverterPickerUpdateType UpdateTypeForSelectionInColumn(int column)
        {
            switch (column)
            {
                case 0: return ConverterPickerUpdateType.ReloadUnits;
                case 1: case 2: return ConverterPickerUpdateType.SelectedUnit;
                default: return ConverterPickerUpdateType.Full;
            }
        }
        /// <summary>
        /// The context is updated before the display refresh and the picker rebuild, so both of
        /// them read the new selection.
        /// </summary>
        public void PickerItemSelected(int column, int row)
        {
            var context = GetContext();
            switch (column)
            {
                case 0: context.SelectedQuantityIndex = row; break;
                case 1: context.SelectedUnit(row, true); break;
                case 2: context.SelectedUnit(row, false); break;
            }
            var displayElement = KeyboardAndDisplay;
            displayElement.UpdateDisplay(context);
            var updateType = UpdateTypeForSelectionInColumn(column);
            CreateOrUpdatePicker(context, updateType);
        }
        public UnitConverterContext GetContext()
        {
            var keyboardAndDisplay = KeyboardAndDisplay;
            var context = keyboardAndDisplay.GetContext();
            return context;
        }

        public PickerElement Picker { get; set; }
        /// <summary>
        /// Returns New whenever no picker exists yet, whatever type was requested. The builder
        /// receives the old picker, which may be null, and the requested type.
        /// </summary>
        public ConverterPickerUpdateType CreateOrUpdatePicker(UnitConverterContext context, ConverterPickerUpdateType updateType)
        {
            var originalPicker = Picker;
            var returnedType = originalPicker == null ? 
                    ConverterPickerUpdateType.New : updateType;
            var builtPicker = UnitConverterStatics.FromUnitConverterContext(context,
                this, originalPicker, updateType);
            Picker = builtPicker;
            return returnedType;
        }
        
        public void CreateDisplayAndKeyboard(UnitConverterContext context)
        {
            var d = new UnitConverterKeyboardAndDisplayElement(context);
            KeyboardAndDisplay = d;
        }

        public void CreateChildren(UnitConverterContext context)
        {
            CreateDisplayAndKeyboard(context);
            CreateOrUpdatePicker(context, ConverterPickerUpdateType.New);
        }

        /// <summary>
        /// The old keypad is dropped before the model reloads, and the new children are built from
        /// the reloaded model. The picker is rebuilt as New even though one already exists.
        /// </summary>
        public void PerformFullReload(UnitConverterContext context)
        {
            KeyboardAndDisplay = null;
            context.ReloadModel();
            CreateDisplayAndKeyboard(context);
            CreateOrUpdatePicker(context, ConverterPickerUpdateType.New);
        }

        /// <summary>
        /// Removing this object first means repeated calls leave only one observer registered.
        /// </summary>
        public void SetupNotifications(UnitConverterContext context)
        {
            var center = NotificationCenter.DefaultCenter;
            center.RemoveObserver(this);

            center.AddObserver(this, NotificationKeys.UnitConversionTypeChanged, n => PerformFullReload(context));
        }

        /// <summary>
        /// Either entry is null until CreateChildren has run.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            IElement picker = Picker;
            IElement keyboardAndDisplay = KeyboardAndDisplay;
            var children = new List<IElement> { picker, keyboardAndDisplay };
            return children;
        }

        public float PickerProportionPortrait { get { return 0.4f; } }
        public float PickerProportionLandscape { get { return 0.5f; } }
        /// <summary>
        /// Example for 800x400 (landscape): the picker is 400x400 at the origin. For 400x800
        /// (portrait): it is 400x320. A square size counts as portrait.
        /// </summary>
        public RectangleF PickerFrame(SizeF myAvailable)
        {
            var width = myAvailable.Width;
            var height = myAvailable.Height;
            var isLandscape = width > height;
            float w, h;
            if (isLandscape)
            {
                var proportion = PickerProportionLandscape;
                w = (width * proportion).RoundToFloat();
                h = height;
            }
            else 
            {
                var proportion = PickerProportionPortrait;
                w = width;
                h = (proportion * height).RoundToFloat();
            }
            var rect = new RectangleF(0, 0, w, h);
            return rect;
        } 
        /// <summary>
        /// Takes the space the picker leaves. Landscape 800x400 gives x=400, w=400. Portrait
        /// 400x800 gives y=320, h=480.
        /// </summary>
        public RectangleF KeyboardAndDisplayFrame(SizeF myAvailable)
        {
            var width = myAvailable.Width;
            var height = myAvailable.Height;
            var pickerFrame = PickerFrame(myAvailable);
            var isLandscape = myAvailable.Width > myAvailable.Height;
            RectangleF rect;
            if (isLandscape)
            {
                var x = pickerFrame.Width;
                var w = width - x;
                rect = new RectangleF(x, 0, w, height);
            }
            else 
            {
                var y = pickerFrame.Height;
                var h = height - y;
                rect = new RectangleF(0, y, width, h);
            }
            return rect;
        }
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            KeyboardAndDisplay.Arrange(KeyboardAndDisplayFrame(assigned));
            Picker.Arrange(PickerFrame(assigned));
        }

        public override void MeasureChildren(SizeF available)
        {
            var keyboardDisplayRect = KeyboardAndDisplayFrame(available);
            IElement kd = KeyboardAndDisplay;
            kd.Measure(keyboardDisplayRect.Size);
            IElement p = Picker;
            var pickerRect = PickerFrame(available);
            p.Measure(pickerRect.Size);
        }
    }
}
