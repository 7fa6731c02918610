/*
 * Construction for the test wrapper that puts a button row under a content element. The
 * constructor is private, so instances come from the two FromContentAndButtonModels overloads. It
 * passes a null parent to the base class, stores the content, and then builds the button row from
 * the models. The params overload lets callers list the button models inline.
 */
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
    internal partial class TestWrapperElementWithButtons
    {
        // wraps another element (which may itself be a composite, or may be a
        // a TextElement or a CalculationResultsElement, or something else)
        // with a button row at the bottom. 
        private
        TestWrapperElementWithButtons(
            IElement contentElement,
            IEnumerable<TestWrapperElementButtonModel> buttonModels
        ) : base(null)
        {
            TestContentElement = contentElement;
            // The content element is stored before the button row is created.
            CreateButtonRow(buttonModels);
        }
        public ListElement<ButtonElement> ButtonRow { get; set; }


        public List<ButtonElement> Buttons { get; set; }

        public static TestWrapperElementWithButtons FromContentAndButtonModels(
            IElement contentElement,
            IEnumerable<TestWrapperElementButtonModel> buttonModels
        )
        {
            var returnValue = new TestWrapperElementWithButtons(
                contentElement, buttonModels);
            return returnValue;
        }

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
