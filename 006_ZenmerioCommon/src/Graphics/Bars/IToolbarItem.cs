/*
 * Visitor-pattern hook: each toolbar item accepts a ToolbarItemVisitor.
 */
namespace Zenmerio.Common.Graphics.Bars
{
	public interface IToolbarItem
	{
		void Accept(ToolbarItemVisitor visitor);
	}
}
