/*
 * Holds what a button needs: text, bitmaps, press, long-press and depress callbacks, a right-click
 * menu source, and a rule for choosing an image version for a requested width. The simple
 * PressAction is a wrapper over RichPressAction, which receives the pressing element.
 * Accessibility uses the text's label. Assigning new text centres it unless the text already has
 * an alignment.
 */
using System;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Common
{
	public class ButtonModel
	{
		IAttributedString _AttributedText;
		/// <summary>
		/// The getter returns a wrapper that calls RichPressAction with a null element. The setter
		/// replaces RichPressAction with a wrapper that ignores the element and calls the given
		/// action.
		/// </summary>
		public Action PressAction {
			get {
				return delegate {
					this.RichPressAction (null);
				};
			}
			set {
				this.RichPressAction = delegate {
					value ();
				};
			}
		}

		public Action<ButtonElement> RichPressAction { get; set; }
		public Action LongPressAction { get; set; }
		/// <summary>
		/// Action to perform when an interrupt happens, after the button
		/// has been depressed.
		/// </summary>
		public Action<ButtonElement> LongPressInterruptAction { get; set; } = ActionFactory.TypedNoOp<ButtonElement>;
		public IAttributedString AttributedText {
			get { return _AttributedText; }
			// Alignment is applied only when a different object is assigned, so assigning the same
			// text again does nothing.
			set {
				if (value != _AttributedText) {
					value.SetAlignmentIfAbsent (HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Center);
					_AttributedText = value;
				}
			}
		}
		public Action<IButtonElement> DepressAction { get; set; } = ActionFactory.TypedNoOp<IButtonElement>;
		public float ForegroundSizeProportion { get; set; }
		public string ForegroundImagePath { get; set; }
		string _BitmapPath { get; set; }
		virtual public string GetBitmapPath ()
		{
			return _BitmapPath;
		}
		virtual public void SetBitmapPath (string value)
		{
			_BitmapPath = value;
		}
		public Func<IActionContext, ICommonMenu> RightClickMenuGetter { get; set; }
		public string PressedBitmapPath { get; set; }
		/// <summary>
		/// Falls back to the normal bitmap path when no pressed path is set. It reads the field
		/// directly, so an override of GetBitmapPath does not change this fallback.
		/// </summary>
		public string GetPressedBitmapPath ()
		{
			return PressedBitmapPath ?? _BitmapPath;
		}
		public Func<float,IImageVersionElementErrorFinder> ImageVersionErrorFinderGetter {
			get;
			set;
		} = (float desiredWidth) => ImageVersionErrorFinders.NearestWidth (desiredWidth);
		public AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
		{
			// Uses an empty label when there is no text or the text yields no label.
			return AccessibilityInfos.Label(AttributedText?.GetAccessibilityLabel(tryHard) ?? "");
		}
		public ButtonModel ()
		{
		}

		public IImageVersionElementErrorFinder GetErrorFinder (float requestedWidth)
		{
			return ImageVersionErrorFinderGetter (requestedWidth);
		}

		public ButtonModel (
			AttributedString attributedText, 
			string bitmapPath = null, 
			Action pressAction = null, 
			string foregroundImagePath = null) : this ()
		{
			AttributedText = attributedText;
			_BitmapPath = bitmapPath;
			ForegroundImagePath = foregroundImagePath;
			PressAction = pressAction;
			// The foreground proportion comes from the current platform's widget default, not from
			// a parameter.
			ForegroundSizeProportion = OSWidgets.Current.DefaultButtonForegroundSizeProportion ();
		}
	}
}
