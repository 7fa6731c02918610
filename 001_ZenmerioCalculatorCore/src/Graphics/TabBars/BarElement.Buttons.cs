/*
 * Builds a fixed-height tab bar with one button per item. Each press reports the button's index to
 * ButtonPressedAtIndex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    internal partial class BarElement
    {
        public BarElement(IEnumerable<BarItem> items):base(null)
        {
            int n=0;
            foreach(var item in items)
            {
                // Copies n because the lambda captures variables: capturing n itself would give
                // every button the final count.
                int buttonIndex=n;
                Action press=()=>this.ButtonPressedAtIndex(buttonIndex);
                var be=new BarButtonElement(this,item,press);
                this.Add(be);
                n++;
            }
            // Setting the minimum and maximum to the same value pins the bar's height.
            float h=DefaultHeight;
            this.MinHeight=h;
            this.MaxHeight=h;
            this.SetBackgroundColor(BarElement.DefaultBackgroundColor);
            // Runs after all buttons exist, so SelectedIndex, 0 by default, can be shown on them.
            this.UpdateSelectionAppearance();
        }
        
        public int SelectedIndex{get;set;}
        
        public Action<int> ButtonPressAction{get;set;}
        
        static public Color DefaultBackgroundColor=Color.FromArgb( 0, 51, 113 );
    }
}
