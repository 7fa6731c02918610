/*
 * Keeps two static caches keyed by the provider's store identifier: one maps file names to decoded
 * bitmaps, the other maps path prefixes to image version groups whose load state and load task
 * callers can query. LoadAllBitmapVersions registers a group for a prefix once, GetBitmapLoadState
 * can register one on demand, and ActOnLoadCompletion chains work onto its load task.
 * LoadSynchronous and LoadMaybeAsync read a resource's bytes through the provider, decode them
 * with the current WJBitmapLoader and hand the result to CacheBitmap, whose entries GetLoaded
 * later reads.
 */
using System.Collections.Generic;
using System;
using Zenmerio.Common.Graphics;
using System.IO;
using System.Threading.Tasks;
using Zenmerio.Common.Graphics.ImageVersions;
using System.Collections.Concurrent;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Common.Resources
{
    public class Bitmap
    {
        public static void LoadAllBitmapVersions( ResourceProvider provider, string pathPrefix,
            BitmapLoadStyle[] acceptableLoadStyles )
        {
            var groups = GetOrCreateGroupsForResourceProvider( provider );

            ImageVersionGroup group = groups.GetValueOrDefault( pathPrefix );

            // An existing group for the prefix is kept as it is, so a later call with other load
            // styles does not replace it.
            if( group == null )
            {
                group = ImageVersionGroups.CreateLoadRequested( provider, pathPrefix, acceptableLoadStyles );
                groups[ pathPrefix ] = group;
            }
        }

        public static void LoadAllBitmapVersions( ImageVersionGroupLoadInfo info )
        {
            LoadAllBitmapVersions( info.Provider, info.Path, info.AcceptableLoadStyles );
        }

        /// <summary>
        /// Returns null when no group was registered for pathPrefix under this provider's
        /// identifier.
        /// </summary>
        static ImageVersionGroup GetVersionGroup( ResourceProvider provider, string pathPrefix )
        {
            return GetOrCreateGroupsForResourceProvider( provider )
                .GetValueOrDefault( pathPrefix );
        }

        public static Splat.IBitmap GetLoaded( string resourceName, ResourceProvider provider,
            bool trySynchronousLoadIfNotAvailable )
        {
            var provId = provider.GetResourceStoreIdentifier( );
            // The update delegate returns the existing dictionary unchanged, so this acts as
            // get-or-add for the provider's bitmap map.
            var cache = StreamCache.AddOrUpdate( provId, str => new ConcurrentDictionary<string, Splat.IBitmap>( ), ( str, dict ) => dict );
            var retVal = cache.GetValueOrDefault( resourceName );
            // A cache miss triggers a blocking load only when the caller allows it;
            // LoadSynchronous caches what it decodes, so the next GetLoaded for that name is a
            // hit.
            if( ( retVal == null ) & trySynchronousLoadIfNotAvailable )
            {
                retVal = LoadSynchronous( resourceName, provider );
            }

            return retVal;
        }

        static ConcurrentDictionary<string, ConcurrentDictionary<string, Splat.IBitmap>> StreamCache
            = new ConcurrentDictionary<string, ConcurrentDictionary<string, Splat.IBitmap>>( );


        public static void CacheBitmap( Splat.IBitmap bitmap, string filename, ResourceProvider provider )
        {
            if( bitmap != null )
            {
                var provId = provider?.GetResourceStoreIdentifier( ) ?? string.Empty; // Null is OK; we don't have one, and we're not going to be able to load synchronously.
                var cache = StreamCache.GetOrAdd( provId, str => new ConcurrentDictionary<string, Splat.IBitmap>( ) );
                // A non-null bitmap already stored for filename is kept, so the first successful
                // decode wins and later ones are dropped.
                if( !cache.ContainsKey( filename ) || ( cache[ filename ] == null ) )
                {
                    cache[ filename ] = bitmap;
                }
            }
        }

        /// <summary>
        /// Provider store identifier, then path prefix, to version group; shared by all providers
        /// that report the same identifier.
        /// </summary>
        static ConcurrentDictionary<string, ConcurrentDictionary<string, ImageVersionGroup>> ImageVersionGroupDictionary { get; }
            = new ConcurrentDictionary<string, ConcurrentDictionary<string, ImageVersionGroup>>( );


        static ConcurrentDictionary<string, ImageVersionGroup>
            GetOrCreateGroupsForResourceProvider( ResourceProvider provider )
        {
            var id = provider.GetResourceStoreIdentifier( );
            var groups = ImageVersionGroupDictionary.GetOrAdd( id,
                str => new ConcurrentDictionary<string, ImageVersionGroup>( ) );
            return groups;
        }

        public static void ActOnLoadCompletion( ResourceProvider provider, string path, Action act )
        {
            var task = GetVersionGroup( provider, path )?.LoadTask;

            // With no registered group or no load task, act is never invoked.
            if( task == null )
            {
                return;
            }

            // ContinueWith with default options runs act once the task finishes in any way,
            // faulted or canceled included.
            task.ContinueWith( t =>
            {
                act( );
            } );
        }

        public static LoadState GetBitmapLoadState( ResourceProvider provider, string path, bool startIfNotStarted )
        {
            var versionGroup = GetOrCreateGroupsForResourceProvider( provider ).GetValueOrDefault( path );

            if( versionGroup == null )
            {
                // An unknown path is registered for async-only loading and reported as Loading at
                // once, without asking the new group for its state.
                if( startIfNotStarted )
                {
                    LoadAllBitmapVersions( provider, path, BitmapLoadStyleArrays.AsyncOnly );
                    return LoadState.Loading;
                }
                else
                {
                    return LoadState.NotStarted;
                }
            }
            return versionGroup.MyLoadState;
        }

        public static void BreakWithInvalidPath( string path )
        {
            var message = "Invalid image path: " + path;
            CommonDebug.BreakPoint( message, new ArgumentException( message ) );
        }

        /// <summary>
        /// Copies the whole resource into a new MemoryStream, passing shouldCache false to
        /// GetStream. A missing resource hits the invalid-path break and yields null.
        /// </summary>
        static MemoryStream ReadBytes( string filename, ResourceProvider provider )
        {
            MemoryStream retVal = null;

            using( var sourceFileStream = provider.GetStream( filename, false ) )
            {
                if( sourceFileStream == null )
                {
                    BreakWithInvalidPath( filename );
                    retVal = null;
                }
                else
                {
                    var reader = new BinaryReader( sourceFileStream );

                    retVal = new MemoryStream( reader.ReadBytes( (int)sourceFileStream.Length ) );
                }
            }

            return retVal;
        }


        public static Splat.IBitmap LoadSynchronous( string filename, ResourceProvider provider )
        {
            Splat.IBitmap retVal = null;

            // Null is returned when the provider check fails, when the current loader cannot
            // decode synchronously, or when the bytes cannot be read.
            if( provider.ReturningNullCheck( ) )
            {
                var loader = WJBitmapLoader.Current;

                // The loader's ability is checked before reading, so no bytes are read when
                // synchronous decoding is unavailable.
                if( loader.CanLoadBitmap( BitmapLoadStyle.Synchronous ) )
                {
                    var data = ReadBytes( filename, provider );
                    if( data.ReturningNullCheck( ) )
                    {
                        retVal = loader.BitmapFromStream( data );


                        CacheBitmap( retVal, filename, provider );
                    }
                }
            }

            return retVal;
        }

        public async static Task<Splat.IBitmap> LoadMaybeAsync( string filename, ResourceProvider provider,
            BitmapLoadStyle[] acceptableLoadStyles )
        {
            Splat.IBitmap retVal = null;

            if( provider.ReturningNullCheck( ) )
            {
                var data = ReadBytes( filename, provider );


                if( data.ReturningNullCheck( ) )
                {
                    var loader = WJBitmapLoader.Current;
                    // Styles are tried in the caller's order, and the first supported one that
                    // yields a bitmap ends the loop. For example, with {Asynchronous, Synchronous}
                    // and a loader that only decodes synchronously, the first entry is skipped and
                    // the second decodes.
                    foreach( var startStyle in acceptableLoadStyles )
                    {
                        if( loader.CanLoadBitmap( startStyle ) )
                        {
                            // Load styles other than these two leave retVal unchanged and the loop
                            // moves on.
                            switch( startStyle )
                            {
                            case BitmapLoadStyle.Synchronous:
                                retVal = loader.BitmapFromStream( data );
                                break;
                            case BitmapLoadStyle.Asynchronous:
                                retVal = await loader.BitmapFromStreamAsync( data );
                                break;
                            }

                            if( retVal != null )
                            {
                                break;
                            }
                        }
                    }

                    CacheBitmap( retVal, filename, provider ); // Passing on bitmaps that are already in here!
                }
            }

            return retVal;
        }
    }
}
