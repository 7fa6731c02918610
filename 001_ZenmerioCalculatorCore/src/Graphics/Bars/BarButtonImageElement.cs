/*
 * Bar button image that tints alpha images with SelectedColor when selected and UnselectedColor,
 * grey 150,150,150, otherwise; SetSelected retints and repaints only when the value actually
 * changes.
 */
using Zenmerio.Common.Maths;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Bars
{
	public class BarButtonImageElement : ImageElement
	{
		/// <summary>
		/// Shared statics; a change affects only elements whose UpdateColor runs afterwards.
		/// </summary>
		public static Color SelectedColor = Color.Blue;
		public static Color UnselectedColor = Color.FromArgb(150,150,150);

		public BarButtonImageElement(string path, ThicknessF nonStretch = new ThicknessF()) : base(path, nonStretch)
		{
			UpdateColor();
		}

		public bool Selected { get;private set; }

		public void UpdateColor()
		{
			var selected = Selected;
			ColorForAlphaImages = selected ? SelectedColor : UnselectedColor;
		}

		public void SetSelected(bool selected)
		{
			var original = Selected;
			if (original != selected)
			{
				Selected = selected;
				UpdateColor();
				Invalidate();
			}
		}
	}
}
