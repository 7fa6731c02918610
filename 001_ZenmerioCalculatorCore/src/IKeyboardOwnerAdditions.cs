/*
 * Extension methods that drive a keyboard owner's on-screen buttons from text, so a
 * space-separated script can replay a sequence of presses. Each key string is matched against
 * button labels and the matching button is pressed. Multi-character keys that contain a
 * parenthesis are inserted straight into the current expression when the owner supports that. Keys
 * that parse as finite numbers are split into single-character presses.
 */
using System;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

using Zenmerio.Calculator.Core.Keyboard;

using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Commands;

namespace Zenmerio.Calculator.Core
{
  internal static class IKeyboardOwnerAdditions
  {
    public static ButtonElement FirstKeyboardButton(this IKeyboardOwner owner, Predicate<ButtonElement> condition, bool assertExists = true)
    {
      var ke = owner.GetKeyboardElement();
      // Yields null when the owner has no keyboard element, whatever assertExists is.
      var button = ke == null
        ? null
        : ke.FirstButton(condition, assertExists);
      return button;
    }

    public static ButtonElement KeyboardEButton(this IKeyboardOwner owner)
    {
      // Matches a label that is exactly "e" or starts with "e " followed by more text. It never
      // asserts, so a missing button gives null.
      var button = owner.FirstKeyboardButton(b => b.Text == "e" || b.Text.StartsWith("e "), false);
      return button;
    }

    public static ButtonElement KeyboardPiButton(this IKeyboardOwner owner)
    {
      var button = owner.FirstKeyboardButton(b => b.Text.StartsWith("π"), false);
      return button;
    }

    private static bool PressKeyboardKeyImplementation(this IKeyboardOwner owner, string text, bool assertExists = true)
    {
      var button = owner.FirstKeyboardButton(b => b.Text == text, assertExists);
      var success = button != null;
      if (assertExists) button.WasPressed();
      else if (button != null) button.WasPressed();

      return success;
    }

    public static bool PressDecimalPointKey(this IKeyboardOwner owner, bool assertExists = true)
    {
      var ans = true;
      // A combined ". i" button is tried first without asserting. Only if that press fails is a
      // plain "." button looked up, with the caller's assertExists.
      if (!PressKeyboardKeyImplementation(owner, ". i", false))
        ans = PressKeyboardKeyImplementation(owner, ".", assertExists);
      return ans;
    }

    private static bool PressKeyboardKey(this IKeyboardOwner owner, string text, bool assertExists = true)
    {
      if (text == ".")
        return owner.PressDecimalPointKey(assertExists);
      return owner.PressKeyboardKeyImplementation(text, assertExists);
    }

    public static void ApplyKeypress(this IKeyboardOwner owner, string rawKey)
    {
      // Underscores stand for spaces in key names, so "sin_(" becomes "sin (". A lone "_" is kept
      // as itself.
      var key = rawKey == "_" ? rawKey : rawKey.Replace("_", " ");
      // Only owners that also hold a current expression take this path. Other owners fall through
      // and try the button match below.
      if ((key.Length) > (1) && key.IndexOf("(") != -1 && owner is ICurrentExpressionContext)
      {

        var context = owner as ICurrentExpressionContext;
        var insertion = CalculatorCommands.ProgrammableInsert(key);
        insertion.ExecuteAndUpdate(context);
      }
      else if (rawKey.Length > 1 && rawKey.TryParse().IsFinite())
      {
        // A key such as "12.5" is replayed as "1", "2", ".", "5". Each goes back through
        // ApplyKeypress, so "." reaches the decimal point handling.
        for (int length = rawKey.Length, i = 0; i < length; i++)
          owner.ApplyKeypress(rawKey.Substring(i, 1));
      }
      else
      {
        // Everything else, including single characters, is pressed by exact label match with
        // assertExists at its default of true.
        owner.PressKeyboardKey(key);
      }
    }

    public static void ApplyKeypresses(this IKeyboardOwner owner, string spaceSeparatedKeyPresses)
    {
      // A null separator splits on any whitespace; empty entries from repeated spaces are
      // dropped rather than passed on as keypresses.
      var keyPresses = spaceSeparatedKeyPresses.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
      // Keys are applied one at a time in script order, so each press sees the state left by the
      // one before.
      foreach (var keyPress in keyPresses)
        owner.ApplyKeypress(keyPress);
    }
  }
}
