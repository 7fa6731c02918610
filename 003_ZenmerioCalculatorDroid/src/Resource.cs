namespace Zenmerio.Calculator.Droid
{
	/// <summary>
	/// The app's resource ids, as the build generates them from res/ (Resource.designer.cs): the ids the
	/// code names. Drawables are 0x7f02xxxx (the tab icons 2130837591 ... stand in TabAdditions), layouts
	/// 0x7f03xxxx, strings 0x7f05xxxx.
	/// </summary>
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int CellBackgroundShapeSelector = 2130837520;
		}

		public partial class Layout
		{
			public const int debug_fragment_layout = 2130903040;
		}
	}
}
