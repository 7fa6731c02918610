using System;
using System.Drawing;

using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary>
    /// Image whose tint for alpha images switches between selected and unselected colours.
    /// </summary>
    internal class BarButtonImageElement:ImageElement
    {
        public BarButtonImageElement(String path,ThicknessF nonStretch=default(ThicknessF)):base(path,nonStretch)
        {
            this.UpdateColor();
        }
        
        public Boolean Selected{get;private set;}
        public void UpdateColor()
        {
            bool sel=this.Selected;
            this.ColorForAlphaImages = sel ? BarButtonImageElement.SelectedColor : BarButtonImageElement.UnselectedColor;
        }
        
        /// <summary>
        /// Recolours and invalidates only when the state actually changes.
        /// </summary>
        public void SetSelected(Boolean selected)
        {
            bool hmm=this.Selected;
            if(hmm!=selected)
            {
                this.Selected=selected;
                this.UpdateColor();
                this.Invalidate(InvalidationType.NonStretch);
            }
        }
        
        public static Color SelectedColor=Color.Blue;
        public static Color UnselectedColor=Color.FromArgb( 150, 150, 150);
    }
}
