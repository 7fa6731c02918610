/*
 * Builds button elements and their models through factory methods that pair a ButtonModel with a
 * ButtonMeasureStrategy, the object a ButtonElement calls to measure itself. The text-based
 * overloads first fill a model through ButtonModels.Setup and then pass it to the model-based
 * overloads, so each model they make gets the same field handling. When given an existing element,
 * the CreateOrUpdate methods reuse it, either swapping its model or rewriting the current model in
 * place. Each measure strategy is a single instance held by ButtonMeasureStrategies.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Commands;
using System.IO;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Common.Graphics
{
	public static class ButtonElements
	{
        public const string GreenBackgroundPath = "KeyboardLayouts.Images.buttonBigDarkGreen";
        public const string RedBackgroundPath = "KeyboardLayouts.Images.buttonBigDarkRed";
        public const string YellowBackgroundPath = "KeyboardLayouts.Images.buttonBigGold";

		/// <summary>
		/// Uses the CallBase strategy, so measuring falls through to the button's own base
		/// measurement instead of a text or image rule.
		/// </summary>
		public static ButtonElement Create(IElement parent, ButtonModel model)
		{
            var strat = ButtonMeasureStrategies.CallBase;
			return new ButtonElement(parent, model, strat);
		}

		public static ButtonElement Create(IElement parent, AttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null, string accessibilityTextOverride = null, 
            Func<IActionContext, ICommonMenu> rightClickMenuGetter = null)
		{
		   
			var model = ButtonModels.Create(attributedText, bitmapPath, pressAction, foregroundImagePath, rightClickMenuGetter);

			return Create(parent, model);
		}

        public const string CancelPath = "MiscButtons.cancel";
        public const string OKPath = "MiscButtons.OK";

        /// <summary>
        /// A null strategy falls back to TextOrImage, unlike Create, which always uses CallBase.
        /// </summary>
        public static ButtonElement Measuring(IElement parent, ButtonModel model, ButtonMeasureStrategy strat = null)
        {
            strat = strat ?? ButtonMeasureStrategies.TextOrImage;
            return new ButtonElement(parent, model, strat);
        }

		public static ButtonElement MeasureViaImage(IElement parent, ButtonModel model)
		{
            var strat = ButtonMeasureStrategies.BackgroundImage;
            return new ButtonElement(parent, model, strat);
		}

		public static ButtonElement Measuring(IElement parent, IAttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null, string accessibilityTextOverride = null, ButtonMeasureStrategy strat = null)
		{

			var model = ButtonModels.Create(attributedText, bitmapPath, pressAction, foregroundImagePath);

			return Measuring(parent, model, strat);
		}

		/// <summary>
		/// Makes a button with the shared invisible text and a null bitmap path.
		/// </summary>
		public static ButtonElement Invisible(IElement parent)
		{
			return Create(parent, AttributedString.SharedInvisibleAttributedString, null);
		}

        public static InvisibleButtonOverlayElement Wrapper(Func<InvisibleButtonOverlayElement, IElement> createContent, Action<ButtonElement, InvisibleButtonOverlayElement> press)
        {
            // The overlay is built with a null parent and no press action because the handler
            // needs both the overlay and its button, and those exist only after the constructor
            // returns. The action is attached on the next lines.
            var result = new InvisibleButtonOverlayElement(null, createContent, null);
			var button = result.Button;

			button.PressAction = () => press(button, result);

			return result;
        }


		public static ToggleButton CoreCheckBox(IElement parent, bool on)
		{
			var model = ToggleButtonModels.CheckBox(on);
			var result = new ToggleButton(parent, model);
			// Each press flips the model's on state and invalidates the frame background so the
			// button is redrawn for the new state.
			result.PressAction = () => result.ToggleOn(true);
			return result;
		}

		/// <summary>
		/// When recycleMe is given, that same element is returned with its parent reference and
		/// whole model replaced. Otherwise a new CallBase button is made.
		/// </summary>
		public static ButtonElement CreateOrUpdate(IElement parent, ButtonModel model, ButtonElement recycleMe = null)
		{
			if (recycleMe == null)
			{
				return Create(parent, model);
			}

			var result = recycleMe;
			result.SetParentReference(parent);
			result.Model = model;
			return result;
		}

		public static ButtonElement CreateOrUpdate(IElement parent, ButtonElement recycleMe, AttributedString attributedText, string bitmapPath, Action pressAction = null, string foregroundImagePath = null, 
            Func<IActionContext, ICommonMenu> rightClickMenuGetter = null)
		{
			if (recycleMe == null)
			{
				return Create(parent, attributedText, bitmapPath, pressAction, foregroundImagePath, rightClickMenuGetter: rightClickMenuGetter);
			}

			// A recycled button keeps its current model object and its parent, since parent is
			// used only when a new button is built. Setup overwrites that model's fields in place,
			// so any optional value left out becomes null.
			var result = recycleMe;
			ButtonModels.Setup(result.Model, attributedText, bitmapPath, pressAction, foregroundImagePath, rightClickMenuGetter);
			return result;
		}

		public static ButtonDrawerElement Drawer(IElement parent, IDrawerModel model, IDrawer drawer, Action<ButtonDrawerElement> press)
		{
			return new ButtonDrawerElement(parent, model, drawer, press);
		}

		/// <summary>
		/// Adapts a parameterless action to the drawer's press callback by ignoring the element
		/// passed in.
		/// </summary>
		public static ButtonDrawerElement DrawerSimple(IElement parent, IDrawerModel model, IDrawer drawer, Action press)
		{
			return Drawer(parent, model, drawer, b => press());
		}
	}

	/// <summary>
	/// Default measuring rule: it delegates to the button's base measurement, does not measure
	/// itself and disallows multiline text. Subclasses may override any of the three.
	/// </summary>
	public class ButtonMeasureStrategy
	{
		public virtual SizeF DoUnadjustedMeasure(ButtonElement button, SizeF available)
		{
			return button.CallBaseDoUnadjustedMeasure(available);
		}

        public virtual bool MeasuresSelf()
        {
            return false;
        }

		public virtual bool MultilineTextAllowedInner()
		{
			return false;
		}
	}

	public static class ButtonMeasureStrategies
	{

		/// <summary>
		/// Each strategy is one instance shared by every button that uses it, so any state put on a
		/// strategy would be seen by all of those buttons.
		/// </summary>
		public static ButtonMeasureStrategy CallBase { get; } = new ButtonMeasureStrategy();
        public static ButtonMeasureStrategy TextOrImage { get; } = new ButtonMeasure.TextOrImageButtonMeasureStrategy();

        public static ButtonMeasureStrategy BackgroundImage { get; } = new ButtonMeasure.BackgroundImageButtonMeasureStrategy();


        public static ButtonMeasureStrategy MultilineText { get; } = new MultilineTextButtonMeasureStrategy();

	}

	public static class ButtonMeasureStrategyAdditions
	{
		/// <summary>
		/// Null-safe: a null strategy counts as not allowing multiline text, as does any strategy
		/// whose inner method returns false.
		/// </summary>
		public static bool MultilineTextAllowed(this ButtonMeasureStrategy strat)
		{
			return strat?.MultilineTextAllowedInner() == true;
		}
	}

	/// <summary>
	/// Measures the button as its wrapped text and opts into both self-measurement and multiline
	/// text.
	/// </summary>
	public class MultilineTextButtonMeasureStrategy : ButtonMeasureStrategy
	{
        public override bool MeasuresSelf()
        {
            return true;
        }

        public override bool MultilineTextAllowedInner()
        {
            return true;
        }

        /// <summary>
        /// The size is the wrapped text size (true is passed as the second argument), which already
        /// holds the text padding around it.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(ButtonElement button, SizeF available)
        {
            return button.TextSize(available, true);
        }
	}

	public static class ButtonModels
	{

		public static ButtonModel Create(IAttributedString attributedText, string bitmapPath, Action pressAction, string foregroundImagePath=null, 
            Func<IActionContext, ICommonMenu> rightClickMenuGetter = null)
		{
			var result = new ButtonModel();
			Setup(result, attributedText, bitmapPath, pressAction, foregroundImagePath, rightClickMenuGetter);
			return result;
		}

		/// <summary>
		/// Every field is assigned, so a null argument clears what the model held before.
		/// ForegroundSizeProportion is reset to the current OS widget default on each call,
		/// including when a recycled model is set up again.
		/// </summary>
		public static void Setup(ButtonModel model, IAttributedString attributedText, string bitmapPath, Action pressAction, string foregroundImagePath, 
            Func<IActionContext, ICommonMenu> rightClickMenuGetter)
		{
			model.AttributedText = attributedText;
			model.SetBitmapPath(bitmapPath);
			model.PressAction = pressAction;
			model.ForegroundImagePath = foregroundImagePath;
            model.RightClickMenuGetter = rightClickMenuGetter;
            model.ForegroundSizeProportion = OSWidgets.Current.DefaultButtonForegroundSizeProportion();
		}
	}
}
