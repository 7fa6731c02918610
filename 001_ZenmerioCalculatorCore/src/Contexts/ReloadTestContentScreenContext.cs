/*
 * A test screen that shows a subclass-made content element with two buttons, Full and None, which
 * choose the reload type used when the screen resumes. The choice lives in the
 * GenericPropertyStore given to the constructor. NextReload writes it, updates the content
 * element's reload label and re-lays that element out, and GetDefaultReloadTypeOnResume reads it
 * back. CreateElement must run before any button press, since it stores the content element that
 * NextReload edits.
 */
using System;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics;
using System.Drawing;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Contexts
{
    public abstract partial class ReloadTestContentScreenContext : ScreenContext
    {
        public ReloadTestContentScreenContext(GenericPropertyStore<ReloadType> property) : base()
        {
            _ReloadTypeProperty = property;
        }

        /// <summary>
        /// Leaves _ReloadTypeProperty unset; a subclass using this constructor must assign it
        /// before NextReloadText or GetDefaultReloadTypeOnResume is called.
        /// </summary>
        protected ReloadTestContentScreenContext()
        {
        }

        private Int32 Count { get; set; }

        protected GenericPropertyStore<ReloadType> _ReloadTypeProperty { get; set; }

        ReloadTestContentElement _ContentElement { get; set; }

        /// <summary>
        /// The page's drawing, with its count and next-reload labels.
        /// </summary>
        protected abstract ReloadTestContentElement CreateContentElement();

        protected TextElement CreateTextElement(IElement parent, TextElement recycleMe)
        {
            var text = "Count:" + Count;
            CommonFont font = CommonFonts.ProportionalFont(3);
            // CreateOrUpdate receives the old element to reuse, so callers should keep the
            // returned element rather than their old reference.
            recycleMe = TextElements.CreateOrUpdate(parent, text, font, Color.Brown, recycleMe);

            return recycleMe;
        }

        protected string NextReloadText()
        {
            return "Next Reload: " + _ReloadTypeProperty.Value.ToString();
        }

        protected TextElement CreateNextReloadElement(IElement parent, TextElement recycleMe)
        {
            var text = NextReloadText();
            CommonFont font = CommonFonts.ProportionalFont(3);
            recycleMe = TextElements.CreateOrUpdate(parent, text, font, Color.Brown, recycleMe);

            return recycleMe;
        }

        void NextReload(ReloadType type)
        {
            _ReloadTypeProperty.Value = type;

            // Update the content element
            var contentElement = _ContentElement;
            var newText = NextReloadText();
            contentElement.ReloadText.Text = newText;
            contentElement.ReLayoutInPlace();
        }

        protected override IElement CreateElement()
        {
            var contentElement = CreateContentElement();
            _ContentElement = contentElement;

            // Each lambda captures this context, so pressing a button writes the shared property
            // store and updates the label of the stored content element.
            var fullButton = new TestWrapperElementButtonModel("Full", () => NextReload(ReloadType.Full));
            var noneButton = new TestWrapperElementButtonModel("None", () => NextReload(ReloadType.None));

            var element = TestWrapperElementWithButtons.FromContentAndButtonModels(null, contentElement, fullButton, noneButton);

            return element;
        }

        public override ReloadType GetDefaultReloadTypeOnResume()
        {
            return _ReloadTypeProperty.Value;
        }
    }
}
