/*
 * Callbacks for banner ad events: loaded, load failure, shown, clicked.
 */
namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded();

        void onBannerFailedToLoad();

        void onBannerShown();

        void onBannerClicked();
    }
}
