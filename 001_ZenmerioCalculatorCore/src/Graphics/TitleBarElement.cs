/*
 * Builds a title bar with an optional left button, an optional right button and a centred title
 * made from several candidate title strings. TitleBarInfo drives CreateOrUpdateChildren, which
 * reuses existing children where it can. It also removes a button whose text has become null and
 * rewires button presses to the given listener. Measuring gives the title the bar width minus the
 * buttons' minimum widths, while the bar's own height is fixed. Arranging pins the buttons to the
 * edges and centres the title, clamped between the buttons. Each button may then widen toward its
 * desired width, stopping short of the title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Resources;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TitleBarElement : BorderedElement
	{
		/// <summary>
		/// TitleInfo is stored before the children are built from the same info, matching what
		/// Update does on reuse.
		/// </summary>
		public TitleBarElement(TitleBarInfo info, ILeftRightButtonListener listener)
		{
			TitleInfo = info;
			this.CreateOrUpdateChildren(info, listener);
			this.BackgroundColor = TitleBarElement.GetDefaultBackgroundColor();
			this.Padding = TitleBarElement.GetDefaultPadding();
		}

		public ButtonElement LeftButton { get; set; }

		public ButtonElement RightButton { get; set; }

		public SpaceAwareTextElement TitleElement { get; set; }

		public TitleBarInfo TitleInfo { get; set; }

		public static float GetMinInternalHeight()
		{
			// The bar's height is a fixed physical size converted to screen units, independent of
			// the title text.
			var oneCM = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.72f);
			return oneCM;
		}

		public static String GetButtonBitmapPath()
		{
			var ret = "TitleBar.TitleBarButton";
			return ret;
		}

		public float GetButtonWidth()
		{
				const float DefaultButtonWidthCM = 1.42f;
				var ret = ScreenAdditions.ScreenCM(Screen.MainScreen, DefaultButtonWidthCM);
				return ret;
		}

		public static Color GetButtonTextColor()
		{
			return Color.White;
		}

		/// <summary>
		/// Null text means no button and returns null. Otherwise recycleMe is handed to
		/// ButtonElement.CreateOrUpdate for reuse.
		/// </summary>
		ButtonElement CreateOrUpdateButton(string buttonText, ButtonElement recycleMe)
		{
			ButtonElement ret;
			if (buttonText == null) {
				ret = null;
			} else {
				var font = PCLFonts.TitleBarButtonFont;
				var textColor = GetButtonTextColor();
				var textAttributedString = new AttributedString(
					buttonText, font, textColor);
				var buttonPath = GetButtonBitmapPath();
				ret = ButtonElement.CreateOrUpdate(recycleMe, textAttributedString,
					buttonPath, null, null);
				ret.TextPadding = ThicknessF.ProportionalThicknessCM(0.1f, 0f, 0.1f, 0f);
			}
			return ret;
		}

		/// <summary>
		/// Each candidate title becomes a centred white string, and the whole list goes to one
		/// SpaceAwareTextElement. The result is both stored in TitleElement and returned.
		/// </summary>
		SpaceAwareTextElement CreateOrUpdateTitle(TitleBarInfo info, SpaceAwareTextElement existingTitle)
		{
			var buttonText = info.PossibleTitles;
			var font = PCLFonts.TitleBarTitleFont;
			var textAttributedStrings = new List<AttributedString>();
			foreach (var eachTitle in buttonText) {
				var textAttributedString = new AttributedString(
					                           eachTitle, font, Color.White);
				textAttributedString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
				textAttributedStrings.Add(textAttributedString);
			}
			return this.TitleElement = SpaceAwareTextElement.CreateOrUpdate(textAttributedStrings, existingTitle);
		}

		void CreateOrUpdateTitle(TitleBarInfo info)
		{
			var titleElement = this.TitleElement;
			CreateOrUpdateTitle(info, titleElement);
		}

		void CreateOrUpdateChildren(TitleBarInfo info, ILeftRightButtonListener listener)
		{
			CreateOrUpdateTitle(info);

			var nextLeftButtonText = info.LeftButtonTitle;
			var nextRightButtonText = info.RightButtonTitle;

			// Both new buttons are built before any removal, so the current instances can be
			// passed in for recycling.
			var newLeftButton = CreateOrUpdateButton(nextLeftButtonText, LeftButton);
			var newRightButton = CreateOrUpdateButton(nextRightButtonText, RightButton);

			// When a button disappears, the old one is removed from the native children
			// recursively before the property is overwritten and the reference lost.
			if ((newLeftButton == null) && (LeftButton != null)) {
				this.RemoveNativeChild(LeftButton, false, NativeElementUnregistrationHandling.Recursive);
			}
			if ((newRightButton == null) && (RightButton != null)) {
				this.RemoveNativeChild(RightButton, false, NativeElementUnregistrationHandling.Recursive);
			}

			LeftButton = newLeftButton;
			RightButton = newRightButton;

			// PressAction is reassigned on every update so presses reach the listener passed most
			// recently.
			if (newLeftButton != null) {
				newLeftButton.PressAction = delegate {
					listener.LeftButtonPressed();
				};
			}
			if (newRightButton != null) {
				newRightButton.PressAction = delegate {
					listener.RightButtonPressed();
				};
			}
		}

		/// <summary>
		/// Used by GetDefaultChildren to drop the absent buttons.
		/// </summary>
		static readonly Predicate<Framework.IElement> rl = element => element == null;

		void UpdateChildren(TitleBarInfo info, IRightButtonListener listener)
		{
		}

		public static Color GetDefaultBackgroundColor()
		{
			var barColor = Color.FromArgb(0, 85, 166);
			return barColor;
		}

		public static ThicknessF GetDefaultPadding()
		{
			var ret = ThicknessF.ProportionalThicknessCM(0.15f, 0.15f, 0.15f, 0.15f);
			return ret;
		}

		/// <summary>
		/// Reuse updates the info and children in place instead of constructing a new bar.
		/// </summary>
		public static TitleBarElement GetOrCreate(TitleBarInfo info, ILeftRightButtonListener listener, TitleBarElement recycleMe)
		{
			if (recycleMe == null) {
				recycleMe = new TitleBarElement(info, listener);
			} else {
				recycleMe.Update(info, listener);
			}
			return recycleMe;
		}

		void Update(TitleBarInfo info, ILeftRightButtonListener listener)
		{
			TitleInfo = info;
			this.CreateOrUpdateChildren(info, listener);
		}

		/// <summary>
		/// With no left button the frame is empty at the origin, so its Right is 0 and the title
		/// may start at x 0.
		/// </summary>
		public RectangleF LeftButtonFrame(SizeF internalSize)
		{
			var leftButton = LeftButton;
			RectangleF ret;
			if (leftButton == null) {
				ret = new RectangleF();
			} else {
				var buttonWidth = GetButtonWidth();
				var h = internalSize.Height;
				var left = 0;
				var y = 0f;
				ret = new RectangleF(left, y, buttonWidth, h);
			}
			return ret;
		}

		/// <summary>
		/// With no right button the frame is zero-sized at the right edge, so its X equals the full
		/// width. A non-null width replaces the default, e.g. width 300 with 50 gives left 250.
		/// </summary>
		public RectangleF RightButtonFrame(SizeF internalSize, float? width)
		{
			var rightButton = RightButton;
			RectangleF ret;
			var availWidth = internalSize.Width;
			if (rightButton == null) {
				ret = new RectangleF(availWidth, 0, 0, 0);
			} else {
				var buttonWidth = width ?? GetButtonWidth();
				var h = internalSize.Height;
				var y = 0f;
				var left = availWidth - buttonWidth;
				ret = new RectangleF(left, y, buttonWidth, h);
			}
			return ret;
		}

		/// <summary>
		/// The title's measuring width excludes each present button's MinWidth, e.g. 300 - 40 - 40
		/// = 220.
		/// </summary>
		public override void MeasureChildren(SizeF internalSize)
		{
			var testWidth = internalSize.Width;
			var leftButton = LeftButton;
			if (leftButton != null) {
				testWidth = testWidth - leftButton.MinWidth;
			}
			var rightButton = RightButton;
			if (rightButton != null) {
				testWidth = testWidth - rightButton.MinWidth;
			}
			var newSize = new SizeF(testWidth, internalSize.Height);
			var children = TitleElement;
			children.Measure(newSize);
		}

		/// <summary>
		/// Width takes all available space while height is always the fixed minimum, whatever the
		/// title measured.
		/// </summary>
		public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			var ret = new SizeL(
				          (LinearMeasure)internalAvailable.Width,
				          (LinearMeasure)GetMinInternalHeight());
			return ret;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var availableWidth = internalSize.Width;
			var internalSizeHeight = internalSize.Height;
			var leftButtonRect = LeftButtonFrame(internalSize);
			var rightButtonRect = RightButtonFrame(internalSize, null);
			var leftButton = LeftButton;
			var rightButton = RightButton;
			var titleElement = TitleElement;
			var textLeft = titleElement.Measured.Width;
			// Centring uses the whole bar width, not the gap between buttons, e.g. width 300 and
			// title 100 gives 100.
			var idealX = FloatAdditions.RoundToFloat((availableWidth - textLeft) / 2); // Center title
			var extraSpace = idealX;
			const float EXTRA_PADDINGINCM = 0.25f;
			var oneCM = ScreenAdditions.ScreenCM(Screen.MainScreen, EXTRA_PADDINGINCM);
			// A left button nudges the title right by 0.25 cm and a right button nudges it left.
			// With both present the nudges cancel.
			if (leftButton != null) {
				extraSpace += oneCM;
			}
			if (rightButton != null) {
				extraSpace -= oneCM;
			}
			var minLeft = leftButtonRect.Right;
			var maxRight = rightButtonRect.X;
			var availForTitle = maxRight - minLeft;
			RectangleF titleRect;
			// A title wider than the gap between buttons is given exactly that gap, starting at
			// the left button's edge.
			if (textLeft > availForTitle) {
				titleRect = new RectangleF(
					minLeft, 0,
					availForTitle, internalSizeHeight);
			} else {
				// Otherwise the start is clamped into minLeft..maxRight - textLeft. For example,
				// minLeft 50, maxRight 250, title 100 and start 170 becomes 150.
				if (extraSpace < minLeft) {
					extraSpace = minLeft;
				}
				if (extraSpace + textLeft > maxRight) {
					extraSpace = maxRight - textLeft;
				}
				titleRect = new RectangleF(
					extraSpace, 
					0, 
					textLeft, 
					internalSizeHeight);
			}
			// The title rectangle is settled first because button widening depends on it. A left
			// button wider than its default grows toward its desired width but stops 0.25 cm
			// before the title, and it never shrinks below the default.
			if (leftButton != null) {
				var buttonSize = leftButton.GetDesiredSize();
				var desiredWidth = buttonSize.Width;
				if (desiredWidth > leftButtonRect.Width) {
					var firstClampValue =
						titleRect.X
						                  - ScreenAdditions.ScreenCM(
							                  Screen.MainScreen, 0.25f);
					leftButtonRect.Width = Math.Max(
						leftButtonRect.Width,
						Math.Min(
							firstClampValue, desiredWidth));
				}
				leftButton.Arrange(leftButtonRect);
			}
			if (rightButton != null) {
				var reqSel = rightButton.GetDesiredSize();
				var reqWidth = reqSel.Width;
				// The right button's growth is capped at the space right of titleRect.Right plus
				// 0.25 cm. Recomputing the frame with the new width keeps its right edge on the
				// bar's edge.
				if (reqWidth > rightButtonRect.Width) {
					var minLeftX = titleRect.Right
					             + ScreenAdditions.ScreenCM(
						             Screen.MainScreen, 0.25f);
					var minRightXOfNewBoundingRect =
						availableWidth - minLeftX;
					var newWidth = Math.Max(
						rightButtonRect.Width, Math.Min(
							minRightXOfNewBoundingRect, reqWidth));
					rightButtonRect = RightButtonFrame(internalSize, newWidth);
				}
				rightButton.Arrange(rightButtonRect);
			}
			titleElement.Arrange(titleRect);
		}

		public override IEnumerable<Framework.IElement> GetDefaultChildren()
		{
		    var title = TitleElement;
            var left = LeftButton;
            var right = RightButton;
			// Children are listed as left button, right button, title, with missing buttons
			// removed.
			var ret = new List<Framework.IElement>() { left, right, title };
			ret.RemoveAll(rl);
			return ret;
		}
	}
}
