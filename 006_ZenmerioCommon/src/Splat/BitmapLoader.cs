/*
 * Holds one process-wide bitmap loader. Type initialization fills it by reflectively creating
 * Splat.PlatformBitmapLoader, and the setter can replace it; reading it throws while no loader is
 * set.
 */
using System;

namespace Splat
{
    public static class BitmapLoader
    {
        private static IBitmapLoader _Current;
        
        static BitmapLoader()
        {
            _Current = AssemblyFinder.AttemptToLoadType<IBitmapLoader>("Splat.PlatformBitmapLoader");
        }

        /// Dependency resolver that allows us to supply your own concrete instances
        public static IBitmapLoader Current
        {
            get
            {
                var value = _Current;
                // Null here means the reflective lookup found no type and nothing has been
                // assigned since.
                if (value == null)
                {
                    throw new Exception("Could not find a default bitmap loader. This should never happen, your dependency resolver is broken");
                }
                return value;
            }
            set
            {
                _Current = value;
            }
        }
    }
}
