/*
 * Convenience extensions on ResourceProvider: text reading built on GetStream, PNG resource
 * listing, and image version selection that forwards the provider's assembly to
 * ImageVersionSelector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using static Zenmerio.Common.Debugging.CommonDebug;


namespace Zenmerio.Common.Resources
{
    public static class ResourceProviderAdditions
    {
        public static IEnumerable<string> GetPngPaths( this ResourceProvider provider )
        => provider.CurrentAssembly.GetManifestResourceNames( ).Where( name => name.EndsWith( ".png" ) );

        public static string SafeStringFromFile( this ResourceProvider provider, string resourcePath,
            string failureString, bool shouldCache = true, bool useFailureIsABug = true )
        {
            // Only exceptions fall back to failureString; a missing resource makes StringFromFile
            // return null, and that null is passed through.
            try
            {
                return StringFromFile( provider, resourcePath, shouldCache, useFailureIsABug );
            }
            catch
            {
                return failureString;
            }
        }

        public static string StringFromFile( this ResourceProvider provider, string resourcePath,
            bool shouldCache = true, bool nullIsABug = true )
        {
            // The null-conditional call makes a missing resource give null instead of throwing.
            return provider.GetResourceReader( resourcePath, shouldCache, nullIsABug )?.ReadToEnd( );
        }

        public static ImageVersion SelectImageVersion( this ResourceProvider provider, string prefix,
            int requestedWidth, IElement element )
            => ImageVersionSelector.SelectImageVersion( provider.CurrentAssembly, prefix,
                ImageVersionErrorFinders.NearestWidth( requestedWidth ), element );

        public static ImageVersion SelectImageVersion( this ResourceProvider provider, string prefix,
            IImageVersionElementErrorFinder errorFinder, IElement element )
            => ImageVersionSelector.SelectImageVersion( provider.CurrentAssembly, prefix, errorFinder, element );


        public static Stream StreamFromFile( this ResourceProvider provider, string resourcePath )
        {
            // Caches the bytes and treats a missing resource as a bug, so GetStream logs the
            // manifest names before returning null.
            return provider.GetStream( resourcePath, true );
        }

        public  static StreamReader GetResourceReader( this ResourceProvider provider, string resourceName,
            bool shouldCache, bool nullIsABug = true )
        {
            var stream = provider.GetStream( resourceName, shouldCache, nullIsABug );
            StreamReader retVal = null;

            if( stream != null )
            {
                // The reader wraps the fresh MemoryStream, and a missing resource leaves the
                // result null.
                retVal = new StreamReader( stream );
            }

            return retVal;
        }
    }
}
