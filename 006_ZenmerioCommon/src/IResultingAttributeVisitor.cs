/*
 * Visitor returning TResult for each attribute kind (dictionary, array and string), plus a generic
 * entry point.
 */
namespace Zenmerio.Common
{
    public interface IResultingAttributeVisitor<TResult>
    {
        TResult VisitGeneric(GenericAttribute attribute);
        TResult Visit(DictionaryAttribute attribute);
        TResult Visit(ArrayAttribute attribute);
        TResult Visit(StringAttribute attribute);
    }
}
