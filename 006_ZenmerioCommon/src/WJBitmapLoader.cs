using System.Net.Http;
using System.Threading.Tasks;
using System.IO;
using System;
#if WAYUI
using WayUI;
#endif
namespace Zenmerio.Common
{
    public abstract class WJBitmapLoader
    {
        public abstract BitmapLoadStyle GetPreferedLoadStyle();



        public abstract bool CanLoadBitmap(BitmapLoadStyle style);

        public virtual Splat.IBitmap BitmapFromStream(Stream sourceStream)
        {
            return Splat.BitmapLoader.Current.Load(sourceStream, null, null).Result;
        }


        public static WJBitmapLoader Current { 
            get
            {
                return WJOperatingSystem.Current.BitmapLoader;
            }
        }

        public virtual async Task<Splat.IBitmap> BitmapFromStreamAsync(Stream sourceStream)
        {
            return await Task.Run(() => BitmapFromStream(sourceStream));
        }
    }
}
