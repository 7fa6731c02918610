/*
 * Wraps another sheet and scales its padding and font by MagnificationFactor, leaving other values
 * to WrappingStyleSheet. The inner sheet is reached through a function, so it can be swapped or
 * resolved late.
 */
using System;

namespace Zenmerio.Common.Graphics
{
	public class MagnifiedStyleSheet : WrappingStyleSheet
	{
		public float MagnificationFactor
		{
			get; set;
		}

		public MagnifiedStyleSheet(float magnificationFactor, Func<IStyleSheet> inner) : base(inner)
		{
			MagnificationFactor = magnificationFactor;
		}

		public MagnifiedStyleSheet(float magnificationFactor, IStyleSheet inner) : this(magnificationFactor, () => inner)
		{

		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			var here = base.GetPaddingQ(target, provider);
			var magFactor = MagnificationFactor;
			return here.Times(magFactor);
		}

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			var font = base.GetFontQ(target, provider, scale);
			var magFactor = MagnificationFactor;
			// A null font from the inner sheet stays null instead of being scaled.
			return font?.Times(magFactor, float.MinValue);
		}
	}
}
