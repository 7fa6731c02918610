using System;
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary>
    /// Icon above a centred label; the background marks the selected state.
    /// </summary>
    internal class BarButtonContentElement:BorderedElement
    {
        public BarButtonContentElement(String iconPath,List<String> names)
        {
            // The name is created before the icon, although MeasureChildren later sizes the icon
            // from the name's height.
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
        public void CreateIconElement(String iconPath){
            ImageElement ie=new ImageElement(iconPath);
            ie.SizeMode=ImageElement.ImageSizeMode.FitR_StretchUpToInf;
            ie.ColorForAlphaImages=BarButtonContentElement.ForegroundColor;
            this.IconElement=ie;
        }
        
        public void CreateNameElement(List<String> names)
        {
            // NaN is passed through as the font size argument unchanged.
            var fnt=CoreFonts.BarButtonContentFont(Single.NaN);
            var color=BarButtonContentElement.ForegroundColor;
            var attributedStrings=new List<AttributedString>();
            foreach(String name in names)
            {
                var attrString=new AttributedString(name,fnt,color);
                attrString.HorizontalAlignmentQ=HorizontalAlignmentEnum.Center;
                attributedStrings.Add(attrString);
            }
            // Reuses the existing text element when there is one.
            this.NameElement=TextElements.CreateOrUpdate(attributedStrings,this.NameElement);
        }

        public Boolean Selected{get;private set;}
        
        public void UpdateBackgroundColor()
        {
            bool sel=this.Selected;
            var color = sel ? BarButtonContentElement.SelectedBackgroundColor : BarButtonContentElement.UnselectedBackgroundColor;
            this.SetBackgroundColor(color);
        }
        
        /// <summary>
        /// Only a real change repaints and invalidates, so repeated calls with the same value cost
        /// nothing.
        /// </summary>
        public void SetSelected(Boolean selected)
        {
            bool hmm=this.Selected;
            if(selected!=hmm)
            {
                this.Selected=selected;
                this.UpdateBackgroundColor();
                this.Invalidate(InvalidationType.NonStretch);
            }
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            IElement icon=this.IconElement;
            IElement name=this.NameElement;
            var list=new List<IElement>{icon,name};
            return list;
        }
        
        public static float GetIconVerticalMargin()
        {
            return ScreenAdditions.ScreenCM(Screen.MainScreen,0.1f);
        }
        
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var icon=this.IconElement;
            float iconMargin = BarButtonContentElement.GetIconVerticalMargin();
            var iconSize=icon.Measured;
            float iconWidth=iconSize.Width;
            float iconHeight=iconSize.Height;
            // Horizontally centred and rounded to whole units; the icon's top sits one margin
            // below the top.
            float iconX=((internalSize.Width-iconWidth)/2f).RoundToFloat();
            float iconY=iconMargin;
            var iconFrame=new RectangleF(iconX,iconY,iconWidth,iconHeight);
            icon.Arrange(iconFrame);
            var nam=this.NameElement;
            // Label is anchored to the bottom centre of the button.
            nam.ArrangeWithNail(internalSize,0.5f,1.0f,0.5f,1.0f);
        }
        
        public override void MeasureChildren(SizeF internalAvailable)
        {
            var name=this.NameElement;
            name.Measure(internalAvailable);
            float nameHeight=name.Measured.Height;
            float margin=GetIconVerticalMargin();
            // Icon gets the height left after the label and a margin above and below; a tall label
            // can make this zero or negative.
            float iconHeight=internalAvailable.Height-nameHeight-2f*margin;
            SizeF isize=new SizeF(internalAvailable.Width,iconHeight);
            var icon=this.IconElement;
            icon.Measure(isize);
        }
        
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            float height=internalAvailable.Height;
            // Width is always a fixed physical 0.8 inch, whatever space is offered; height fills
            // what is available.
            float width=ScreenAdditions.ScreenInches(Screen.MainScreen,0.8f);
            SizeL s=new SizeL(width,height);
            return s;
        }
        
        public static Color ForegroundColor=Color.White;
        public static Color SelectedBackgroundColor=Color.FromArgb(0, 85, 164);
        public static Color UnselectedBackgroundColor=Color.Transparent;
    }
}
