/*
 * Keeps a fixed set of text label children for a graph and updates their text. CreateChildren
 * makes GetMaxLabels empty labels. LabelGraph later assigns the labels to them in order, and only
 * when some label actually changed does it re-measure the holder and ask the parent to arrange it.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	public partial class GraphLabelHolderElement
	{

		public void CreateChildren(ILabeledGraphElement parent)
		{
			int labelNum = parent.GetMaxLabels();

			string example = "Qfy";
			var font = parent.GetGraphLabelFont();
			var color = Color.Black;
			var ats = new AttributedString(example, font, color);
			// Height of a sample with tall and descending letters in the label font; every label
			// is fixed to this height, whatever text it later holds.
			float height = TextSizingAdditions.BoundingHeight(Settings.TS, ats);

			var emptyText = new AttributedString(string.Empty, font, Color.Black);

			for (int i = 0; i < labelNum; i++)
			{
				var e = new TextElement(emptyText);
				e.MinHeight = e.MaxHeight = height;
				Add(e);
			}
		}

		public void LabelGraph(List<AttributedString> labels, ILabeledGraphElement parent)
		{
			// Children beyond the supplied labels get an empty string in a size-1 font.
			var placeholderFont = new PCLFont(1, false, false);
			var defaultAttributedString = new AttributedString(string.Empty, placeholderFont, Color.Black);

			int i = 0;
			int labelsCount = labels.Count;
			bool somethingWasChanged = false;

			foreach(var element in this)
			{
				var labelElement = element as TextElement;

				if(labelElement != null)
				{
					AttributedString labelString;

					if(i < labelsCount)
					{
						labelString = labels[i];
					}
					else
					{
						labelString = defaultAttributedString;
					}

					// Sets the alignment on the caller's label objects themselves.
					labelString.HorizontalAlignmentQ = HorizontalAlignmentEnum.Left;

					bool areTheSame = labelString.EqualsTextFontColor(labelElement.AttributedText);

					if(!areTheSame)
					{
						labelElement.AttributedText = labelString;
						somethingWasChanged = true;
					}
				}

				// The index advances for every child, so a non-text child also uses up a label
				// slot.
				i++;
			}

			if(!somethingWasChanged)
				return;

			this.ClearLayoutTree(ElementChildTypes.All);

			var parentSize = parent.Arranged.Size;
			var holderSize = parent.GetLabelHolderSize(parentSize);

			Measure(holderSize);

			parent.ArrangeLabelHolder();

			this.InvalidateTree(ElementChildTypes.All);
		}
	}
}
