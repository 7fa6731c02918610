/*
 * A keyboard key identified by its name together with its KeyType, compared by value so that
 * separately built keys with the same fields are equal and hash alike.
 */
using System;

namespace Zenmerio.Common.Actions
{
    public class Key : IDebugString
    {
        public string Name { get; set; }
        public KeyType KeyType { get; set; }
      
        public Key(string name, KeyType type)
        {
            Name = name;
            KeyType = type;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Key))
                return false;
            Key other = (Key)obj;
            // Name must not be null here or in GetHashCode, because both call methods on it.
            return Name.Equals(other.Name) && KeyType.Equals(other.KeyType);
        }

        public override int GetHashCode()
        {
            return (37 * 23 + Name.GetHashCode()) * 23 + KeyType.GetHashCode();
        }

        public string ToDebugString()
        {
            string ret = Name;
            // Calculator keys print as the bare name; any other type adds its type, so Tab prints
            // as "Tab ExternalSpecial".
            if (KeyType != KeyType.Calculator)
            {
                ret += " " + KeyType;
            }
            return ret;
        }
    }

}
