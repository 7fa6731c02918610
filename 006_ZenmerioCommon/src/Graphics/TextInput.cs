using Zenmerio.Common.Graphics.Native;
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// An element that edits text.
    /// </summary>
    public interface ITextInputElement : ITextInput
    { }

    /// <summary>
    /// This is an element used as an interface to a platform native text input.
    /// </summary>
    public abstract class TextInputElement : Element, ITextInputElement, INativeTextInput
    {
        /// <summary>
        /// This is a way to force how wide the text will be.
        /// NOT an editing delegate!
        /// </summary>
        public string TextForWidth { get; set; }

        /// <summary>
        /// The implementation of this must activate the model.
        /// It does NOT need to perform a side-effect to cause this element's update.
        /// </summary>
        /// <param name="text"></param>
        protected abstract bool SendTextToModelImplementation(string text);

        public TextInputElement(IElement parent) : base(parent)
        {
            // The default width is set by sixteen digit characters.
            TextForWidth = "0123456789012345";
        }

        /// <summary>
        /// When the text is empty, this returns what to show instead.
        /// </summary>
        private Func<string> _GetPlaceholder { get; set; }

        public Func<string> GetPlaceholder
        {
            // Created lazily so the getter never returns null.
            get { if (_GetPlaceholder == null) _GetPlaceholder = () => ""; return _GetPlaceholder; }
            set { _GetPlaceholder = value; }
        }

        /// <summary>
        /// A convenience - gets the placeholder, or sets a constant for it.
        /// </summary>
        public string Placeholder { get => GetPlaceholder(); set => GetPlaceholder = () => value; }

        public virtual TextInputType GetTextInputType() => TextInputType;

        /// <summary>
        /// The text to be shown.
        /// NOT a live connection!!!
        /// Needs the setter so the native class can push the text to the user.
        /// </summary>
        public string Text { get; set; }

        public string GetText() => Text;

        /// <summary>
        /// Sets the text, and returns whether it changed.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetText(string value)
        {
            var old = Text;

            // Plain string comparison; setting equal text reports no change.
            var b = value != old;
            if (b)
            {
                Text = value;
            }

            return b;
        }

        /// <summary>
        /// This lets you use a native text font if it's available and makes sense for the platform.
        /// The default implementation does not.
        /// </summary>
        /// <returns></returns>
        public virtual CommonFont GetFont()
        {
            return CommonFonts.TextInputElementFont();
        }

        /// <summary>
        /// The behaviors for used text keyboards etc change based on this.
        /// </summary>
        public TextInputType TextInputType { get; set; }

        public override ElementType GetElementType() => ElementType.TextInput;

        /// <summary>
        /// This means we must measure ourself with DoMeasure - see below.
        /// </summary>
        public override bool IsNativelySized => true;

        /// <summary>
        /// Gets the native size, then calls the super function.
        /// </summary>
        /// <param name="available"></param>
        public override SizeF DoMeasure(SizeF available)
        {
            // The native size is queried for its side effect only; the result is not used.
            var native = this.GetSizeFromNativeElement(available);

            return base.DoMeasure(available);
        }

        public string GetTextForWidth()
        {
            return TextForWidth;
        }

        /// <summary>
        /// Sends the finished text to the model.
        /// </summary>
        /// <param name="text"></param>
        public virtual bool InputCompletedWithText(string text)
        {
            return SendTextToModel(text);
        }

        /// <summary>
        /// The model is always read back afterward, so rejected input goes back to the model's
        /// value on screen.
        /// </summary>
        public bool SendTextToModel(string text)
        {
            // Returns false when the text was rejected, so the caller can react.
            var result = SendTextToModelImplementation(text);

            UpdateContentFromModel();

            return result;
        }
    }
}
