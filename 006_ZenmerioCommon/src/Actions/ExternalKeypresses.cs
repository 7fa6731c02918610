
/*
 * Holds one shared KeyAction for each external key, all as short presses, so callers compare
 * against and reuse the same instances. Each property is get-only and set once by its initializer,
 * so every read returns the same object.
 */
namespace Zenmerio.Common.Actions
{
    public static class ExternalKeypresses
    {


        public static KeyAction Escape { get; } = new KeyAction(ExternalKeys.Escape, KeyActionType.ShortPress);
        public static KeyAction Delete { get; } = new KeyAction(ExternalKeys.Delete, KeyActionType.ShortPress);

        public static KeyAction LeftArrow { get;  } = new KeyAction(ExternalKeys.LeftArrow, KeyActionType.ShortPress);
        public static KeyAction RightArrow { get; } = new KeyAction(ExternalKeys.RightArrow, KeyActionType.ShortPress);
        public static KeyAction UpArrow { get; } = new KeyAction(ExternalKeys.UpArrow, KeyActionType.ShortPress);
        public static KeyAction DownArrow { get; } = new KeyAction(ExternalKeys.DownArrow, KeyActionType.ShortPress);



		/// <summary>
		/// Undo and Redo are built from a plain name and KeyType.ExternalSpecial rather than from
		/// an ExternalKeys value like the other keys.
		/// </summary>
		public static KeyAction Undo { get; } = new KeyAction("Undo", KeyActionType.ShortPress, KeyType.ExternalSpecial);
		public static KeyAction Redo { get; } = new KeyAction("Redo", KeyActionType.ShortPress, KeyType.ExternalSpecial);

		public static KeyAction Tab { get; } = new KeyAction(ExternalKeys.Tab, KeyActionType.ShortPress);
		public static KeyAction Exit { get; } = new KeyAction(ExternalKeys.Exit, KeyActionType.ShortPress);


    }
}
