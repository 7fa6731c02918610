/*
 * Draws a red triangle through three fixed points given in element coordinates. Width and Height
 * come from the points instead of being stored values. Setting either one throws, because the
 * points are never rescaled to a new size.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	internal partial class TriangleElement : Element
	{
		public override LinearMeasure Width
		{
			get
			{
				// Width is the largest x among the vertices. For A(0,0), B(30,10), C(10,50), the
				// width is 30 and the height is 50. Negative coordinates never add to the extent.
				return Max3(A.X, B.X, C.X);
			}

			set
			{
				throw new Zenmerio.Common.Debugging.BreakingException("need to recompute points");
			}
		}

		public override LinearMeasure Height
		{
			get
			{
				return Max3(A.Y, B.Y, C.Y);
			}

			set
			{
				throw new Zenmerio.Common.Debugging.BreakingException("need to recompute points");
			}
		}

		protected TriangleElement(IElement parent) : base(parent)
		{
			// Sets a minimum height of 40 for every instance, whatever the points are.
			MinHeight = 40;
		}

		public TriangleElement(IElement parent, PointF a, PointF b, PointF c) : this(parent)
		{
			A = a;
			B = b;
			C = c;
		}

		public TriangleElement(IElement parent, float ax, float ay, float bx, float by, float cx, float cy) : this(parent, new PointF(ax, ay), new PointF(bx, by), new PointF(cx, cy))
		{
		}

		private float Max3(float a, float b, float c)
		{
			return Math.Max(Math.Max(a, b), c);
		}

		public override bool GetCanDraw()
		{
			return true;
		}

		public override void LocalDraw(GraphicsContext g)
		{
			PointF a = A;
			PointF b = B;
			PointF c = C;
			var color = Color.Red;
			g.DrawLine(a.X, a.Y, b.X, b.Y, color);
			g.DrawLine(b.X, b.Y, c.X, c.Y, color);
			g.DrawLine(c.X, c.Y, a.X, a.Y, color);
			g.DrawPath();
		}

		public override string ToString()
		{
			return ObjectNamer.NameForObject(this);
		}
	}
}
