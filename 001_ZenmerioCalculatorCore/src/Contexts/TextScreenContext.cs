/*
 * Shows a block of text in a padded TextElement aligned to the top leading corner, with an
 * optional title bar. The text comes from a getter that is read each time the element is built.
 * Resume always requests a Full reload, so the element is rebuilt and the text read again every
 * time the screen resumes.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class TextScreenContext : AbstractScreenContext
    {
        public TextScreenContext(Func<string> textGetter, string title)
        {
            TextGetter = textGetter;
            Title = title;
        }

        /// <summary>
        /// Wraps a fixed string in a getter so both constructors share one path.
        /// </summary>
        public TextScreenContext(string text, string title)
            : this(() => text, title)
        {

        }

        public Func<string> TextGetter { get; set; }
        /// <summary>
        /// Calls the getter on every read; nothing is cached here.
        /// </summary>
        public string Text
        {
            get
            {
                var getter = TextGetter;
                var result = getter();
                return result;
            }
        }

        public string Title { get; set; }

        protected override IElement CreateElement()
        {
            var text = Text;
            return new TextElement(text, PCLFonts.TextScreenFont, Color.Black, HorizontalAlignmentEnum.Leading, VerticalAlignmentEnum.Top)
            {
                Padding = ThicknessF.ProportionalThicknessCM(0.2f)
            };
        }

		/// <summary>
		/// The resource file is read inside the getter, so nothing is read until the element is
		/// built, and each rebuild reads it again.
		/// </summary>
		public static TextScreenContext FromPath(string resourcePath, string title)
		{
			Func<string> func = () => CalculatorResourceProvider.StringFromFile(resourcePath);
			var result = new TextScreenContext(func, title);
			return result;
		}

        public override TitleBarInfo GetTitleBarInfo()
        {
            var title = Title;

            TitleBarInfo result;

            // A null title means no title bar, so the content is shown without a wrapper.
            if (title == null)
            {
                result = null;
            }
            else
            {
                result = new TitleBarInfo(title);
            }

            return result;
        }

        public override ReloadType GetReloadTypeOnResume()
        {
            return ReloadType.Full;
        }

        public override ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.Text;
        }
    }
}
