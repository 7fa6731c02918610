namespace Zenmerio.Calculator.Core.Graphics
{
	using Zenmerio.Calculator.Core.Graphics.Framework;
	using Zenmerio.Common;

	/**
	 * What are the child types to examine for a particular IElement/IView?
	 */
	[System.Flags]
	public enum ElementChildTypes
	{
		None = 0,

		/**
		 * Default
		 * - KeyboardView has very few elements this is always done for.
		 * - ListView has very many elements, of which only a very small proportion are to be done...
		 * - ScrollView has very many elements, of which only a very small proportion are to be done...
		 */
		Default = 1 << 0,

		#region ListView items
		/**
		 * ListView items
		 */
		ListViewCell = 1 << 1,
		#endregion

		#region ScrollView items
		/**
		 * ScrollView items
		 */
		ScrollViewContent = 1 << 2,
		#endregion

		AllFrontEnd = Default | ListViewCell | ScrollViewContent,
		/// <summary>
		/// Drawer is 8, the same bit as 1 &lt;&lt; 3.
		/// </summary>
		Drawer = 8,
		/// <summary>
		/// (1 &lt;&lt; 4) - 1 = 15 = 1|2|4|8, so All covers Default, ListViewCell,
		/// ScrollViewContent and Drawer.
		/// </summary>
		All = (1 << 4) - 1
	}
}
