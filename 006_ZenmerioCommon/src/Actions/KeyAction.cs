/*
 * An action that presses a Key, with a press type, and compares by value. A long press offers a
 * short press of the same name as its fallback. Only presses of calculator keys ask for a click
 * sound.
 */
using System;

namespace Zenmerio.Common.Actions
{
    public class KeyAction : CalculatorAction, IDebugString
    {
		public override IAction GetBackupAction()
		{
			// The fallback always uses KeyType.Calculator, whatever type the original key had.
			if (ActionType == KeyActionType.LongPress)
				return new KeyAction(KeyName, KeyActionType.ShortPress, KeyType.Calculator);
			return null;
		}

		public Key Key { get; set; }
		public KeyAction(string keyName, KeyActionType pressType = KeyActionType.ShortPress, KeyType keyType = KeyType.Calculator)
        {
            Key = new Key(keyName, keyType);
            ActionType = pressType;
        }

		public KeyAction(Key key, KeyActionType pressType = KeyActionType.ShortPress)
		{
			Key = key;
			ActionType = pressType;
		}

		public string KeyName { get { return Key.Name; }}

		public KeyActionType ActionType { get; set; }

		public override bool Equals(object obj)
		{
			if (!(obj is KeyAction))
				return false;
			KeyAction other = (KeyAction)obj;
			return Key.Equals(other.Key) && ActionType == other.ActionType;
		}

		public override int GetHashCode()
		{
			return (37 * 23 + Key.GetHashCode()) * 23 + ActionType.GetHashCode();
		}

		public string ToDebugString()
		{
			// ShortPress is left out of the text, so a long press on "5" prints "5 LongPress" and
			// a short press prints just "5".
			const KeyActionType defaults = KeyActionType.ShortPress;
			string ret = Key.ToDebugString();
			if (ActionType != defaults)
			{
				ret += " " + ActionType;
			}
			return ret;
		}

		public KeyType KeyType { get { return Key.KeyType; } }

		public override string ToString()
		{
			return "KeyAction " + Key.ToDebugString();
		}

		public override bool WantsClickSound()
		{
			// External keys never click, and neither do action types other than long or short
			// press.
			return KeyType == KeyType.Calculator && ActionType.IsPress();
		}
	}
}
