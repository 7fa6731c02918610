using Zenmerio.Common;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    internal class TestWrapperElementWithButtons : Element
    {
        // wraps another element (which may itself be a composite, or may be a
        // a TextElement or a CalculationResultsElement, or something else)
        // with a button row at the bottom. 
        private
        TestWrapperElementWithButtons(
            IElement contentElement,
            IEnumerable<TestWrapperElementButtonModel> buttonModels
        )
        {
            // The content is stored before the button row is built, so GetDefaultChildren never
            // yields a null content slot once construction finishes.
            TestContentElement = contentElement;
            CreateButtonRow(buttonModels);
        }

        public IElement TestContentElement { get; set; }
        public ListElement<ButtonElement> ButtonRow { get; set; }


        public List<ButtonElement> Buttons { get; set; }
        /// <summary>
        /// Children are yielded content first, then buttons; anything that walks children in order
        /// sees the content before the row.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
            
        {
            yield return TestContentElement;
            yield return ButtonRow;
        }



        public float ButtonRegionHeight()
        {
            return Screen.MainScreen.ScreenCM(1.6f);
        }

        public float ButtonVerticalMargin()
        {
            return Screen.MainScreen.ScreenCM(0.3f);
        }

        public float ButtonWidth()
        {
            return Screen.MainScreen.ScreenCM(1.2f);
        }

        public float ButtonSpacing()
        {
            return Screen.MainScreen.ScreenCM(0.2f);
        }


        /// <summary>
        /// Content loses 1 cm of width and the full button region height, e.g. a 10 cm by 8 cm
        /// interior leaves 9 cm by 6.4 cm for content.
        /// </summary>
        public SizeF ContentSize(SizeF internalAvailable)
        {
            // Width or height can come out negative when the interior is smaller than 1 cm wide or
            // 1.6 cm tall; nothing here clamps it.
            float width = internalAvailable.Width - Screen.MainScreen.ScreenCM(1.0f);
            float height = internalAvailable.Height - ButtonRegionHeight();
            var returnValue = new SizeF(width, height);
            return returnValue;
        }
        /// <summary>
        /// The row gets the full interior width but only the fixed 1.6 cm height, whatever the
        /// button count.
        /// </summary>
        public SizeF ButtonRowSize(SizeF internalAvailable)
        {
            float width = internalAvailable.Width;
            float height = ButtonRegionHeight();
            var returnValue = new SizeF(width, height);
            return returnValue;
        }
        /// <summary>
        /// ToRectangleF places the content size at the origin, so content sits top-left and the 1
        /// cm width cut shows as a gap on the right.
        /// </summary>
        private RectangleF ContentFrame(SizeF internalSize)
        {
            return ContentSize(internalSize).ToRectangleF();
        }

        /// <summary>
        /// Measure must run with the same interior size later passed to arrange, since both derive
        /// their sizes from it the same way.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            var contentAvailable = ContentSize(internalAvailable);
            TestContentElement.Measure(contentAvailable);
            var buttonRowAvailable = ButtonRowSize(internalAvailable);
            ButtonRow.Measure(buttonRowAvailable);
        }

        /// <summary>
        /// Every button gets the same 1.2 cm width, with 0.3 cm margin and 0.2 cm between boxes;
        /// all values scale with the main screen.
        /// </summary>
        public IMeasureFamilyN ButtonRowStrategy()
        {
            float width = ButtonWidth();
            float margin = ButtonVerticalMargin();
            float spacing = ButtonSpacing();
            var returnValue =
                FamilyMeasureStrategiesN.EqualWidthRow(
                    width,  // width
                    margin, // margin
                    spacing // spacing among boxes
                );
            return returnValue;
        }

        /// <summary>
        /// Models are read once, in order, and button order follows them; an empty sequence gives
        /// an empty row that still reserves its 1.6 cm height.
        /// </summary>
        public void CreateButtonRow(IEnumerable<TestWrapperElementButtonModel> models)
        {
            var strategy = ButtonRowStrategy();
            var buttons = new List<ButtonElement>();
            foreach (var model in models)
            {
                var text = model.Text;
                var at = new AttributedString(text, () => CommonFonts.ProportionalFont(1.2f), Color.Green);
                var be = new ButtonElement(at, null, model.PressAction);
                be.SetBackgroundColor(Color.Aqua);
                buttons.Add(be);
            }
            var row = new ListElement<ButtonElement>(buttons);
            // override the row's default measure-arrange strategy with the one I just created
            row.MeasureArrangeStrategy = strategy;
            ButtonRow = row;
        }

        /// <summary>
        /// The row is pinned to the bottom: with an 8 cm interior it spans y from 6.4 cm to 8 cm.
        /// </summary>
        public RectangleF ButtonRowFrame(SizeF internalSize)
        {
            float width = internalSize.Width;
            float height = ButtonRegionHeight();
            float y = internalSize.Height - height;
            RectangleF returnValue = new RectangleF(
                0f,
                y,
                width,
                height
            );
            return returnValue;
        }


        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var buttonFrame = ButtonRowFrame(internalSize);
            var contentFrame = ContentFrame(internalSize);
            ButtonRow.Arrange(buttonFrame);
            TestContentElement.Arrange(contentFrame);
        }

        public static TestWrapperElementWithButtons FromContentAndButtonModels(
            IElement contentElement,
            IEnumerable<TestWrapperElementButtonModel> buttonModels
        )
        {
            var returnValue = new TestWrapperElementWithButtons(
                contentElement, buttonModels);
            return returnValue;
        }

        /// <summary>
        /// Casting the array to IEnumerable picks the other overload instead of recursing into this
        /// one.
        /// </summary>
        public static TestWrapperElementWithButtons FromContentAndButtonModels(
            IElement contentElement,
            params TestWrapperElementButtonModel[] buttonModels
        )
        {
            var returnValue = FromContentAndButtonModels(
                contentElement, (IEnumerable<TestWrapperElementButtonModel>)buttonModels
            );
            return returnValue;
        }
    }
}
