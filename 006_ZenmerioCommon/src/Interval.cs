/*
 * Integer span described by a start and a width, with End computed as Start plus Width.
 */
namespace Zenmerio.Common
{
	public class Interval
	{
		public int Start { get; set; }
		public int Width { get; set; }

		public int End { get { return this.Start + this.Width; } }

		public Interval (
			int start,
			int width
		)
		{
			this.Start = start;
			this.Width = width;
		}
	}

}
