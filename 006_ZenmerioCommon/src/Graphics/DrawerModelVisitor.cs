/*
 * Visitor base in which each Visit overload falls back to DefaultVisit, which returns
 * default(TResult) (null for reference types) unless a subclass overrides it.
 */
namespace Zenmerio.Common.Graphics
{
	internal class DrawerModelVisitor<TResult>
	{
		public virtual TResult DefaultVisit(IDrawerModel model) => default(TResult);
		public virtual TResult Visit(TextElementModel model) => DefaultVisit(model);
		public virtual TResult Visit(TextWithHint twh) => DefaultVisit(twh);
	}
}
