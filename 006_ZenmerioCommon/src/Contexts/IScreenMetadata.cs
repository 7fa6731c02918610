namespace Zenmerio.Common.Contexts
{
    /// <summary>
    /// Marks a screen: something the window shows with its bars (see ScreenElementMetadata).
    /// </summary>
    public interface IScreenMetadata
    {
    }
}
