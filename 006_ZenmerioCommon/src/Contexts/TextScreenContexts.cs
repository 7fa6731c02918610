/*
 * Factory methods for text screens. Every one ends in the three-argument FromGetter, which calls
 * the TextScreenContext constructor. The resource, getter and content variants turn their input
 * into a text getter and their possible titles into a title bar through
 * TextScreenContext.CreateTitleBarInfo. The copyable variant instead builds a title bar with a
 * Copy all button whose action copies the content to the clipboard. Error joins the debug strings
 * of its messages into one screen titled Error.
 */
using System;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Contexts {
    public static class TextScreenContexts {
        public static TextScreenContext FromProvider(ResourceProvider provider, string path,
            params string[] possibleTitles) {

            // The provider is queried whenever the screen asks for its text, so an exception from
            // it shows as the screen's fallback message.
            return FromGetter(() => provider.StringFromFile(path), possibleTitles);
        }

        public static TextScreenContext FromAppProvider(string path, params string[] possibleTitles) {
            return FromProvider(AppType.ResourceProvider, path, possibleTitles);
        }

        public static TextScreenContext FromGetter(Func<string> getContent, params string[] possibleTitles) {
            TitleBarInfo info = TextScreenContext.CreateTitleBarInfo(possibleTitles);
            return FromGetter(getContent, info, null);
        }

        public static TextScreenContext FromContent(string content, params string[] possibleTitles) {
            return FromGetter(
                () => {
                    return content;
                }
                , possibleTitles);
        }

        public static TextScreenContext FromGetter(Func<string> getContent, TitleBarInfo info,
            Action<TextScreenContext> rightButtonPress) {
            return new TextScreenContext(getContent, info, rightButtonPress);
        }

        public static TextScreenContext CopyableFromContent(string content, params string[] possibleTitles) {
            // Copy all becomes a title-bar button; the action below copies the same content the
            // screen shows.
            TitleBarInfo info = TitleBarInfos.WithButtons(possibleTitles, "Copy all");
            return FromGetter(() => content, info, ctx => {
                WJOperatingSystem.Current.SetCopyPasteBufferContents(content, ctx);
            });
        }

        public static TextScreenContext FromContent(string content, bool copyButton, params string[] possibleTitles) {
            if (copyButton) {
                // With copyButton set, the screen gets the Copy all button; otherwise it is a
                // plain content screen.
                return CopyableFromContent(content, possibleTitles);                
            }
            else {
                return FromContent(content, possibleTitles);
            }
        }

        public static TextScreenContext Error(params object[] messages) {
            string content = "";
            // Each message becomes one line ending in a newline; two messages make two lines, and
            // no messages give empty text.
            foreach (object o in messages) {
                string str = CommonDebug.GetDebugString(o);
                content += str + "\n";
            }
            TextScreenContext r = FromContent(content, "Error");
            return r;
        }
    }
}
