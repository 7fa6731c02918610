/*
 * Size helpers for buttons. GetDesiredSize measures the text with the raw bounding rectangle and
 * adds both the element padding and the text padding; the title bar uses it to widen its side
 * buttons. TextSize wraps text to the available width minus the text padding only when multilineOK
 * is true.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics
{
	public static class ButtonElementAdditions
	{
		public static SizeF GetDesiredSize(this ButtonElement button)
		{
			var atts = button.AttributedText;
			var size = WJOperatingSystem.TS.RawBoundingRectangle(atts,false,float.NaN).Size;
			ThicknessF padding = button.GetPadding();
			
			var textPadding = button.GetTextPadding();
			
			var ret = size.Plus(padding).Plus(textPadding);
			
			return ret;
		}
		
		
		internal static SizeF TextSize(this ButtonElement button,SizeF internalAvailable,bool multilineOK = false)
		{
			var atts = button.AttributedText;
			
			
			float maxWidth;
			var textPadding = button.GetTextPadding();
			if (multilineOK)
			{
				maxWidth = (internalAvailable.Width - textPadding.LinearWidth());
			}
			else
			{
				maxWidth = float.MaxValue;
			}
			
			var ret = WJOperatingSystem.TS.BoundingRectangle(atts,false,maxWidth).Size.Plus(textPadding);
			
			return ret;	
		}
	}
}
