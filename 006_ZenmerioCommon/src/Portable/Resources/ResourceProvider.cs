/*
 * Abstract cache of embedded resources as byte arrays. ResourceGenerator reads a manifest resource
 * from the CurrentAssembly a subclass supplies, and GetStream and GetResourceReader wrap bytes
 * from the inherited GetNamedResource in a MemoryStream or StreamReader.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Portable.Resources
{
    public abstract class ResourceProvider : LockingResourceCache<byte[]>
    {
        protected abstract Assembly CurrentAssembly { get; }

        protected ResourceProvider()
        {
        }

        private static byte[] buffer(Stream input)
        {
            // The array is sized from the stream's Length, so the stream must report a length.
            var contentLength = input.Length;
            var contentSize = (int) contentLength;
            var data = new byte[contentLength];
            input.Read(data, 0, contentSize);
            return data;
        }

        protected override byte[] ResourceGenerator(string resourceName)
        {
            var sea = CurrentAssembly;
            // Manifest names are prefixed with the assembly's simple name, the part of FullName
            // before the first comma; "Foo, Version=..." with "a.txt" gives "Foo.a.txt".
            var targetName = sea.FullName.Split(",".ToCharArray()).First() + "." + resourceName;

            var resourceStream = sea.GetManifestResourceStream(targetName);
            // A missing resource yields null rather than an exception.
            if (resourceStream == null) return null;

            var bytes = buffer(resourceStream);
            return bytes;
        }

        public Stream GetStream(string resourceName, bool shouldCache)
        {
            var bytes = GetNamedResource(resourceName, shouldCache);
            var ms = new MemoryStream(bytes);
            return ms;
        }

        public StreamReader GetResourceReader(string resourceName, bool shouldCache)
        {
            var resourceStream = GetStream(resourceName, shouldCache);
            return new StreamReader(resourceStream);
        }
    }
}
