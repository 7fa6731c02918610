/*
 * Holds one eigenvector to draw, together with its label text and the location used to place that
 * label.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	public class EigenvectorDrawingInfo
	{
		public PointD Vector { get; set; }

		public EigenvectorDrawingInfo(PointD vector, string label, ILineLabelLocation labelLocation)
		{
			Vector = vector;
			Label = label;
			LabelLocation = labelLocation;
		}

		public string Label { get; set; }

		public ILineLabelLocation LabelLocation { get; set; }
	}
}
