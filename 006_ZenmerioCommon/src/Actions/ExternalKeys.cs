/*
 * Named external-keyboard keys that callers compare against incoming keys with Key.Equals, which
 * matches both the name and the key type. Every key here is a special key except Return, which is
 * typed as text. ExternalSpecialKeyNames lets code test a name against the special-key names as
 * plain strings.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Actions
{
    public static class ExternalKeys
    {
        /// <summary>
        /// Key.Equals compares names case-sensitively, so only a key named exactly "delete" in
        /// lowercase matches this one.
        /// </summary>
        public static Key Delete { get; } = new Key("delete", KeyType.ExternalSpecial);
        public static Key Escape { get; } = new Key("Escape", KeyType.ExternalSpecial);
        public static Key LeftArrow { get; } = new Key("LeftArrow", KeyType.ExternalSpecial);
        public static Key RightArrow { get; } = new Key("RightArrow", KeyType.ExternalSpecial);
        public static Key UpArrow { get; } = new Key("UpArrow", KeyType.ExternalSpecial);
        public static Key DownArrow { get; } = new Key("DownArrow", KeyType.ExternalSpecial);
        public static Key Undo { get; } = new Key("Undo", KeyType.ExternalSpecial);
        public static Key Redo { get; } = new Key("Redo", KeyType.ExternalSpecial);
        public static Key Tab { get; } = new Key("Tab", KeyType.ExternalSpecial);
        public static Key Exit { get; } = new Key("Exit", KeyType.ExternalSpecial);
        /// <summary>
        /// Return is a text key named "\n", so it is not in ExternalSpecialKeyNames and list
        /// screens treat it in their text branch.
        /// </summary>
        public static Key Return { get; } = new Key("\n", KeyType.ExternalText); 

        public static List<string> ExternalSpecialKeyNames { get; } = new List<string>()
        {
            "delete", 
            "Escape", 
            "LeftArrow", 
            "RightArrow", 
            "UpArrow", 
            "DownArrow", 
            "Tab", 
            "Exit"
        };
    }
}
