namespace Zenmerio.Model.Export
{
    /// <summary>
    /// What choosing a subject row does: open its page or list, open a downloaded package named by
    /// the row, or offer the package for purchase. Stored by name in the subject JSON.
    /// </summary>
    public enum SubjectAction
    {
        Default,
        Linked,
        Purchase
    }
}
