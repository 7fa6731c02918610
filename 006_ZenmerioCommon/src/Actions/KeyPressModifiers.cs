
/*
 * Extension helpers: RemoveShift clears the shift flag by masking with AllButShift, and IsPress is
 * true only for long and short presses.
 */
namespace Zenmerio.Common.Actions
{
    public static class KeyPressModifiersAdditions
    {
		public static KeyActionModifiers RemoveShift(this KeyActionModifiers mods)
		{
			return mods & KeyActionModifiers.AllButShift;
		}
    }

	public static class KeyActionTypeAdditions
	{
		public static bool IsPress(this KeyActionType type)
		{
			switch (type)
			{
				case KeyActionType.LongPress:
				case KeyActionType.ShortPress:
					return true;
				default:
					return false;
			}
		}
	}

}
