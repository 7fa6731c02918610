/*
 * Wraps a drawer in padding for the given accessory, read from Screen.MainScreen.Extras on each
 * PaddingDrawer call rather than once.
 */
namespace Zenmerio.Common.Graphics
{
	public static class Drawers
	{
		public static PaddingDrawer DrawerWithAccessory(ListView.AccessoryType accessory, IDrawer innerDrawer)
		{
			ThicknessF padding()
			{
				return Screen.MainScreen.Extras.GetAccessoryPadding(accessory);
			}
			return new PaddingDrawer(innerDrawer, padding);
		}
	}
}
