/*
 * Swaps in a main screen of 254 units per inch, so centimetres turn into exact units, then checks
 * the scaled padding, its summed size, and an inset that the negated padding undoes.
 */
using System.Drawing;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.CommonUI
{
	public class ThicknessFTests
	{
		/// <summary>
		/// A screen of 254 units per inch, so 1 cm is 100 units.
		/// </summary>
		class TestScreen : Screen
		{
			public override float ScreenInch => 254;
			public override Size PixelSize => new Size(1000, 2000);
			public override bool IsTest() => true;
		}

		[Fact]
		public void ProportionalThicknessIsCentimetresOnTheMainScreen()
		{
			var old = Screen.MainScreen;
			Screen.MainScreen = new TestScreen();
			try
			{
				var padding = ThicknessF.ProportionalThicknessCM(0.2f, 0.1f);
				// At 100 units per centimetre, the 0.2 cm argument becomes 20 units and the 0.1 cm
				// argument becomes 10.
				Assert.Equal(new ThicknessF(20, 10, 20, 10), padding);
				Assert.Equal(new SizeF(40, 20), padding.LinearSize());
				var inset = new RectangleF(0, 0, 100, 50).Inset(padding);
				Assert.Equal(new RectangleF(20, 10, 60, 30), inset);
				Assert.Equal(new RectangleF(0, 0, 100, 50), inset.Inset(padding.Times(-1)));
			}
			finally
			{
				// Restored even on failure, so later tests see the real main screen.
				Screen.MainScreen = old;
			}
		}
	}
}
