/*
 * Defines toggle buttons whose on or off state lives in a ToggleButtonModel, which also picks the
 * bitmap path for that state. It also defines ready-made increment and decrement button models.
 * ToggleOn reads the state, writes its inverse through SetOn and can request a redraw.
 * GenericPropertyToggleButton adds its own handling after the base SetOn has updated the model.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Common.Graphics
{
    public static class SpecificButtonModels
    {
		public const string IncrementDecrementBackgroundPath = "MiscButtons.BlueButton1";

		/// <summary>
		/// Increment and decrement share the blue background, a white proportional font and the
		/// given text.
		/// </summary>
		static ButtonModel IncrementDecrement(string text, Action action)
        {
			var path = IncrementDecrementBackgroundPath;
            var font = CommonFonts.ProportionalFont(1f);

            return new ButtonModel(
				attributedText: new AttributedString(text, font, Color.White),
				bitmapPath: path,
                pressAction: action
				);
		}

        public static ButtonModel Increment(Action<int> action)
        {
            // Calls action with +1 on each press, where Decrement passes -1.
            return IncrementDecrement("+", () => action(1));
        }

		public static ButtonModel Decrement(Action<int> action)
        {
            return IncrementDecrement("-", () => action(-1));
        }

	}

	public class GenericPropertyToggleButton : ToggleButton, IGenericPropertyToggleElement
	{
		/// <summary>
		/// The checkbox starts in the property's current value.
		/// </summary>
		public GenericPropertyToggleButton(IElement parent, ISettableNotifierProperty<bool> property):
            base(parent, ToggleButtonModels.CheckBox(property.Value))
		{
			BoolProperty = property;
		}

        public ISettableNotifierProperty<bool> BoolProperty { get; set; }


		public override void SetOn(bool nowOn, bool sideEffects)
		{
            // The model is updated before LocalHandleSetOn runs, so GetOn already returns the new
            // state at that point.
            base.SetOn(nowOn, sideEffects);
			this.LocalHandleSetOn(nowOn, sideEffects);
		}
	}

	public class ToggleButton : ButtonElement, IToggleElement
	{
		/// <summary>
		/// Reads and writes go through the model, so Model must be a ToggleButtonModel. Otherwise
		/// the cast yields null and the access throws.
		/// </summary>
		bool IsOn
		{
			get
			{
				return GetToggleButtonModel().IsOn;
			}
			set
			{
				GetToggleButtonModel().IsOn = value;
			}
		}

		public ToggleButtonModel GetToggleButtonModel()
		{
			return Model as ToggleButtonModel;
		}

		/// <summary>
		/// Sizes the toggle by its background bitmap for the available space.
		/// </summary>
		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			return BackgroundBitmapSize(internalAvailable);
		}

		public ToggleButton(IElement parent, ToggleButtonModel model):
            base(parent, model, ButtonMeasureStrategies.TextOrImage)
		{
		}

		public override Color GetBackgroundColor()
		{
			return base.GetBackgroundColor();
		}

		public bool GetOn()
		{
			return IsOn;
		}

		public virtual void SetOn(bool nowOn, bool sideEffects)
		{
			IsOn = nowOn;
		}
	}

	public static class ToggleButtonModelAdditions
	{
		public static void ToggleOn(this ToggleButton button, bool invalidate)
		{
			var currentlyOn = button.GetOn();
			// Passes true for side effects, so overrides such as GenericPropertyToggleButton.SetOn
			// run their extra handling.
			button.SetOn(!currentlyOn, true);
			if (invalidate)
			{
				button.Invalidate(InvalidationType.FrameBackgroundDraw);
			}
		}
	}

	public class ToggleButtonModel : ButtonModel
	{
		public bool IsOn { get; set; }
		public string OnBitmapPath { get; set; }
		public string OffBitmapPath { get; set; }

		public string GetBitmapPath(bool on)
		{
			return on ? OnBitmapPath : OffBitmapPath;
		}

		/// <summary>
		/// Lets the bitmap follow IsOn, so flipping the state switches between OnBitmapPath and
		/// OffBitmapPath without changing either path.
		/// </summary>
		public override string GetBitmapPath()
		{
			bool on = IsOn;
			return GetBitmapPath(on);
		}
	}

	public static class ToggleButtonModels
	{
		public static ToggleButtonModel Create(bool on, string onBitmapPath, string offBitmapPath)
		{
			// The max-width error finder gets the smaller of x and one centimetre on the main
			// screen.
			return new ToggleButtonModel
			{
				IsOn = on,
				OnBitmapPath = onBitmapPath,
				OffBitmapPath = offBitmapPath,
				ForegroundSizeProportion = 1f,
				ImageVersionErrorFinderGetter = x => ImageVersionErrorFinders.MaxWidth( Math.Min(x, ScreenAdditions.ScreenCM(Screen.MainScreen, 1f, true)))
			};
		}

		public static ToggleButtonModel CheckBox(bool on)
		{
			return Create(on, "MiscButtons.checkboxChecked", "MiscButtons.checkboxUnchecked");
		}
	}

}
