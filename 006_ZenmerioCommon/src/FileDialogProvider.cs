/*
 * Base for platform file dialogs whose default SaveAs and TryOpen complete at once with a failed
 * result (Success false, null Path) until a subclass overrides them.
 */
using Zenmerio.Common.Debugging;
using System;
using System.Threading.Tasks;
namespace Zenmerio.Common
{
    public abstract class FileDialogProvider
    {

        public FileDialogProvider()
        {

        }



        public virtual async Task<FileDialogResult> SaveAs()
        {
            return await Task.FromResult(FileDialogResults.Failed());
        }

        public virtual async Task<FileDialogResult> TryOpen(string extension)
        {
            return await Task.FromResult(FileDialogResults.Failed());
        }
    }
}
