/*
 * Kinds of element, as returned by IElement.GetElementType.
 */
namespace Zenmerio.Common.Graphics
{
	public enum ElementType
	{
		Plain,
		Button,
		List,
		ScrollList,
		HorizontalScroll,
		VerticalScroll,
		BothScroll,
		Toggle,
		TextInput,
		Web,
        Picker,
        DatePicker
	}
}
