/*
 * Factory overloads that all end in the VisibleResult constructor: plain strings are wrapped in
 * delegates, text-only results use a settings-text drawer model, and hint results pair a
 * TextWithHint model with text and hint joined by a space.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using System;
using System.Threading.Tasks;
namespace Zenmerio.Common
{
    public static class VisibleResults
    {
        public static VisibleResult Create(DrawerModel draw, string textOnlyResult, bool success)
        {
            return Create(draw, () => textOnlyResult, success);
        }

        public static VisibleResult Create(DrawerModel draw, Func<string> textOnlyResult, bool success)
        {
            return new VisibleResult(draw, textOnlyResult, success);
        }

        public static VisibleResult Create(string text, bool success)
        {
            return Create(DrawerModels.SettingsText(text), text, success);
        }

        public static VisibleResult Unimplemented()
        {
            return Create("Not implemented", false);
        }
        public static VisibleResult Failed()
        {
            return TextWithHint(
                () => "Save failed",
                () => "please report",
                false);
        }

        public static VisibleResult TextWithHint(Func<string> text, Func<string> hint, bool success = true)
        {
            // Text and hint are read only when the text form is requested; for example, Failed
            // gives "Save failed please report".
            return Create(new TextWithHint(text, hint), () => text() + " " + hint(), success);
        }

        public static IVisibleResult Task(object data, System.Threading.Tasks.Task task)
        {
            // Throws BreakingException on every call, so EmailAttachment ends here after building
            // its attachment.
            throw new BreakingException();
        }

        public static IVisibleResult EmailAttachment(Splat.IBitmap bitmap)
        {
            PngEmailAttachment a = new PngEmailAttachment(bitmap, "graph.png");
            return Task(a, a.StreamTask);

        }
    }
}
