using System.Drawing;

namespace Zenmerio.Common.Maths
{
	/// <summary>
	/// A size whose sides are LinearMeasures, so either side may be empty (unset), which a
	/// SizeF cannot say.
	/// </summary>
	public struct SizeL
	{
		public LinearMeasure Width { get; set; }
		public LinearMeasure Height { get; set; }

		public SizeL(LinearMeasure width, LinearMeasure height) : this()
		{
			Width = width;
			Height = height;
		}

		public SizeL(SizeF size) : this(size.Width, size.Height)
		{
		}

		public static SizeL Empty => new SizeL(LinearMeasure.Empty, LinearMeasure.Empty);

		/// <summary>
		/// An empty side becomes NaN.
		/// </summary>
		public static implicit operator SizeF(SizeL size)
		{
			return new SizeF(size.Width, size.Height);
		}

		public override string ToString()
		{
			return string.Format("{{Width={0}, Height={1}}}", Width, Height);
		}
	}
}
