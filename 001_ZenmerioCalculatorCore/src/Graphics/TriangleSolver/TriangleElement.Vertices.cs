/*
 * Partial class part holding a triangle's three vertices, which are set through constructors that
 * chain to the protected one; that constructor passes null to the base and starts the minimum
 * height at 40.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	internal partial class TriangleElement
	{
		protected TriangleElement() : base(null)
		{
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
	}
}
