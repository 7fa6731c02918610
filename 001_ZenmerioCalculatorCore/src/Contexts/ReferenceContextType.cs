namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// Where a reference screen sits: the library root, a page below another reference screen, a
    /// downloaded package, or a third party's package.
    /// </summary>
    public enum ReferenceContextType
    {
        Root,
        Descendant,
        Downloaded,
        ThirdParty
    }
}
