/*
 * An abstract text field backed by a native control. Its width comes from the measured width of
 * TextForWidth in Font, and its height comes from the native control's own size. Finished input is
 * handed to the model through SendTextToModel. Initialize sets TextForWidth to a sixteen-digit
 * sample and sets the input font, and Measure uses both.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics
{
    public abstract class TextInputElement : Element, ITextInput
    {
        /// <summary>
        /// Width will be based upon this text.
        /// </summary>
        public string TextForWidth { get; set; }

        public string Text { get; set; }

        public PCLFont Font { get; set; }

        public TextInputType TextInputType { get; set; }

        public override ElementType GetElementType()
        {
            return ElementType.TextInput;
        }

        public override bool IsNativelySized
        {
            get { return true; }
        }
        
        public override void Measure(SizeF available)
        {
            // Width is recomputed on each Measure from TextForWidth rather than from Text, so
            // typing does not change the field's width.
            Width = TextSizingAdditions.BoundingWidth(Settings.TS, new AttributedString(TextForWidth,Font,Color.Black,null));

            base.Measure(available);
        }

        public override SizeF DoMeasure(SizeF available)
        {
            var nativeElement = GetNativeElement();
            if (nativeElement == null)
            {
                var debugName = ObjectNamer.NameForObject(this);
            }

            var nativelySizedNativeElement = nativeElement as INativelySizedNativeElement;

            // The native control's height becomes the element's Height before the base measure
            // runs.
            var nativeSize = nativelySizedNativeElement.GetNativeSize();
            Height = nativeSize.Height;

            var result = base.DoMeasure(available);
            return result;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            TextForWidth = "0123456789012345";
            Font = PCLFonts.TextInputElementFont;
        }

        public virtual bool InputCompletedWithText(string text)
        {
            var result = SendTextToModel(text);

            return result;
        }

        public abstract void GetTextFromModel();

        public abstract bool SendTextToModel(string text);
    }
}
