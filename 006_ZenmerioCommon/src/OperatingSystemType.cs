namespace Zenmerio.Common
{
    // For app store 
    public enum OperatingSystemType
    {
        /// <summary>
        /// Target platform; Test is separate from Unknown.
        /// </summary>
        Test, Unknown, Mac, Windows, IOS, Droid
    }
}
