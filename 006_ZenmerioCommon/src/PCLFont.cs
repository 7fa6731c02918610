/*
 * Font description holding point size, bold and italic, with copying, exact comparison, scaling
 * and an implicit conversion to CommonFont. CacheHash packs the size and both styles into one int
 * key.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
    public class PCLFont: DebugObject, IWJCloning<PCLFont>
    {
        public PCLFont(float pointSize= -1, bool bold = false, bool italic = false)
        {
            PointSize = pointSize;
            Bold = bold;
            Italic = italic;
        }

        public PCLFont(PCLFont cloneMe)
        {
            DeepCopyIvarsFrom(cloneMe);
        }

        /// <summary>
        /// The newer font type with the same size, bold and italic.
        /// </summary>
        public static implicit operator CommonFont(PCLFont font)
        {
            return font == null ? null : new CommonFont(font.PointSize, font.Bold, font.Italic);
        }

        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public float PointSize { get; set; }

        public int CacheHash
        {
            get
            {
                // Rounds the size up to whole points: 12.2 gives 13, while 12.0 stays 12 because
                // 12.99999 truncates to 12.
                var pointInt = (int)(PointSize + 0.99999f);
                var ret = pointInt;
                if (Bold)
                {
                    // Bold and italic use bits 16 and 17, apart from the size in the low bits;
                    // bold italic 12 gives 0x3000C.
                    ret += 0x00010000;
                }
                if (Italic)
                {
                    ret += 0x00020000;
                }
                return ret;
            }
        }

        public bool EqualsFont(PCLFont otherFont)
        {
            // Sizes are compared exactly as floats, so 12f and 12.0001f count as different fonts.
            if (PointSize == otherFont.PointSize
                && Italic == otherFont.Italic
                && Bold == otherFont.Bold) return true;
            return false;
        }

        public void DeepCopyIvarsFrom(PCLFont otherFont)
        {
            Bold = otherFont.Bold;
            PointSize = otherFont.PointSize;
            Italic = otherFont.Italic;
        }
        public PCLFont Times(float factor)
        {
            // The copy constructor keeps bold and italic, then only the size is scaled and passed
            // through RoundToFloat; for example, 10 times 1.5 gives 15.
            var ret = new PCLFont(this);
            var newSize = PointSize*factor;
            ret.PointSize = newSize.RoundToFloat();
            return ret;
        }
    }
}
