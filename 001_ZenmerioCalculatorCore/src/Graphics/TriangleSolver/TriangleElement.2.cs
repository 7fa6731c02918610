using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	/// <summary>
	/// Draws a triangle from three points; its size is the largest coordinate on each axis,
	/// measured from the origin.
	/// </summary>
	public class TriangleElement : Element
	{
		protected TriangleElement()
		{
			// Keeps a visible row height even for a flat triangle.
			MinHeight = 40;
		}

		public TriangleElement(PointF a, PointF b, PointF c)
		:this()
		{
			A = a;
			B = b;
			C = c;
		}

		public TriangleElement(float ax, float ay, float bx, float by, float cx, float cy)
		:this(new PointF(ax,ay), new PointF(bx,by), new PointF(cx,cy))
		{		
		}

		public PointF A
		{
			get;
			set;
		}

		public PointF B
		{
			get;
			set;
		}

		public PointF C
		{
			get;
			set;
		}

		/// <summary>
		/// Width and height follow from the points; setting them would mean moving the points, so
		/// the setters throw.
		/// </summary>
		public override LinearMeasure Width 
		{
			get
			{
				return Max3(A.X, B.X, C.X);
			}
			set
			{
				throw new NotImplementedException("need to recompute points");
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
				throw new NotImplementedException("need to recompute points");
			}
		}

		float Max3(float a, float b, float c)
		{
			var ab = Math.Max(a,b);
			var rtn = Math.Max(ab,c);
			return rtn;
		}

		public override bool GetCanDraw()
		{
			return true;
		}

		public override void Draw(GraphicsContext g)
		{
			base.Draw(g);
            var a = A;
            var b = B;
            var c = C;
            var color = Color.Red;
            g.DrawLine(a.X, a.Y, b.X, b.Y, color);
            g.DrawLine(b.X,b.Y, c.X,c.Y, color);
            g.DrawLine(c.X,c.Y, a.X,a.Y, color);
            g.DrawPath();
		}

		public override string ToString()
		{
			var name = Zenmerio.Common.Debugging.ObjectNamer.NameForObject(this);
			return name;
		}
	}
}
