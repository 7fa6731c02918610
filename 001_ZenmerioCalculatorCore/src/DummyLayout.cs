/*
 * Implements ILayout with empty Layout, Arrange and Measure, so using it sizes and positions
 * nothing.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Drawing;

namespace Zenmerio.Calculator.Core
{
	public class DummyLayout : ILayout
	{
		public DummyLayout()
		{
		}

		public void Layout(RectangleF available)
		{
		}

		public void Arrange(RectangleF assigned)
		{
		}

		public void Measure(SizeF available)
		{
		}
	}
}
