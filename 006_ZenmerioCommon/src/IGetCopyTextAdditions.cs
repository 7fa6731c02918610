using System.Threading.Tasks; 

using System;
using JetBrains.Annotations;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
    public static class IGetCopyTextAdditions
    {
        public static string GetCopyTextIndirect([NotNull]this IGetCopyTextObject getCopy)
        {
            var text = getCopy.GetCopyText().CopyText();
            return text; 
        }

        /// <summary>
        /// In Linux, things that need to be on the main thread can get very confusing. This is mostly abated by requiring the helper, which forces those things onto the main thread.
        /// </summary>
        public static void CopyToCopyPasteBuffer([NotNull]this IGetCopyTextObject getCopy, IGetNativeObject helper)
        {
            // When there is no copy text, the OS buffer is left unchanged.
            string copyThis = getCopy.GetCopyTextIndirect(); 
            if (copyThis != null)
            {
            WJOperatingSystem.Current.SetCopyPasteBufferContents(copyThis, helper);
            }
        }
    }

    public static class IGetPasteToAdditions
    {
        public static void PasteTo([NotNull]this IGetPasteTo target, Actions.PasteAction pasteMe)
        {
            var whatToPasteTo = target.GetPasteTo(); 
            whatToPasteTo.PasteTo(pasteMe); 
        }

        public static void PasteTo([NotNull]this IGetPasteTo target, string content)
        {
            var paste = new Actions.PasteAction(content); 
            target.PasteTo(paste); 
        }

        /// <summary>
        /// Waits for the OS buffer contents, then pastes them wrapped in a PasteAction.
        /// </summary>
        public static async Task PasteFromOsBuffer([NotNull]this IGetPasteTo target, IGetNativeObject helper)
        {
            var contents = await WJOperatingSystem.Current.GetCopyPasteBufferContents(helper);
            target.PasteTo(contents);
        }
    } 
}
