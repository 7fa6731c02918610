/*
 * Represents a key press, as a key name plus a press type, that can act as an IAction. Value
 * equality lets equal presses find the same binding in a dictionary.
 */
using System;

namespace Zenmerio.Calculator.Core.Actions
{
    public class KeyPress : IAction, Zenmerio.Common.IDebugString
    {
        public KeyPress(string keyName, KeyPressType pressType = KeyPressType.ShortPress)
        {
            KeyName = keyName;
            PressType = pressType;
        }

        public string KeyName { get; set; }

        public KeyPressType PressType { get; set; }

        #region IDebugString implementation

        public string ToDebugString()
        {
            var result = this.KeyName;
            var typ = this.PressType;
            // Short presses show only the key name; other types add a space and the enum name.
            if (typ != KeyPressType.ShortPress)
            {
                result += " " + typ;
            }
            return result;
        }

        #endregion IDebugString implementation

        #region Equable

		public override bool Equals(object obj)
		{
			// Null or any other type compares unequal.
			if (!(obj is KeyPress))
			{
				return false;
			}
			var value = (KeyPress)obj;
            return this.KeyName.Equals(value.KeyName) && this.PressType == value.PressType;
		}

		public override int GetHashCode()
		{
			// Mixes both fields that Equals compares, so equal presses always hash alike.
			var hashCode = 37;
            hashCode = hashCode * 23 + this.KeyName.GetHashCode();
            hashCode = hashCode * 23 + this.PressType.GetHashCode();
			return hashCode;
		}
        #endregion Equable

    }
}
