/*
 * Implements a pressable button that draws a nine-patch background bitmap, an optional centred
 * foreground image and attributed text, and runs a press or long-press callback. The touch
 * overrides set TouchesInProgress and invalidate, so the next draw uses the pressed bitmap while a
 * touch is down. Drawing runs in a fixed order: base, background, foreground, then text shrunk to
 * fit inside the text padding. CreateOrUpdate reuses an existing instance. ButtonElementStatics
 * builds keyboard buttons from layout keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Resources;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class ButtonElement : BorderedElement, IPressableElement, IPressAction
	{
		private AttributedString _AttributedText;
		/// <summary>
		/// Applied in AdjustRectByFudgeFactor, where it shifts the text rectangle up by 2 units.
		/// </summary>
		const float TextYFudgeFactor = -2f;


		public ButtonElement (AttributedString attributedText, string bitmapPath,  System.Action pressAction = null, string foregroundImagePath = null)
		{
			AttributedText = attributedText;
			BitmapPath = bitmapPath;
			ForegroundImagePath = foregroundImagePath;
			PressAction = pressAction;
			ForegroundSizeProportion = 0.25f;

			// Default factory for the error finder handed to the foreground bitmap draw; callers
			// can replace it through ImageVersionErrorFinderGetter.
			ImageVersionErrorFinderGetter = (desiredWidth) => new ImageVersionWidthErrorFinder (desiredWidth);
		}

		public ThicknessF TextPadding{ get; set;}

		public string ButtonName { get; set;}

		public override ThicknessF Padding {
			get {
				return base.Padding;
			}
			set {
				base.Padding = value;
			}
		}



		/// <summary>
		/// Text, TextColor and TextFont all read and write through AttributedText, so that object
		/// must be non-null when they are used.
		/// </summary>
		public string Text{
			get {
				var retVal = AttributedText.Text;
				return retVal;
			}
			set {
				AttributedText.Text = value;
			}
		}




		public Color TextColor{
			get {
				var retVal = AttributedText.Color;
				return retVal;
			}
			set {
				AttributedText.Color = value;
			}
		}

		public PCLFont TextFont{
			get {
				var retVal = AttributedText.Font;
				return retVal;
			}
			set {
				AttributedText.Font = value;
			}
		}

		public virtual bool MeasuresSelf(){
			return false;
		}

		public float ForegroundSizeProportion{ get; set;}

		public string ForegroundImagePath{ get; set;}

		public string BitmapPath{ get; set; }

		public string PressedBitmapPath{ get; set;}

		public string GetPressedBitmapPath(){
			// Falls back to the normal background when no pressed image was set.
			return PressedBitmapPath ?? BitmapPath;
		}

		public PointF Location { get; set; }


		public System.Action PressAction { get; set; }
		public System.Action LongPressAction { get; set; }

		public AttributedString AttributedText {
			get { 
				return _AttributedText;
			}
			set {
				// Alignment is only applied when a different instance is assigned, and only where
				// none is set yet, so an alignment already on the string survives. The passed
				// object itself is modified.
				if (value != _AttributedText) {
					value.SetAlignmentIfAbsent (HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Center);
					_AttributedText = value;

				}
			}
		}

		public static ButtonElement CreateOrUpdate(
			ButtonElement recycleMe, 
			Zenmerio.Common.AttributedString attributedText, 
			string bitmapPath, 
			System.Action pressAction = null,
			string foregroundImagePath = null
		)
		{
			ButtonElement retVal;
			// A null pressAction keeps the recycled button's existing action, but a null
			// foregroundImagePath clears its foreground image.
			if (recycleMe == null) {
				retVal = new ButtonElement (attributedText, bitmapPath, pressAction, foregroundImagePath);
			} else {
				retVal = recycleMe;
				retVal.AttributedText = attributedText;
				retVal.BitmapPath = bitmapPath;
				if (pressAction != null) {
					retVal.PressAction = pressAction;
				}
				retVal.ForegroundImagePath = foregroundImagePath;
			}
			return retVal;
		}

		public override Color BackgroundColor {
			get {
				return base.BackgroundColor;
			}
			set {
				base.BackgroundColor = value;
			}
		}

		public void WasPressed(){
			if (PressAction != null) {
				PressAction ();
			}
		}

		public void WasLongPressed()
		{
			if (LongPressAction != null) {
				LongPressAction ();
			}
		}

		public bool TouchesInProgress{ get; set; }
		public override bool TouchesBegan (List<PointF> locationsOfSortedTouches)
		{
			// The flag is set before the base handler runs, and Invalidate follows, so the redraw
			// picks the pressed bitmap.
			TouchesInProgress = true;
			var handled = base.TouchesBegan (locationsOfSortedTouches);
			Invalidate ();
			return handled;
		}
		public override bool TouchesEnded (List<PointF> locationsOfSortedTouches)
		{
			TouchesInProgress = false;
			var handled = base.TouchesEnded (locationsOfSortedTouches);
			Invalidate ();
			return handled;
		}

		public override void TouchesCancelled (List<PointF> locationsOfSortedTouches)
		{
			base.TouchesCancelled (locationsOfSortedTouches);
			TouchesInProgress = false;
			Invalidate ();
		}

		public override ElementType GetElementType ()
		{
			return ElementType.Button;
		}

		/// <summary>
		/// Left empty on purpose: this override clears no cached sizes.
		/// </summary>
		protected override void ClearWidthsAndHeights ()
		{
			//Don't need to do anything.
		}

		public AttributedString AttributedTextForDrawing(SizeF availableSizeForDrawing)
		{
			var attributedText = AttributedText;
			// A null Text is replaced by an empty string on the button's own AttributedText, and
			// that change persists.
			if (attributedText.Text == null) {
				attributedText.Text = string.Empty;
			}
			var requestedSize = Settings.TS.RawBoundingRectangle (attributedText).Size;
			var fitsAvailableSize = availableSizeForDrawing.Width >= requestedSize.Width && availableSizeForDrawing.Height >= requestedSize.Height;
			var largerThanAvailableSize = fitsAvailableSize == false;
			var ret = attributedText;
			// If the text exceeds the space in either dimension, a copy gets the smaller font, so
			// the stored text keeps its size. For example, text measuring 50×18 in a 40×20 space
			// is too wide and gets shrunk.
			if (largerThanAvailableSize) {
				ret = new AttributedString (attributedText);
				ret.ReduceFontSizeToFit ( availableSizeForDrawing);
			}
			return ret;
		}


		public SizeF GetDesiredSize ()
		{
			var attributedText = AttributedText;
			var rectForText = Settings.TS.RawBoundingRectangle (attributedText).Size;
			var paddingSize = Padding;
			var textPaddingSize = TextPadding;
			// The desired size is the raw text size plus Padding plus TextPadding.
			var sizeFWithPadding = rectForText.Plus (paddingSize);
			var sizeFWithNewPadding = sizeFWithPadding.Plus (textPaddingSize);
			return sizeFWithNewPadding;
		}

		public RectangleF AdjustRectByFudgeFactor (RectangleF rect)
		{
			var fudgeFactor = TextYFudgeFactor;
			rect.Y = rect.Y + fudgeFactor;
			return rect;
		}

		public override void Arrange (RectangleF assigned)
		{
			var measuresSelf = MeasuresSelf ();
			// Unless a subclass overrides MeasuresSelf to return true, the measured size simply
			// mirrors the assigned frame.
			if (!measuresSelf) {
				Measured = assigned.Size;
			}
			Arranged = assigned;
		}

		public string GetCurrentBackgroundImagePath(){
			string retVal;
			if (TouchesInProgress) {
				retVal = GetPressedBitmapPath ();
			} else { 
				retVal = BitmapPath;
			}
			return retVal;

		}

		public void DrawBackgroundImage (GraphicsContext g)
		{
			// The nine-patch border is one eighth of the smaller arranged side: an 80×64 button
			// gets a border of 8 on every edge.
			var arrangedMinDimension = Arranged.MinDimension ();
			var ninePatchBorderProportion = 8;
			var dimension = (arrangedMinDimension / ninePatchBorderProportion).RoundToFloat ();
			var ninePatchThickness = new ThicknessF (dimension, dimension, dimension, dimension);

			var bounds = this.Bounds ();
			var path = GetCurrentBackgroundImagePath();

			PlatformDrawNinePatchBitmap (g, path, bounds, ninePatchThickness);
		}



		public Func<float, IImageVersionErrorFinder> ImageVersionErrorFinderGetter { get; set;}

		IImageVersionErrorFinder _GetErrorFinder(float requestedWidth){
			var func = ImageVersionErrorFinderGetter;
			var retVal = func (requestedWidth);
			return retVal;
		}

		public void DrawForegroundImage (GraphicsContext g)
		{
			var path = ForegroundImagePath;
			if (path != null) {
				var arrangedSize = Arranged.Size;
				var width = arrangedSize.Width;
				var height = arrangedSize.Height;
				var propFromHeight = ForegroundSizeProportion;


				// The proportion is applied to the width and rounded half up: a width of 102 times
				// 0.25 gives 25.5, plus 0.5 gives 26. The image is drawn centred at half width and
				// half height, and only when the platform can draw bitmaps.
				int desiredWidth = (int)(width * propFromHeight + 0.5);
				var errorFinder = _GetErrorFinder (desiredWidth);
				if (OperatingSystem.CanDrawBitmaps) {
					PlatformDrawBitmap (g, path, width / 2, height / 2, 0.5f, 0.5f, errorFinder);
				}

			}
		}
		public override void Draw (GraphicsContext g)
		{
			base.Draw (g);
			var arrangedSize = Arranged.Size;
			// The text is fitted to the arranged size minus the horizontal and vertical text
			// padding.
			var availableSize = arrangedSize - TextPadding.LinearSize();
			var attributedText = AttributedTextForDrawing (availableSize);
			// Text is drawn last, so it sits on top of both images.
			DrawBackgroundImage (g);
			DrawForegroundImage (g);
			var availableRect = this.ContentFrame ();
			var adjusted = availableRect.Inset (TextPadding);
			var adjustedY = AdjustRectByFudgeFactor (adjusted);
			g.DrawText (attributedText, adjustedY);

		}

		/// <summary>
		/// Every read returns a new button with the shared invisible text, no bitmap and no press
		/// action.
		/// </summary>
		public static ButtonElement InvisibleButtonElement
		{
			get
			{
				var att = AttributedString.SharedInvisibleAttributedString;
				var button = new ButtonElement (att, null, null, null);
				return button;
			}
		}
	}


	public class ButtonElementStatics
	{
		public const string GreenBackgroundPath = "KeyboardLayouts.Images.buttonBigDarkGreen";
		public const string RedBackgroundPath = "KeyboardLayouts.Images.buttonBigDarkRed";

		public ButtonElementStatics ()
		{
		}
		public static string CreateForegroundPath (string imageName)
		{
			// An empty image name means no foreground image and yields null.
			return (imageName != string.Empty) ? string.Format ("KeyboardLayouts.ForegroundImages.{0}", imageName) : null;
		}

		/// <summary>
		/// The button has white text in the default keyboard font, a transparent background and no
		/// press action. Its name and pressed bitmap come from the key.
		/// </summary>
		public static ButtonElement FromKey (Keyboard.KeyboardLayoutKey key)
		{
			var text = key.Text;

			var imagePath = key.ImagePath;
			var foregroundImagePath = CreateForegroundPath (key.ForegroundImageName);
			var att = new AttributedString (text, PCLFonts.DefaultKeyboardButtonFont, Color.White);
			var bt = new ButtonElement (att, imagePath, null, foregroundImagePath);
			var p = key.PressedImagePath;
			bt.PressedBitmapPath = p;
			bt.BackgroundColor = Color.Transparent;
			var keyName = key.Name;
			bt.ButtonName = keyName;
			return bt;
		}

	}

}
