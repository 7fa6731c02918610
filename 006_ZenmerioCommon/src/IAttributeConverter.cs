/*
 * Visitor that also converts a value of T into an attribute.
 */
namespace Zenmerio.Common
{
    public interface IAttributeConverter<T> : IResultingAttributeVisitor<T>
    {
        GenericAttribute ToAttribute(T t);
    }
}
