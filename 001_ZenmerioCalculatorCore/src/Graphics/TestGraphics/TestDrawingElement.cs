/*
 * Builds a column of two children: a line of UpperText in a bold-styled proportional font, with a
 * TestDrawingContentElement below it. The constructor creates both children once, with no parent,
 * and adds them in that order through Add.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using System.Drawing;


namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	public partial class TestDrawingElement : ColumnElement<IElement>
	{
		static IEnumerable<IElement> CreateChildren(ListElement<IElement> parent)
		{
			var liberationSans_1_2 = CommonFonts.ProportionalFont(1.2f, float.NaN, true, false, false);
			var upperTextElement = TextElements.CreateOrUpdate(null,
				UpperText, liberationSans_1_2, Color.Black,
				null);
			var content = new TestDrawingContentElement(null);
			yield return upperTextElement;
			yield return content;
		}

        public override SizeF DoMeasure(SizeF available)
        {
			// Delegates to the column's measuring unchanged.
			var result =  base.DoMeasure(available);
			return result;
        }

        public TestDrawingElement(IElement parent)
            : base(parent, FamilyMeasureStrategiesN.SlopColumn(1,0))
		{
			foreach (var child in CreateChildren(this))
				Add(child);
		}
	}
}
