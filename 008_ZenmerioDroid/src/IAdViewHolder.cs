/*
 * Contract for an ad view: create it in a context, report its pixel size, load it, and handle
 * pause, resume and destroy.
 */
using Android.Content;
using Android.Views;

namespace Zenmerio.Droid
{
    public interface IAdViewHolder
    {
        View CastAdView { get; }


        View CreateAdInContext(Context context);


        int AdWidthInPixels { get; }


        int AdHeightInPixels { get; }


        void LoadAd();


        void Pause();


        void Resume();


        void Destroy();
    }
}
