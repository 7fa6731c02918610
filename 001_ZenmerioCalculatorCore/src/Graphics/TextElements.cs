using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public static class TextElements
    {
        /// <summary>
        /// recycleMe with its text, font and colour replaced, or a new element under parent when
        /// there is none to recycle.
        /// </summary>
        public static TextElement CreateOrUpdate(IElement parent, string text, CommonFont font, Color color, TextElement recycleMe)
        {
            var attributedText = new AttributedString(text, font, color);
            return CreateOrUpdate(parent, new[] { attributedText }, recycleMe);
        }

        /// <summary>
        /// An element showing the first of the possible texts that fits its width on one line
        /// (the last when none does), e.g. a title from its longest form to its shortest.
        /// recycleMe is reused when given.
        /// </summary>
        public static TextElement CreateOrUpdate(IElement parent, IEnumerable<IAttributedString> possibilities, TextElement recycleMe)
        {
            var list = possibilities.ToList();
            var result = recycleMe;
            if (result == null)
            {
                result = new TextElement(parent, list.FirstOrDefault() ?? new AttributedString(""));
            }
            else
            {
                result.AttributedText = list.FirstOrDefault() ?? new AttributedString("");
            }
            result.PossibleTexts = list;
            return result;
        }
    }
}
