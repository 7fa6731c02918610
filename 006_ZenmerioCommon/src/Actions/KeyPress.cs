/*
 * Describes one calculator key press as a key name plus a short or long press kind. Two presses
 * are equal, and hash alike, when both fields match. A long press offers a short press of the same
 * key as its backup action, while a short press has none. The debug text shows the press kind only
 * when it is not short.
 */
using System;
using Zenmerio.Common;

namespace Zenmerio.Common.Actions
{
    public enum KeyPressType
    {
        ShortPress,
        LongPress,
    }

    public class KeyPress : CalculatorAction, IDebugString
    {
        public KeyPress(string keyName, KeyPressType pressType = KeyPressType.ShortPress)
        {
            KeyName = keyName;
            PressType = pressType;
        }

        /// <summary>
        /// A short press has no backup and returns null. Any other kind yields a new short press of
        /// the same key, e.g. ("7", LongPress) backs up to ("7", ShortPress).
        /// </summary>
        public override IAction GetBackupAction()
        {
            KeyPressType kpt = PressType;
            switch (kpt)
            {
                case KeyPressType.ShortPress:
                    return null;
                default:
                    IAction result = new KeyPress(KeyName, KeyPressType.ShortPress);
                    return result;
            }
        }

		public string KeyName { get; set;}
        public KeyPressType PressType { get; set;}

        /// <summary>
        /// Both the key name, compared with string Equals (ordinal), and the press kind must match;
        /// anything that is not a KeyPress is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is KeyPress))
            {
                return false;
            }

            KeyPress kp = (KeyPress)obj;
            var result = KeyName.Equals(kp.KeyName) &&
                PressType == kp.PressType;
            
            return result;
        }

        /// <summary>
        /// Hashes exactly the two fields Equals compares, starting from 37 and multiplying by 23
        /// before adding each field, so equal presses always share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Let's see if we can attain an OK hash this way...

            int result = 37;
            result = result*23 + KeyName.GetHashCode();
            result = result*23 + PressType.GetHashCode();

            return result;
        }

        /// <summary>
        /// A short press prints just the key name, e.g. "7"; a long press appends the enum name,
        /// giving "7 LongPress".
        /// </summary>
        public string ToDebugString()
        {
            var key = KeyName;
            var res = key;
            var press = PressType;
            switch(press)
            {
            case KeyPressType.ShortPress:
                break;
            default:
                res = key + " " + press;
                break;
            }
            return res;
        }
    }
}
