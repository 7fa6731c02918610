namespace Zenmerio.Common.UserData
{
    /// <summary>
    /// Describes a table; a visitor learns its concrete kind through Accept.
    /// </summary>
    public interface ITableInfo
    {
        void Accept(ITableInfoVisitor visitor);
    }
}
