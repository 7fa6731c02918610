/*
 * Where or how an ad is placed, including none or unknown.
 */
namespace Zenmerio.Common
{
    public enum AdType
    {
        None,
        Unknown,
        ListViewBottom,
        FrontEndManaged
    }
}
