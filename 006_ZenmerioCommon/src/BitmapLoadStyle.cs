/*
 * Chooses whether bitmaps load synchronously or asynchronously.
 */
namespace Zenmerio.Common
{
    public enum BitmapLoadStyle
    {
        Synchronous,
        Asynchronous
    }
}
