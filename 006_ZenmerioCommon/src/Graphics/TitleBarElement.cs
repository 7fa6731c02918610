/*
 * A title bar that holds an optional back button, optional left and right buttons, and a title
 * chosen from several possible strings. CreateOrUpdate either builds a new bar or updates a
 * recycled one. Both paths store the info and back title, then CreateOrUpdateChildren reuses or
 * replaces the children and wires the side buttons to the screen context. MeasureChildren gives
 * the title whatever width the buttons leave. UnadjustedArrangeChildren puts the back and left
 * buttons at the left and the right button at the right, and clamps the title between them. The
 * side buttons may then grow toward the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Nailing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Common.Graphics
{
	public class TitleBarElement : BorderedElement, IBarElement
	{
		internal ButtonElement LeftButton {get;set;}
		internal ButtonElement RightButton {get;set;}
		internal ButtonElement BackButton {get;set;}
        internal TextElement TitleElement {get;set;}
        public TitleBarInfo TitleInfo {get;set;}
        public string BackButtonTitle {get;set;}
		
		
		/// <summary>
		/// 0.72 cm on the main screen. The constructor adds the vertical padding to this to fix the
		/// bar's height.
		/// </summary>
		public static float GetMinInternalHeight()
		{
			return ScreenAdditions.ScreenCM(Screen.MainScreen,0.72f);
		}

        /// <summary>
        /// Default width of the left and right buttons, 1.42 cm; the arrange pass may widen them to
        /// fit their text.
        /// </summary>
        internal float GetButtonWidth()
        {
            return ScreenAdditions.ScreenCM(Screen.MainScreen,1.42f);
        }

        public static Color GetButtonTextColor()
        {
            return Color.White;
        }
		

        /// <summary>
        /// White text at 85% of the title font. Returns null when there is no back title, and that
        /// in turn means no back button is created.
        /// </summary>
        public AttributedString AttributedBackButtonTitle()
        {
        	string title = BackButtonTitle;
        	if (title != null)
        	{
	        	CommonFont font = CommonFonts.TitleBarTitleFont().Times(.85f);
	        	var ret = new AttributedString(title,font,Color.White);
	        	return ret;
        	}
        	else
        	{
        		return null;
        	}
        }
        
        public void BackButtonPressed()
        {
        }
        
        /// <summary>
        /// The back button pops the screen context when pressed, and it exists only when
        /// AttributedBackButtonTitle returns text.
        /// </summary>
        private ButtonElement CreateBackButton(IScreenContext context)
        {
			AttributedString buttonText = AttributedBackButtonTitle();
			ButtonElement ret = null;
			
			if (buttonText != null)
			{
				Action action = ()=>
				{
					context.Pop();
				};
				
				ButtonModel model = ButtonModels.Create(buttonText,null,action);
				
				ret = new BackButtonElement(this,model);
			}
			return ret;
        }
		
		/// <summary>
		/// Passes recycleMe on to ButtonElements.CreateOrUpdate. A null title gives null, which
		/// tells the caller the old button should be removed. The text padding is reset on every
		/// call.
		/// </summary>
		private ButtonElement CreateOrUpdateButton(string buttonText,ButtonElement recycleMe)
		{
			ButtonElement ret;
			if (buttonText != null)
			{
				var font = CommonFonts.TitleBarButtonFont();
				var color = GetButtonTextColor();
				var attributed = new AttributedString(buttonText,font,color);
				var name = "TitleBar.TitleBarButton";
				ret = ButtonElements.CreateOrUpdate(this,recycleMe,attributed,name);
				ret.SetTextPadding(ThicknessF.ProportionalThicknessCM(.1f,0,.1f,0));
			}
			else
			{
				ret = null;
			}

			
			return ret;
		}
        
        /// <summary>
        /// Every possible title gets the same font and centre alignment. The resulting element is
        /// both stored in TitleElement and returned.
        /// </summary>
        private TextElement CreateOrUpdateTitle(TitleBarInfo info,TextElement existingTitle)
        {
        	var possibilities = info.PossibleTitles;
        	
        	var font = CommonFonts.TitleBarTitleFont();
        	List<AttributedString> possibilityAttributed = new List<AttributedString>();
        	foreach (string s in possibilities)
        	{
        		var v = new AttributedString(s,font,Color.White);
        		v.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center; 
        		possibilityAttributed.Add(v);
        	}

        	TextElement ret = TextElements.CreateOrUpdate(this,possibilityAttributed,existingTitle);
        	this.TitleElement = ret;
			return ret;
        }
        
        private void CreateOrUpdateTitle(TitleBarInfo info)
        {
        	TextElement existingTitleToUpdate = TitleElement;
        	CreateOrUpdateTitle(info,existingTitleToUpdate);
         }
		
		/// <summary>
		/// An old side button is removed as a native child only when its replacement is null, and
		/// this happens before the property is overwritten and the reference lost. Press actions
		/// are reassigned on each call so they reach the current context. The back button is built
		/// anew every time rather than recycled.
		/// </summary>
		private void CreateOrUpdateChildren(TitleBarInfo info,IScreenContext context)
		{
			CreateOrUpdateTitle(info);
			
			var leftStr = info.LeftButtonTitle;
			var rightStr = info.RightButtonTitle;
			
			ButtonElement left = CreateOrUpdateButton(leftStr,LeftButton);
			ButtonElement right = CreateOrUpdateButton(rightStr,RightButton);
			
			if (left == null)
			{
				if (LeftButton != null)
				{
					this.RemoveNativeChild(LeftButton, ErrorHandling.None,NativeElementUnregistrationHandling.Recursive);
				}
			}
			
			if (right == null)
			{
				if (RightButton != null)
				{
					this.RemoveNativeChild(RightButton, ErrorHandling.None,NativeElementUnregistrationHandling.Recursive);
				}
			}
			
			this.LeftButton = left;
			this.RightButton = right;
			
			if (left != null)
			{
				left.PressAction = ()=>context.LeftButtonPressed();
			}
			
			if (right != null)
			{
				right.PressAction = ()=>context.RightButtonPressed();
			}
			
			this.BackButton = CreateBackButton(context);
		}
		
		private void UpdateChildren(TitleBarInfo info,IRightButtonListener listener)
		{
			
 		}
        
		public static String GetButtonBitmapPath()
		{
			var ret = "TitleBar.TitleBarButton";
			return ret;
		}

		public static Color GetDefaultBackgroundColor()
        {
          return Color.FromArgb(0,85,166);
		}
        
        public static ThicknessF GetDefaultPadding()
        {
			return ThicknessF.ProportionalThicknessCM(.15f,.15f,.15f,.15f);
        }
		
		/// <summary>
		/// Recycles only when recycleMe really is a TitleBarElement; null or any other IBarElement
		/// produces a new bar.
		/// </summary>
		internal static TitleBarElement CreateOrUpdate(IElement parent,TitleBarInfo info,IScreenContext context,IBarElement recycleMe = null)
		{
			var recycle = recycleMe as TitleBarElement;
			TitleBarElement ret;
			if (recycle == null)
			{
				ret = new TitleBarElement(parent,info,context);
			}
			else
			{
				recycle.Update(parent,info,context);
				ret = recycle;
			}
			return ret;
		}
		
		/// <summary>
		/// Repeats the constructor's data steps, but leaves the background colour, padding and
		/// fixed height as they already are.
		/// </summary>
		internal void Update(IElement parent,TitleBarInfo info,IScreenContext context)
		{
			SetParentReference(parent);
            this.TitleInfo = info;
            var title = TitleBarHelper.GrabBackTitleFromOsAndScreenContext(context);
            this.BackButtonTitle = title;
			
			this.CreateOrUpdateChildren(info,context);
		}

		/// <summary>
		/// The height is fixed, with MinHeight and MaxHeight both set to vertical padding plus 0.72
		/// cm. Padding must be assigned before GetPadding is read for that sum.
		/// </summary>
		public TitleBarElement(IElement parent,TitleBarInfo info,IScreenContext context) : base (parent)
		{
            this.TitleInfo = info;
            var title = TitleBarHelper.GrabBackTitleFromOsAndScreenContext(context);
            this.BackButtonTitle = title;
			
			this.CreateOrUpdateChildren(info,context);
			this.SetBackgroundColor(GetDefaultBackgroundColor());
			Padding = GetDefaultPadding();
			MinHeight = MaxHeight = GetPadding().LinearHeight() + GetMinInternalHeight();
		}
		
		/// <summary>
		/// Empty rect when there is no left button. Otherwise the frame spans the full internal
		/// height at the default button width, starting where LeftButtonX says.
		/// </summary>
		private RectangleF LeftButtonFrame(SizeF internalSize)
		{
			RectangleF ret;
			if (LeftButton == null)
			{
				ret = default(RectangleF);
			}
			else
			{
				
				float w = GetButtonWidth();
				float h = internalSize.Height;
				float y = 0f;
				float x = LeftButtonX(internalSize);
				ret = new RectangleF(x,y,w,h);
			}
			return ret;
		}

		/// <summary>
		/// Begins 0.2 mm right of the back button frame, or at 0 when that frame reports IsNaN.
		/// </summary>
		private float LeftButtonX(SizeF internalSize)
		{
			RectangleF back = BackButtonFrame(internalSize);
			float ret;
			
			if (back.IsNaN())
			{
				ret = 0f;
			}
			else
			{
				ret = back.Right + ScreenAdditions.ScreenMM(Screen.MainScreen,.2f);
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Takes the back button's measured size, clamps its height to 70–80% of the internal
		/// height, and places it with RectangleWithNail. For example, an internal height of 40 and
		/// a measured height of 20 give a height of 28.
		/// </summary>
		private RectangleF BackButtonFrame(SizeF internalSize)
		{
			RectangleF ret = default(RectangleF);
			var back = BackButton;
			if (back != null)
			{
				SizeF buttonSize = back.Measured;

				float h = internalSize.Height;
				float forcedHeight = buttonSize.Height.RestrictToRange(h.MultiplyAndRound (.7f),h.MultiplyAndRound(.8f));
				buttonSize.Height = forcedHeight;
				
				ret = internalSize.RectangleWithNail(buttonSize,0f,.5f,0,.5f);
			}
			return ret;
		}
		

		/// <summary>
		/// Anchored at the internal width so the right edge stays on the bar's edge; width falls
		/// back to the default button width. With no right button it returns a zero-size rect at x
		/// = internal width, so the title may reach the edge. For example, with width 300 and w 50,
		/// x is 250.
		/// </summary>
		private RectangleF RightButtonFrame(SizeF internalSize,float? width)
		{
			ButtonElement right = RightButton;
			
			
			RectangleF ret;
			float x = internalSize.Width;
			if (right == null)
			{
				ret = new RectangleF(x,0,0,0);
			}
			else
			{
				float w;
				w  = width??GetButtonWidth();
				
				float h = internalSize.Height;
			
				float y = 0;
				float right_x = x-w;
			
				ret = new RectangleF(right_x,y,w,h);
			}
			return ret;
		}
		
		/// <summary>
		/// The title's width is what remains after subtracting the back button's measured width and
		/// both side buttons' MinWidth. For example, 320 available, a back button of 60 and side
		/// minimums of 40 each leave 180. Side buttons are not measured here.
		/// </summary>
		public override void MeasureChildren(SizeF internalAvailable)
		{

			float buttonMeasureWidth = internalAvailable.Width;
			
			ButtonElement backButton = BackButton;
			if (backButton != null)
			{
				backButton.Measure(internalAvailable);
				buttonMeasureWidth-= backButton.Measured.Width;
			}
			
			ButtonElement left = LeftButton;
			
			
			if (left != null)
			{
				buttonMeasureWidth-= left.MinWidth;
			}
			
			ButtonElement right = RightButton;
			if (right != null)
			{
				buttonMeasureWidth-= right.MinWidth;
			}
			
			SizeF available = new SizeF(buttonMeasureWidth,internalAvailable.Height);
			
			TitleElement.Measure(available);
		}

		/// <summary>
		/// Takes the full available width and the fixed minimum internal height, whatever the
		/// children measured.
		/// </summary>
		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			float total_width = internalAvailable.Width;
			float total_height = GetMinInternalHeight();
			
			return new SizeF(total_width,total_height);
		}
		
		
		/// <summary>
		/// The title starts centred. It shifts 0.25 cm right when a left or back button exists, and
		/// 0.25 cm left when a right button exists. For example, width 320 and title 100 centre at
		/// x 110, and both shifts together cancel out. It is then clamped between the left-side
		/// frames and the right frame.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			float total_width = internalSize.Width;
			float total_height = internalSize.Height;		
				
		
			RectangleF backButtonFrame = BackButtonFrame(internalSize);
		
			RectangleF leftButtonFrame = LeftButtonFrame(internalSize);
		
			
			RectangleF rightButtonFrame = RightButtonFrame(internalSize,null);
		
			ButtonElement left = LeftButton;
			ButtonElement right = RightButton;
			ButtonElement back = BackButton;
			
			
			if (back != null)
			{
				back.Arrange(backButtonFrame);
			}
			
			
			var titleBar = TitleElement;
			
			
			float title_width = titleBar.Measured.Width;
			
			float title_x_initial = ((total_width - title_width)/2).RoundToFloat();
			
			float title_x = title_x_initial;
			
			float title_shift = ScreenAdditions.ScreenCM(Screen.MainScreen,.25f);
			if (left != null || back != null)
			{
				title_x +=title_shift;
			}
			
			if (right != null)
			{
				title_x-=title_shift;
			}
			
			float min_title_x = Math.Max(leftButtonFrame.Right,backButtonFrame.Right);
			float max_title_x = rightButtonFrame.X;
			
			float max_title_width = max_title_x - min_title_x;
			
			RectangleF title_frame;
			// The title is wider than the gap, so it is shrunk to fill exactly the gap, starting
			// at the left limit.
			if (title_width > max_title_width)
			{
				title_frame = new RectangleF(min_title_x,0,max_title_width,total_height);
			}
			else
			{


				if (title_x < min_title_x)
				{
					title_x = min_title_x;
				}
				
				if (title_x+title_width > max_title_x)
				{
					title_x = max_title_x - title_width;
				}
			
			
				title_frame = new RectangleF(title_x,0,title_width,total_height);
			}

			
			// Side buttons are arranged after the title frame is known. They can widen toward the
			// title, leaving a 0.25 cm gap, but are never narrower than their default frame.
			if (left != null)
			{
				SizeF leftDesired = left.GetDesiredSize();

				float leftDesiredWidth = leftDesired.Width;
				if (leftDesiredWidth > leftButtonFrame.Width)
				{
					float maxLeftWidth = title_frame.X - ScreenAdditions.ScreenCM(Screen.MainScreen,.25f);
					leftButtonFrame.Width = Math.Max(leftButtonFrame.Width,Math.Min(maxLeftWidth,leftDesiredWidth));
				}
				
						
				left.Arrange(leftButtonFrame);
			}
			
			// The right button grows leftward; RightButtonFrame is rebuilt with the new width so
			// its right edge stays on the bar's edge.
			if (right != null)
			{

				SizeF rightDesired = (right.GetDesiredSize());
				float rightDesiredWidth = rightDesired.Width;

				if (rightDesiredWidth > rightButtonFrame.Width)
				{
					float minRightX = title_frame.Right + ScreenAdditions.ScreenCM(Screen.MainScreen,.25f);
					
					
					var maxRightWidth = total_width - minRightX;
					
					float restricted = Math.Max(rightButtonFrame.Width,Math.Min(maxRightWidth,rightDesiredWidth));
					rightButtonFrame = RightButtonFrame(internalSize,restricted);
				}

				right.Arrange(rightButtonFrame);
			}
			
			
			
			titleBar.Arrange(title_frame);
		}
		
		/// <summary>
		/// Yields null for absent buttons, in the order back button, title, left, right.
		/// </summary>
		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return BackButton;
			yield return TitleElement;
			yield return LeftButton;
			yield return RightButton;
		}
	}
}
