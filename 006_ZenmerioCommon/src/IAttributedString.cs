/*
 * Text with a tag, attributes and a colour, plus a font supplied through a getter. Its drawing
 * size can be set, and its fields can be deep-copied from another instance.
 */
using System;

namespace Zenmerio.Common
{
    public interface IAttributedString : IAttributeCollection, IAttributeDictionaryOwner, IGetAccessibilityLabel
    {
        string Text { get; set; } 
        string Tag { get; set; }
        Func<CommonFont> FontGetter { get; set; }
        CommonFont GetFont(bool forDrawing);
        System.Drawing.Color GetTextColor();
        void SetTextColor(System.Drawing.Color color);
        void SetDrawingFontSize(float pointSize);
        void DeepCopyIvarsFrom(IAttributedString updatedAttribText);
    }
}
