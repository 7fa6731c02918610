/*
 * Serves embedded manifest resources of CurrentAssembly as byte arrays, cached through the
 * LockingResourceCache base, and as MemoryStreams built over those arrays. Its store identifier,
 * by default the assembly's full name, is the key the bitmap caches use to separate providers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Zenmerio.Common.Debugging;
using static Zenmerio.Common.Debugging.CommonDebug;


namespace Zenmerio.Common.Resources
{
    public abstract class ResourceProvider : LockingResourceCache<Byte[]>
    {
        public virtual bool CanProvideResourcesSynchronously
        {
            get
            {
                return WJOperatingSystem.Current.CanReadFilesSynchronously( );
            }
        }

        public virtual string GetResourceStoreIdentifier( )
        {
            return CurrentAssembly.FullName;
        }

        public abstract System.Reflection.Assembly CurrentAssembly { get; }

        /// <summary>
        /// Reads the stream's full Length into a new array with a single Read call; null input
        /// gives null.
        /// </summary>
        static byte[] buffer( System.IO.Stream input )
        {
            byte[] retVal = null;
            if( input != null )
            {
                var length = input.Length;
                var signedLength = (int)length;

                retVal = new byte[ length ];

                input.Read( retVal, 0, signedLength );
            }
            return retVal;
        }


        protected override Byte[] ResourceGenerator( string resourceName )
        {
            Byte[] retVal;

            SanityCheck( resourceName );

            var assembly = CurrentAssembly;

            // Resource names are given relative to the assembly's manifest prefix, which is
            // prepended here to form the full name.
            var manifestResourcePrefix = assembly.ManifestResourcePrefix( );


            var fullyQualifiedResourceName = manifestResourcePrefix + resourceName;

            var resourceStream = assembly.GetManifestResourceStream( fullyQualifiedResourceName );

            // A name with no matching manifest resource yields null, which the caching path stores
            // like any other result.
            if( resourceStream == null )
            {
                retVal = null;
            }
            else
            {
                retVal = buffer( resourceStream );
                resourceStream?.Dispose( );
            }
            return retVal;
        }

        /// <summary>
        /// Hook run before every lookup so subclasses can validate names; the base accepts
        /// anything.
        /// </summary>
        public virtual void SanityCheck( string resourceName )
        {
        }

        public virtual Stream GetStream( string resourceName, bool shouldCache , bool nullIsABug = true)
        {
            SanityCheck( resourceName );

            var resource = GetNamedResource( resourceName, shouldCache );

            // When a resource that should exist is missing, all manifest resource names are logged
            // to help spot the right one; the stream returned is still null.
            if(nullIsABug && resource == null)
            {
                CurrentAssembly.GetManifestResourceNames( ).LogEnumerable( );
                GetStream(resourceName, shouldCache, false );
            }

            MemoryStream retVal = null;

            if( resource != null )
            {
                // A MemoryStream built on an array does not copy it, so a cached resource yields a
                // new stream per call over the same bytes.
                retVal = new MemoryStream( resource );
            }

            return retVal;
        }

        public IEnumerable<string> GetBitmapPaths( ) => this.GetPngPaths( );
    }
}
