/*
 * Shows a tab bar icon tinted by selection state, blue when selected and gray otherwise, through
 * two shared static colors.
 */
using System;
using System.Drawing;

using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    internal partial class BarButtonImageElement
    {
        public BarButtonImageElement(String path,ThicknessF nonStretch=default(ThicknessF)):base(path,nonStretch)
        {
            // Runs after the base constructor loads the image, so the tint is applied while
            // Selected still has its default value of false.
            this.UpdateColor();
        }
        
        public Boolean Selected{get;private set;}
        
        public static Color SelectedColor=Color.Blue;
        public static Color UnselectedColor=Color.FromArgb( 150, 150, 150);
    }
}
