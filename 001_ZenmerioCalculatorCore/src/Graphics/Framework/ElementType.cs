namespace Zenmerio.Calculator.Core.Graphics.Framework
{
	/**
	*
	<br>Stateless object describes Element type: frame and/or content.  E.g. HorizontalScroll, VerticalScroll
	*/
	public enum ElementType
	{
		Plain,
		Button,
		List,
		ScrollList,
		HorizontalScroll,
		VerticalScroll,
		/// <summary>
		/// BothScroll combines HorizontalScroll and VerticalScroll in one element.
		/// </summary>
		BothScroll,
		Toggle,
		TextInput,
		Web,
		DatePicker,
		Drawer
	}
}
