namespace Zenmerio.Common.Contexts
{
    /// <summary>
    /// Data a screen is made from (reference JSON, an export subject); the push actions carry it
    /// to the screen they create.
    /// </summary>
    public interface IContextSource
    {
    }
}
