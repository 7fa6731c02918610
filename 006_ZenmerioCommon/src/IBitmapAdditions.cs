/*
 * Size and validity helpers for bitmaps.
 */
using System;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Splat;

namespace Zenmerio.Common
{
    public static class IBitmapAdditions
    {
        public static SizeF Size(this IBitmap bitmap)
        {
          return new SizeF(bitmap.Width, bitmap.Height); 
        }

        /// <summary>
        /// Returns true only when both dimensions are positive, so a 0x10 bitmap gives false. Any
        /// exception thrown while reading the dimensions leaves success false.
        /// </summary>
        public static bool IsValid(this IBitmap bitmap)
        {
            bool success = false; 
            try
            {
            success = bitmap.Width > 0 && bitmap.Height > 0; 
            }
            catch (Exception e)
            {
                e.Ignore(); 
            }

            return success; 
        }

    }
}
