/*
 * Supplies the back-button title shown when the platform puts the back button in the title bar.
 */
using Zenmerio.Common.Contexts;
namespace Zenmerio.Common
{
    public static class TitleBarHelper
    {
        /// <summary>
        /// Returns null unless the back button sits in the title bar and there is a parent context.
        /// </summary>
        public static string GrabBackTitleFromOsAndScreenContext(Contexts.IScreenContext sourceContext, int maxLength = 12)
        {
            string grabBackTitle = null; 

            if (WJOperatingSystem.Current.GetBackButtonType() == BackButtonType.TitleBar)
            {
                var parentContext = sourceContext?.GetParentContext(); 
                if (parentContext != null)
                {
                    // A title is kept only if it has 1 to maxLength-1 characters. With the default
                    // maxLength of 12, an 11-character title is kept, while an empty or
                    // 12-character title becomes "Back".
                    var backTitle = parentContext.GetBackTitle(10);
                    var count = backTitle.Length; 
                    if (count > 0 && count < maxLength)
                    {
                        grabBackTitle = backTitle;  
                    }
                    else
                    {
                        grabBackTitle = "Back"; 
                    }
                }


            }

            return grabBackTitle; 
        }
    }
}
