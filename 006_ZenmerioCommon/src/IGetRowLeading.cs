namespace Zenmerio.Common
{
    /// <summary>
    /// Per-row spacing and vertical offsets, looked up by row index.
    /// </summary>
    public interface IGetRowLeading
    {
        float GetRowLeading(int rowIndex);
        // Assumes there is no padding on the top of the list view
        float GetYOffsetToRowTop(int rowIndex);
    }
}
