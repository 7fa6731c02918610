namespace Zenmerio.Common
{
    /// <summary>
    /// The tables a window works on, handed to the platform app when it creates the main context.
    /// </summary>
    public interface ITableCache
    {
    }
}
