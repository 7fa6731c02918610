/*
 * Turns a color name or hex string into a System.Drawing.Color. "black" and "white" are matched
 * after lowercasing and trimming. Any other text is read as AARRGGBB hex with an optional leading
 * '#'.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Conversions
{
public static class ColorConversions
{
    public static Color ColorFromString(string s)
    {
        string lower = s.ToLowerInvariant().Trim();
        if (lower == "black")
        {
            return Color.Black;
        }
        else if (lower == "white")
        {
            return Color.White;
        }
        else
        {
            if (lower.StartsWith("#"))
            {
                lower = lower.Substring(1);
            }
            // Short input is padded on the right with zeros, so "#ff8800" becomes "ff880000",
            // which gives alpha ff, red 88 and green and blue 00. Only the first eight characters
            // are read.
            while (lower.Length < 8)
            {
                lower += "0";
            }
            string aString = lower.Substring(0, 2);
            string rString = lower.Substring(2, 2);
            string gString = lower.Substring(4, 2);
            string bString = lower.Substring(6, 2);
            // ToSByte returns hex digits above 7f as negative numbers, and the byte cast brings
            // them back into 0–255, so "ff" gives -1 and then 255.
            byte a = (byte)Convert.ToSByte(aString, 16);
            byte r = (byte)Convert.ToSByte(rString, 16);
            byte g = (byte)Convert.ToSByte(gString, 16);
            byte b = (byte)Convert.ToSByte(bString, 16);
            Color result=Color.FromArgb(a,r,g,b);
            return result;
        }
    }
}
}
