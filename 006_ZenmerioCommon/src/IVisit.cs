/*
 * Visitor contracts: one acts on a target, the other returns a result.
 */
namespace Zenmerio.Common
{
    public interface IVisit<T>
    {
        void Visit(T target);
    }
    //Thanks to http://stackoverflow.com/questions/2445379/double-dispatch-with-generics
    public interface IVisit<TIn, TOut>
    {
        TOut Visit(TIn target);
    }
}
