/*
 * Loads images stored as embedded resources and decodes them with Splat's BitmapLoader.Current.
 * Every path adds the "Resources." prefix, gets the stream from a CalculatorResourceProvider,
 * copies it into a MemoryStream and hands that to the loader; a missing stream raises a debug
 * break and yields null. The synchronous loads go through a static cache keyed by the unprefixed
 * name. That cache is guarded by a per-name lock object from _NamedLock around lookup and decode,
 * and by the shared _Lock around each dictionary access. LoadAsync decodes afresh on every call,
 * and the width overload first lets the provider choose a file.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Splat;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Portable.Resources;
using Zenmerio.Calculator.Resources;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class Bitmap
    {
        /// <summary>
        /// Source of the per-name lock objects taken in Load around the whole lookup-and-decode.
        /// </summary>
        static NamedLock _NamedLock = new NamedLock();
        /// <summary>
        /// Guards StreamCache itself; it is held only for the dictionary lookups and writes, never
        /// across a decode.
        /// </summary>
        static Object _Lock = new Object();

        /// <summary>
        /// Keyed by the name without the "Resources." prefix. Entries are never removed, and a null
        /// result for a missing resource is stored too, so later calls return null without another
        /// break.
        /// </summary>
        static Dictionary<string, IBitmap> StreamCache = new Dictionary<string, IBitmap>();


        static IBitmap Load(string resourceName, CalculatorResourceProvider provider)
        {
            var cache = StreamCache;
            var namedObject = _NamedLock.NamedObject(resourceName);

            lock (namedObject)
            {
                IBitmap cached;
                bool found;
                lock (_Lock)
                {
                    found = cache.TryGetValue(resourceName, out cached);
                }
                if (found)
                {
                    return cached;
                }
                else
                {
                    // Decoding runs outside _Lock, so only callers holding this name's lock object
                    // wait on it.
                    var image = LoadImplementation(resourceName, provider);
                    lock (_Lock)
                    {
                        // Keeps any entry already stored; the freshly decoded image is still
                        // returned to this caller.
                        if (!cache.ContainsKey(resourceName))
                        {
                            cache[resourceName] = image;
                        }
                    }

                    return image;
                }
            }
        }



        public static void BreakWithInvalidPath(string path)
        {
            var reason = "Invalid image path: "+ path;
            CommonDebug.BreakPoint (reason, new ArgumentException (reason));
        }



        /// <summary>
        /// Bypasses StreamCache, so each call reads and decodes the resource again.
        /// </summary>
        public async static Task<IBitmap> LoadAsync(string filename)
        {
            var resourceProvider = new CalculatorResourceProvider();

            var prefixedPath = "Resources." + filename;

            var stream = resourceProvider.GetStream(prefixedPath);

            if (stream == null)
            {
                Bitmap.BreakWithInvalidPath(prefixedPath);
                return null;
            }

            var reader = new System.IO.BinaryReader(stream);

            // Reads the whole stream in one call; the cast to int requires the stream to report
            // its Length.
            byte[] result = reader.ReadBytes((int)stream.Length);

            var ms =  new System.IO.MemoryStream(result);


            IBitmapLoader loader = BitmapLoader.Current;

            // Passing null for Splat's desired width and height asks for the image at its own
            // size.
            var image = await loader.Load(ms, null, null);

            return image;
        }

        public static IBitmap Load(string filename)
        {
            var resourceProvider = new CalculatorResourceProvider();

            var image = Load(filename, resourceProvider);
            return image;
        }


        static IBitmap LoadImplementation(string prefixedPath, CalculatorResourceProvider resourceProvider)
        {
            prefixedPath = "Resources." + prefixedPath;
            var stream = resourceProvider.GetStream(prefixedPath);

            if (stream == null)
            {
                Bitmap.BreakWithInvalidPath(prefixedPath);
                return null;
            }

            var reader = new System.IO.BinaryReader(stream);

            byte[] result = reader.ReadBytes((int)stream.Length);

            var ms =  new System.IO.MemoryStream(result);


            IBitmapLoader loader = BitmapLoader.Current;

            // Blocks on the asynchronous decode with Result, so the image exists before Load
            // stores it in the cache.
            var image = loader.Load(ms, null, null).Result;

            return image;

        }



        public static IBitmap Load(string prefix, int requestedWidth)
        {
            var resourceProvider = new CalculatorResourceProvider();

            var imageVersion = resourceProvider.SelectImageVersion(prefix, requestedWidth);

            var filename = imageVersion.File;

            var image = Load(filename, resourceProvider);
            return image;
        }
    }
}
