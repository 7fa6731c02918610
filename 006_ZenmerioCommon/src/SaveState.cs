/*
 * Save progress for the table and the disk, either under way or done.
 */
namespace Zenmerio.Common
{
    public enum SaveState
    {
        None,
        SavingToTable,
        SavingToDisk,
        SavedToTable,
        SavedToDisk
    }
}
