/*
 * Holds the color and line height of a list separator; the height defaults to 2 when not given.
 */
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.ListView
{
    public class ListViewSeparatorModel
	{
		public ListViewSeparatorModel(Color color, float height = 2)
		{
			Color = color;
			Height = height;
		}

		public Color Color { get; set; }

		public float Height { get; set; }
    }
}
