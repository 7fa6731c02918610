/*
 * Contract for loading content at a relative path as a StreamReader.
 */
using System.IO;

namespace Zenmerio.Common.Portable.Resources
{
    public interface IContentProvider
    {
        StreamReader LoadContent(string relativePath);
    }
}
