/*
 * Fixed colors for triangle-solver values: an opaque red tone for computed values and white for
 * entered ones.
 */
using System.Drawing;

namespace Zenmerio.Calculator.Core
{
	public class TriangleSolverColors
	{
		public static Color ComputedValueColor
		{
			get
			{
				return Color.FromArgb(255, 0xFF, 0x3F, 0x3F);
			}
		}

		public static Color EnteredValueColor
		{
			get
			{
				return Color.White;
			}
		}
	}
}
