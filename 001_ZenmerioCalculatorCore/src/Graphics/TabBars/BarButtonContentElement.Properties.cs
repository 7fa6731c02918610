/*
 * Lays out the content of one tab bar button: a name text above or beside an icon, with a
 * selection state that drives the background color. Shared static colors set the look of every
 * button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    internal partial class BarButtonContentElement
    {
        /// <summary>
        /// The name and icon elements are created before UpdateBackgroundColor runs; the padding is
        /// 0.05 on the first and third sides and zero on the others.
        /// </summary>
        public BarButtonContentElement(String iconPath,List<String> names) : base(null)
        {
            this.CreateNameElement(names);
            this.CreateIconElement(iconPath);
            this.Padding=ThicknessF.ProportionalThicknessCM(0.05f,0f,0.05f,0f);
            this.UpdateBackgroundColor();
        }
        
        public BarButtonContentElement(BarItem item):this(item.IconPath,item.Names)
        {
        }
        
        public ImageElement IconElement{get;set;}
        public TextElement NameElement{get;set;}

        /// <summary>
        /// Set only inside the class; BarButtonElement.SetSelected forwards to it.
        /// </summary>
        public Boolean Selected{get;private set;}
        
        /// <summary>
        /// Public static fields, so a change affects every button the next time its colors update.
        /// </summary>
        public static Color ForegroundColor=Color.White;
        public static Color SelectedBackgroundColor=Color.FromArgb(0, 85, 164);
        public static Color UnselectedBackgroundColor=Color.Transparent;
    }
}
