/*
 * Fallback style values for when nothing else supplies one: a 0.4 cm font, centered alignment,
 * zero padding, and hot pink text on brown.
 */
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public static class LastResorts
	{
		/// <summary>
		/// Sized through Screen.MainScreen when the class's statics are initialized, so the main
		/// screen must exist by first use.
		/// </summary>
		public static CommonFont Font { get; } = new CommonFont(
			Screen.MainScreen.ScreenCM(.4f), false, false);

		public static HorizontalAlignmentEnum HorizontalAlignment { get; } = HorizontalAlignmentEnum.Center;

		public static VerticalAlignmentEnum VerticalAlignment { get; } = VerticalAlignmentEnum.Center;

		public static ThicknessF Padding { get; } = default(ThicknessF);

		public static System.Drawing.Color BackgroundColor { get; } = System.Drawing.Color.Brown;
		public static System.Drawing.Color TextColor { get; } = System.Drawing.Color.HotPink;

		static IStyleSheet _StyleSheet { get; set; }

		/// <summary>
		/// Created on first read and reused after that.
		/// </summary>
		public static IStyleSheet StyleSheet {
			get
			{
				if (_StyleSheet == null)
				{
					_StyleSheet = new LastResortStyleSheet();
				}
				return _StyleSheet;
			}
		}
	}
}
