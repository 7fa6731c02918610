/*
 * Abstract path service: subclasses give the separator and user-facing directory, the virtual
 * helpers default to System.IO.Path, and Current reads the provider from WJOperatingSystem.Current
 * on every access.
 */
using System.IO;

namespace Zenmerio.Common
{
    public abstract class PathProvider
    {
        public abstract char DirectorySeparatorChar();

        /// <summary>
        /// Convenience method.  Returns a directory containing user settings.
        /// </summary>
        public abstract string GetUserFacingDirectory();

        public static PathProvider Current { get
            {
                return WJOperatingSystem.Current.PathProvider;
            } }

        public char[] DirectorySeparatorCharArray()
        {
            // Builds a fresh one-element array per call, suited to APIs such as string.Split that
            // take a char array.
            char c = DirectorySeparatorChar();
            return new char[] { c };
        }










        public virtual string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public virtual string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }
        public virtual string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public virtual string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public virtual string GetExtension(string path)
        {
            // System.IO.Path returns the extension with its leading dot, such as ".txt", or an
            // empty string when there is none.
            return Path.GetExtension(path);
        }

    }

}
