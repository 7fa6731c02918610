namespace Zenmerio.Common
{
    /// <summary>
    /// Saves its state into its table and loads it back.
    /// </summary>
    public interface ISaveLoad : ISave, ILoad
    {
    }
}
