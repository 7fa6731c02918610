/*
 * Gives TestDrawingElement a parameterless constructor that chains to a one-argument constructor
 * with null. It also supplies a static child sequence: a black proportional text element showing
 * UpperText, followed by a TestDrawingContentElement.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public partial class TestDrawingElement
    {
        public const string UpperText = "The left and right sides are drawn with different commands, but they should look the same.";
        public TestDrawingElement()
            : this(null)
        {
        }
        /// <summary>
        /// The iterator builds the children only when enumerated, and each enumeration creates new
        /// elements, always text first and then content.
        /// </summary>
        static IEnumerable<IElement> CreateChildren()
        {
            IElement text = TextElements.CreateOrUpdate(null, UpperText, CommonFonts.ProportionalFont(1.2f), Color.Black, null);
            {
                IElement content = new TestDrawingContentElement(null);
                yield return text;
                yield return content;
            }
        }
    }
}
