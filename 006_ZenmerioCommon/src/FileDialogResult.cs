/*
 * Carries a file dialog outcome as a success flag plus a path; FileDialogResults builds either a
 * failure with a null Path or a success holding the given path.
 */
namespace Zenmerio.Common
{
    public class FileDialogResult
    {
        public string Path { get; set; }
        public bool Success { get; set; }

        public FileDialogResult(bool success, string path)
        {
            Success = success;
            Path = path;
        }

    }

    public static class FileDialogResults
    {
        public static FileDialogResult Failed()
        {
            return new FileDialogResult(false, null);
        }

        public static FileDialogResult Success(string path)
        {
            return new FileDialogResult(true, path);
        }
    }
}
