namespace Zenmerio.Common
{
    //Copy and paste are being handled separately, because we don't want paste to automatically enable or disable
    public enum EditAction
    {
        Copy,
        Paste,
        TakePicture,
        None,
        /// <summary>
        /// MinValue and MaxValue alias Copy and None for loops over every action.
        /// </summary>
        MinValue = Copy,
        MaxValue = None
    }
}
