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
    /// <summary>
    /// Horizontal row of tab buttons; tracks which index is selected and forwards presses to
    /// ButtonPressAction.
    /// </summary>
    internal class BarElement:ListElement<BarButtonElement>
    {
        public BarElement(IEnumerable<BarItem> items):base()
        {
            int n=0;
            foreach(var item in items)
            {
                // Copy the counter into a per-iteration local so each lambda captures its own
                // index rather than the final value of n.
                int buttonIndex=n;
                Action press=()=>this.ButtonPressedAtIndex(buttonIndex);
                var be=new BarButtonElement(item,press);
                this.Add(be);
                n++;
            }
            // Min and max height are pinned to the same value, so the bar never grows or shrinks
            // vertically.
            float h=DefaultHeight;
            this.MinHeight=h;
            this.MaxHeight=h;
            this.SetBackgroundColor(BarElement.DefaultBackgroundColor);
            this.UpdateSelectionAppearance();
        }
                
        public static float DefaultHeight
        {
            get
            {
                return ScreenAdditions.ScreenInches(Screen.MainScreen,0.42f);
            }
        }
        
        /// <summary>
        /// Every child gets the full bar width and the fixed bar height as its available size.
        /// </summary>
        public override void MeasureChildren(SizeF internalAvailable)
        {
            float height=(float)this.MaxHeight;
            var width=internalAvailable.Width;
            var s=new SizeF(width,height);
            var children=this.Children;
            foreach(var child in children)
            {
                child.Measure(s);
            }
        }
        
        /// <summary>
        /// Widths are whole pixels, so any gap or overflow is distributed as integers and sums stay
        /// exact.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var children=this.GetDefaultChildren().ToList();
            int n=this.Count;
            int totalMeasured=0;
            List<int> measuredWidths=new List<int>();
            foreach(var child in children)
            {
                int w=(int)child.Measured.Width;
                totalMeasured+=w;
                measuredWidths.Add(w);
            }
            float available=internalSize.Width;
            if(totalMeasured==available)
            {
                this.ArrangeChildrenInRowPixels(children,measuredWidths);
            }
            else if(totalMeasured<available)
            {
                // Leftover width is split into n+1 margins: one before each button and one after
                // the last.
                Int32 extra = (int)available-totalMeasured;
                var marginSizes = IntAdditions.SplitProportionally(extra,n+1);
                var childrenWithMargins=children.ToList<ILayout>();
                // Inserting from the highest index down keeps earlier insertion points valid; with
                // 3 buttons, margins land at 3, 2, 1, 0, giving m,b,m,b,m,b,m.
                for(int i=n;i>=0;i--)
                {
                    Int32 marginSize= marginSizes[i];
                    ILayout margin = new DummyLayout();
                    childrenWithMargins.Insert(i,margin);
                    measuredWidths.Insert(i,marginSize);
                }
                this.ArrangeChildrenInRowPixels(childrenWithMargins,measuredWidths);
            }
            else if(totalMeasured>available)
            {
                // Overflow is split across the n buttons and subtracted from each; a button can
                // end up narrower than measured.
                int toRemove=(int)(totalMeasured-available);
                List<int> shrinkage = IntAdditions.SplitProportionally(toRemove,n);
                for(int i=0;i<n;i++)
                {
                    int have = measuredWidths[i];
                    // Replaces the width in place, so indices stay aligned with children.
                    measuredWidths.RemoveAt(i);
                    int sh=shrinkage[i];
                    measuredWidths.Insert(i,have-sh);
                }
                this.ArrangeChildrenInRowPixels(children,measuredWidths);
            }
        }
        
        /// <summary>
        /// Not range-checked; an index outside 0..Count-1 simply leaves no button highlighted.
        /// </summary>
        public int SelectedIndex{get;set;}
        public void UpdateSelectionAppearance()
        {
            int n=this.Count;
            int selected=this.SelectedIndex;
            for(int i=0;i<n;i++)
            {
                var button=this[i];
                bool isSelected=(i==selected);
                button.SetSelected(isSelected);
            }
        }
        
        public void ButtonPressedAtIndex(int index)
        {
            // Appearance is refreshed only on change, but the press callback fires every time,
            // including re-presses of the selected tab.
            bool changed = index!=this.SelectedIndex;
            this.SelectedIndex=index;
            if(changed){this.UpdateSelectionAppearance();}
            var f=this.ButtonPressAction;
            if(f!=null){f(index);}
        }
        
        public Action<int> ButtonPressAction{get;set;}
        
        static public Color DefaultBackgroundColor=Color.FromArgb( 0, 51, 113 );
    }
}
