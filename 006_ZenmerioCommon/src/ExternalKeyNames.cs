/*
 * String constants naming external keys. The values are case-sensitive as written: Delete is all
 * lower-case, and TabWord holds Tab.
 */
namespace Zenmerio.Common
{
    public static class ExternalKeyNames
    {
        public const string Delete = "delete";
        public const string UpArrow = "UpArrow";
        public const string DownArrow = "DownArrow";
        public const string Escape = "Escape";
        public const string LeftArrow = "LeftArrow";
        public const string RightArrow = "RightArrow";
        public const string Undo = "Undo";
        public const string Redo = "Redo";
        public const string TabWord = "Tab";
        public const string Exit = "Exit";
    }
}
