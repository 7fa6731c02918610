/*
 * Builds the unit converter's display. The parameterless constructor sets a dark background, and
 * the context constructor chains to it before building the left side, the right side and the
 * equals sign from the context and storing them.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class UnitConverterDisplayElement
	{
		public const float EqualsSignWidthProportion = 0.055f;

		public UnitConverterDisplayElement(UnitConverterContext context) : this()
		{
			var left = this.LeftFromContext(context);
			var right = this.RightFromContext(context);
			var equals = this.EqualsSignElement(context);
			this.EqualsSign = equals;
			this.LeftSide = left;
			this.RightSide = right;
		}

		public UnitConverterDisplayElement() : base(null)
		{
			// Alpha 255 makes the background fully opaque; the context constructor gets it through
			// this().
			this.SetBackgroundColor(Color.FromArgb(255, 34, 35, 47));
		}

		public UnitConverterDisplaySide LeftSide
		{ get; set; }

		public UnitConverterDisplaySide RightSide
		{ get; set; }

		public ImageElement EqualsSign
		{ get; set; }
	}
}
