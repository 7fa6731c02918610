/*
 * Refreshes each programmable key's button. The bitmap shows whether the key is highlighted for
 * the given state. When programmable keys are enabled, the text shows the key title plus a short
 * form of its programmed command. Buttons are redrawn only when their text or bitmap actually
 * changed.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Commands.Calculator.OperatorKeyUpdating
{
    internal class Programming : OperatorKeyUpdater
    {
        public override void UpdateOperatorKeys(IUpdateOperatorKeys target, ProgrammingType state)
        {
            Settings settings = target.GetSettingsViaWM();
            ProgrammableInsertCommandLookups pic = settings.ProgrammableInsertCommandLookups;
            var programmableKeypresses = target.GetProgrammableKeypressNamesViaWM();
            string progPath = target.OperatorKeyBitmapPath(true);
            string basePath = target.OperatorKeyBitmapPath(false);
            foreach (string name in programmableKeypresses)
            {
                string title = KeyLookups.KeyTextForName(name);
                // Buttons are matched by prefix because an updated button's text is the title
                // followed by the programmed suffix; keys with no matching button are skipped.
                var ButtonElement = target.FirstKeyboardButton(b => b.Text.StartsWithInvariant(title));
                if (ButtonElement == null) continue;
                {
                    string oldText = ButtonElement.Text;
                    string oldBitmap = ButtonElement.BitmapPath;
                    string newPath = target.ShouldHighlightProgrammableButton(name, state) ? progPath : basePath;
                    ButtonElement.BitmapPath = newPath;
                    // With programmable keys disabled only the bitmap is updated, and the text is
                    // left as it was.
                    if (settings.ProgrammableKeysEnabled)
                    {
                        string programmed = pic.ProgrammedCommandForKeypress(name);
                        string text = title;
                        if (programmed != null)
                        {
                            string s = ProgrammableInsertCommandLookups.ProgramDisplayString(programmed);
                            // Keeps at most three characters and drops a trailing open paren when
                            // more than one is kept: a display string of ln(x) gives ln( and then
                            // ln, while a lone ( stays.
                            string q = s.Length < 3 ? s : s.Substring(0, 3);
                            if (q.Length > 1)
                            {
                                q = q.RemoveSuffix("(");
                            }
                            text += " " + q;
                        }
                        ButtonElement.Text = text;
                    }

                    // Invalidates only on a change, so unchanged buttons are not redrawn.
                    if (oldText != ButtonElement.Text || oldBitmap != ButtonElement.BitmapPath)
                    {
                        ButtonElement.Invalidate();
                    }
                }
            }

        }
    }
}
