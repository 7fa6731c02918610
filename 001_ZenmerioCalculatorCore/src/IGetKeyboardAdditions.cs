/*
 * Extension methods that reach a KeyboardElement through IGetKeyboard or IGetKeyboardElement and
 * act on it. They find buttons by their text, place an overlay just above a button, and derive the
 * largest keyboard height for a given width. When the owner supplies no keyboard, these methods
 * return null or NaN, or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal static class IGetKeyboardAdditions
	{
		public static KeyboardElement TryGetKeyboardElement(this IGetKeyboardElement getKeyboard)
		{
			// This is the one helper here that also accepts a null owner.
			if (getKeyboard == null)
			{
				return null;
			}
			return getKeyboard.GetKeyboardElement();
		}

		public static List<ButtonElement> GetKeyboardButtons(this IGetKeyboard getKeyboard)
		{
			return getKeyboard.GetKeyboardElement()?.Buttons;
		}

		public static ButtonElement FirstKeyboardButton(this IGetKeyboard owner, Predicate<ButtonElement> condition, bool assertExists = true)
		{
			var keyboard = owner.GetKeyboardElement();
			if (keyboard == null)
			{
				return null;
			}
			return keyboard.FirstButton(condition, assertExists);
		}

		public static ButtonElement KeyboardEButton(this IGetKeyboard owner)
		{
			// Passing false keeps a keyboard without this key from hitting the not-found
			// breakpoint; a match is text that is exactly "e" or starts with "e ".
			return owner.FirstKeyboardButton(b => b.Text == "e" || b.Text.StartsWithInvariant("e "), false);
		}

		public static ButtonElement KeyboardPiButton(this IGetKeyboard owner)
		{
			return owner.FirstKeyboardButton(b => b.Text.StartsWithInvariant("π"), false);
		}

		public static void AddKeyboardOverlay(this IGetKeyboard owner, IElement overlay, ButtonElement nearButton)
		{
			var keyboard = owner.GetKeyboardElement();
			if (AnyType.ReturningNullCheck(keyboard))
			{
				// The overlay is measured against the whole keyboard size, then placed with its
				// bottom edge on the button's top and its left edge on the button's left, and
				// moved to fit inside the keyboard; a button at (40, 100) with an 80×60 overlay
				// gives (40, 40, 80, 60) before that move.
				var buttonFrame = nearButton.GetArranged();
				var keyboardSize = keyboard.GetArranged().Size;
				overlay.Measure(keyboardSize);
				var width = overlay.Measured.Width;
				var height = overlay.Measured.Height;
				var y = buttonFrame.Y - height;
				var x = buttonFrame.X;
				var overlayFrame = new RectangleF(x, y, width, height).TranslateToBeInsideOf(keyboardSize);
				overlay.SetParent(keyboard);
				keyboard.AddOverlay(overlay, overlayFrame);
			}
		}

		public static float MaxKeyboardHeightForWidth(this IGetKeyboard getKeyboard, float width)
		{
			var keyboard = getKeyboard.GetKeyboardElement();
			float result = float.NaN;
			if (keyboard != null)
			{
				// The height is width divided by the ratio, then rounded; for example, a width of
				// 320 with a ratio of 0.8 gives 400.
				var ratio = keyboard.GeometryConfig.MinSuggestedWidthToHeightRatio;
				result = width / ratio;
				result = result.RoundToFloat();
			}
			return result;
		}
	}
}
