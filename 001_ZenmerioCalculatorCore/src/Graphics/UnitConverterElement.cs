/*
 * Lays out the unit converter screen as an optional background, a value picker and a combined
 * display-and-keyboard block, choosing a side-by-side or stacked arrangement from the aspect
 * ratio. Picker selections are written into the UnitConverterContext obtained from the keyboard
 * block, the display is refreshed, and the picker is rebuilt with an update type that matches the
 * changed column. Measure and arrange derive the same frames from the given size. In landscape the
 * picker sits at the right and the keyboard block fills the left; in portrait the picker spans the
 * top and the keyboard block fills the space below.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Picker;

namespace Zenmerio.Calculator.Core.Graphics
{
	// Passed contexts will always be UnitConverterContext.
	internal partial class UnitConverterElement: Element, IPickerSelectionHandler
	{
		#region DoOrGet

		/// <summary>
		/// A quantity change needs the unit columns reloaded, while a unit change needs only the
		/// selection updated. Any other column value falls back to a full update.
		/// </summary>
		public ConverterPickerUpdateType UpdateTypeForSelectionInColumn (int column)
		{
			switch ((UnitConverterContext.ConverterPickerColumn)column)
			{
				case UnitConverterContext.ConverterPickerColumn.Quantity:
					return ConverterPickerUpdateType.ReloadUnits;
				case UnitConverterContext.ConverterPickerColumn.InputUnit:
				case UnitConverterContext.ConverterPickerColumn.OutputUnit:
					return ConverterPickerUpdateType.SelectedUnit;
				default:
					return ConverterPickerUpdateType.Full;
			}
		}

		/// <summary>
		/// Landscape only when the width exceeds 1.2 times the height: 600 by 480 is landscape
		/// because 600 &gt; 576, while 500 by 480 is portrait.
		/// </summary>
		bool UseLandscapeLayout(SizeF mySize)
		{
			return mySize.Width > 1.2 * mySize.Height;
		}

		#endregion

		#region Do

		/// <summary>
		/// Needs KeyboardAndDisplay to exist, since the context is fetched through it. A column
		/// outside the three known ones changes nothing in the context but still refreshes the
		/// display and triggers a full picker update.
		/// </summary>
		public void PickerItemSelected (int column, int row)
		{
			var context = GetContext();

			switch ((UnitConverterContext.ConverterPickerColumn)column)
			{
				case UnitConverterContext.ConverterPickerColumn.Quantity:
					context.SelectedQuantityIndex = row;
					break;
				case UnitConverterContext.ConverterPickerColumn.InputUnit:
					// The flag is true for the input column and false for the output column.
					context.SelectedUnit(row, true);
					break;
				case UnitConverterContext.ConverterPickerColumn.OutputUnit:
					context.SelectedUnit(row, false);
					break;
			}

			KeyboardAndDisplay.UpdateDisplay(context);

			var pickerUpdateType = UpdateTypeForSelectionInColumn(column);
			CreateOrUpdatePicker(context, pickerUpdateType);
		}

		#endregion

		#region Get
		public UnitConverterContext GetContext() => KeyboardAndDisplay.GetContext();

		public ConverterPickerUpdateType CreateOrUpdatePicker(UnitConverterContext context, ConverterPickerUpdateType updateType)
		{
			// Create the picker element (first time only.)
			var oldPicker = Picker;
			// The returned type reports New on first creation and the requested type otherwise.
			var updateTypeUsed = oldPicker == null ? ConverterPickerUpdateType.New : updateType;

			var newPicker = UnitConverterStatics.FromUnitConverterContext(context, this, oldPicker, updateType);
			// This replaces the picker property.
			Picker = newPicker;

			return updateTypeUsed;
		}

		public void CreateDisplayAndKeyboard(UnitConverterContext context)
		{
			var keyboard = new UnitConverterKeyboardAndDisplayElement(this, context);
			KeyboardAndDisplay = keyboard;
		}

		// context must be UnitConverterContext.
		public void CreateChildren(UnitConverterContext context)
		{
			// Display and keyboard are created before the picker; PickerItemSelected relies on
			// KeyboardAndDisplay for its context.
			CreateDisplayAndKeyboard(context);
			CreateOrUpdatePicker(context, ConverterPickerUpdateType.New);
		}

		// context is a UnitConverterContext
		public void PerformFullReload(UnitConverterContext context)
		{
			// The old display and keyboard are dropped before the model reload. Both children are
			// then rebuilt from the reloaded context, with the picker given a full update.
			KeyboardAndDisplay = null;
			context.ReloadModel();
			CreateDisplayAndKeyboard(context);
			CreateOrUpdatePicker(context, ConverterPickerUpdateType.Full);
			return;
		}

        #endregion

        public UnitConverterElement(IElement parent, UnitConverterContext converterContext, UnitConverterStyleInfo style) : base(parent)
        {
			// Background is optional: child listing and measuring skip it when it is null.
			var background = style.GetUnitConverterBackgroundElement(this);
			Background = background;

            CreateChildren(converterContext);
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var background = Background;
            var picker = Picker;
            var kDisp = KeyboardAndDisplay;
            if (background != null)
            {
                yield return background;
            }

            yield return picker;
            yield return kDisp;
        }

        public float PickerProportionPortrait => 0.4f;
        public float PickerProportionLandscape => 0.5f;

        public SizeF GetPickerSize(SizeF myAvailable)
        {
            var landscape = UseLandscapeLayout(myAvailable);

            var picker = Picker;
            SizeF pickerAvailable;
            // A natively sized picker is measured against the whole available size and keeps its
            // own measured size. Otherwise it gets a fixed share: landscape 1000 by 600 gives 500
            // by 600, and portrait 400 by 800 gives 400 by 320.
            if (picker.IsNativelySized)
            {
                picker.Measure(myAvailable);
                pickerAvailable = picker.Measured;
            }
            else
            {
                float width, height;
                if (landscape)
                {
                    float propl = PickerProportionLandscape;
                    width = myAvailable.Width * propl;
                    height = myAvailable.Height;
                }
                else
                {
                    float propp = PickerProportionPortrait;
                    width = myAvailable.Width;
                    height = myAvailable.Height * propp;
                }

                pickerAvailable = new SizeF(width, height);
            }

            return pickerAvailable;
        }

        public RectangleF PickerFrame(SizeF myAvailable)
        {
            var size = GetPickerSize(myAvailable);
            var availableWidth = myAvailable.Width;
            var availableHeight = myAvailable.Height;

            var landscape = UseLandscapeLayout(myAvailable);
            float x = 0;
            float y = 0;
            float width = size.Width;
            float height = size.Height;

            // Landscape puts the picker flush right at its full size. Portrait replaces the height
            // with 40 percent of the available height, rounded, even for a natively sized picker,
            // and centres the picker: a 300 wide picker in 400 by 800 gets x 50 and height 320.
            if (landscape)
            {
                x = availableWidth - size.Width;
            }
            else
            {
                height = PickerProportionPortrait * availableHeight;
				height = FloatAdditions.RoundToFloat(height);
                
                x = (availableWidth - width)/2;
				x = FloatAdditions.RoundToFloat(x);
            }

            var frame = new RectangleF(x, y, width, height);
            return frame;
        }

        public RectangleF KeyboardAndDisplayFrame(SizeF myAvailable)
        {
            var availableWidth = myAvailable.Width;
            var availableHeight = myAvailable.Height;

            var pickerFrame = PickerFrame(myAvailable);
            var landscape = UseLandscapeLayout(myAvailable);

            RectangleF frame;

            // The keyboard block takes whatever the picker leaves. Landscape 1000 by 600 with a
            // 500 wide picker gives (0, 0, 500, 600); portrait 400 by 800 with a 320 high picker
            // gives (0, 320, 400, 480).
            var pickerWidth = pickerFrame.Width;
            if (landscape)
            {
                var width = availableWidth - pickerWidth;
                frame = new RectangleF(0, 0, width, availableHeight);
            }
            else
            {
                var pickerHeight = pickerFrame.Height;
                var height = availableHeight - pickerHeight;
                frame = new RectangleF(0, pickerHeight, availableWidth, height);
            }

            return frame;
        }

		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			if (Background != null)
			{
				Background.Arrange(assigned);
			}

			// Uses the same frame functions as MeasureChildren, so the measured and arranged
			// frames match for the same size. Computing either frame re-measures a natively sized
			// picker against the whole size.
			KeyboardAndDisplay.Arrange(KeyboardAndDisplayFrame(assigned));
			var pickerFrame = PickerFrame(assigned);
			Picker.Arrange(pickerFrame);
		}

		public override void MeasureChildren(SizeF available)
		{
			Background?.Measure(available);
			// For a natively sized picker, this frame computation first measures it against the
			// whole available size. The Measure call two lines below then measures it again with
			// its frame size.
			var kdFrame = KeyboardAndDisplayFrame(available);
			KeyboardAndDisplay.Measure(kdFrame.Size);
			Picker.Measure(PickerFrame(available).Size);
		}
    }
}
