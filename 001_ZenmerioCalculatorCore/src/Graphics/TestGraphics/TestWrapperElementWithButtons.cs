/*
 * Wraps a content element with a row of buttons beneath it for test screens. Each button model
 * becomes a button carrying its text and press action, and the buttons go into a list element laid
 * out by an equal-width row strategy. Measuring gives the content the available size less 1 cm of
 * width and a 1.6 cm band of height, and gives the button row the full width and that band.
 * Arranging places the button row at the bottom of the internal size. Both elements are reported
 * as children, content first.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Framework;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	internal partial class TestWrapperElementWithButtons : Element
	{
		private IElement _TestContentElement;

		public IElement TestContentElement
		{
			get
			{
				return _TestContentElement;
			}

			set
			{
				// The element is reparented only when it actually changes; assigning null clears
				// the field without setting a parent.
				if (_TestContentElement != value) {
					_TestContentElement = value;
					value?.SetParent(this);
				}
			}
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren ()
		{
			yield return TestContentElement;
			yield return ButtonRow;
		}

		public float ButtonRegionHeight ()
		{
			// Each size is given in centimetres and converted to screen units for the main screen.
			return ScreenAdditions.ScreenCM (Screen.MainScreen, 1.6F, true);
		}

		public float ButtonVerticalMargin ()
		{
			return ScreenAdditions.ScreenCM (Screen.MainScreen, 0.3F, true);
		}

		public float ButtonWidth ()
		{
			return ScreenAdditions.ScreenCM (Screen.MainScreen, 1.2F, true);
		}

		public float ButtonSpacing ()
		{
			return ScreenAdditions.ScreenCM (Screen.MainScreen, 0.2F, true);
		}

		public SizeF ContentSize (SizeF internalAvailable)
		{
			// With space equal to 10 cm by 8 cm, the content gets 9 cm by 6.4 cm.
			var w = internalAvailable.Width - ScreenAdditions.ScreenCM (Screen.MainScreen, 1F, true);
			var h = internalAvailable.Height - ButtonRegionHeight ();
			return new SizeF (w, h);
		}

		public SizeF ButtonRowSize (SizeF internalAvailable)
		{
			var w = internalAvailable.Width;
			var h = ButtonRegionHeight ();
			return new SizeF (w, h);
		}

		private RectangleF ContentFrame (SizeF internalSize)
		{
			return ContentSize (internalSize).ToRectangleF ();
		}

		public override void MeasureChildren (SizeF internalAvailable)
		{
			var contentSize = ContentSize (internalAvailable);
			TestContentElement.Measure (contentSize);

			var buttonRowSize = ButtonRowSize (internalAvailable);
			ButtonRow.Measure (buttonRowSize);
		}

		public IMeasureFamilyN ButtonRowStrategy ()
		{
			var w = ButtonWidth ();
			var v = ButtonVerticalMargin ();
			var s = ButtonSpacing ();
			return FamilyMeasureStrategiesN.EqualWidthRow (w, v, s, VerticalAlignmentEnum.Center);
		}

		public void CreateButtonRow (IEnumerable<TestWrapperElementButtonModel> models)
		{
			var strategy = ButtonRowStrategy ();
			var list = new List<ButtonElement> ();
			foreach (var model in models) {
                var title = new AttributedString (model.Text, () => CommonFonts.ProportionalFont (1.2F), Color.Green);
                var b = ButtonElements.Create (this, title, null, model.PressAction, null, null, null);
				b.SetBackgroundColor (Color.Aqua);
				list.Add (b);
			}

			var row = ListElements.Create (this, list);
			// The strategy uses 1.2 cm button width, 0.3 cm vertical margin and 0.2 cm spacing,
			// centred vertically.
			row.MeasureArrangeStrategy = strategy;
			ButtonRow = row;
		}

		public RectangleF ButtonRowFrame (SizeF internalSize)
		{
			var w = internalSize.Width;
			var h = ButtonRegionHeight ();
			// The band sits flush with the bottom: with an 8 cm tall internal size, the row spans
			// 6.4 cm to 8 cm.
			var y = internalSize.Height - h;
			return new RectangleF (0F, y, w, h);
		}

		private TestWrapperElementWithButtons (IElement parent, IElement contentElement, IEnumerable<TestWrapperElementButtonModel> buttonModels) : base (parent)
		{
			// Content is assigned and parented before the button row is built, since both are
			// listed as children.
			TestContentElement = contentElement;
			CreateButtonRow (buttonModels);
		}

		public override void UnadjustedArrangeChildren (SizeF internalSize)
		{
			RectangleF buttonFrame = ButtonRowFrame (internalSize);
			RectangleF contentFrame = ContentFrame (internalSize);
			ButtonRow.Arrange (buttonFrame);
			TestContentElement.Arrange (contentFrame);
		}

		public static TestWrapperElementWithButtons FromContentAndButtonModels (IElement parent, IElement contentElement, IEnumerable<TestWrapperElementButtonModel> buttonModels)
		{
			return new TestWrapperElementWithButtons (parent, contentElement, buttonModels);
		}

		public static TestWrapperElementWithButtons FromContentAndButtonModels (IElement parent, IElement contentElement, params TestWrapperElementButtonModel[] buttonModels)
		{
			return FromContentAndButtonModels (parent, contentElement, buttonModels.AsEnumerable ());
		}
	}
}
