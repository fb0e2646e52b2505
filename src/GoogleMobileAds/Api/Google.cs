namespace GoogleMobileAds.Api
{
    using System;
    using GoogleMobileAds.Common;

    /// <summary>
    /// Enum that indicates the resolution of the purchase made within the app.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Resolution of the product purchase was a failure.
        /// </summary>
        Failure,

        /// <summary>
        /// Resolution of the product purchase was a success.
        /// </summary>
        Success,

        /// <summary>
        /// Resolution of the product purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Resolution of the product purchase resulted in invalid product.
        /// </summary>
        InvalidProduct,
    }

    /// <summary>
    /// Interface for additional information about a custom in-app purchased within the ad.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the custom in-app purchase.
        /// </summary>
        /// <param name='resolution'>Indication of the purchase resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Handles a custom in-app purchase processor.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes in-app purchases.
        /// </summary>
        /// <param name='purchase'>The details of purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Handler for default android in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Process the completed in-app purchase.
        /// </summary>
        /// <param name='result'>Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// To check if the current purchase is valid.
        /// </summary>
        /// <returns>Indiicates if the purchase is valid.</returns>
        /// <param name='sku'>Indicates the purchase product string. </param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the public key for the android in-app purchase.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// Holds the information about the completed in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the ID of the product in this purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finish the purchase transaction.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Enum indicating the gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The gender is female.
        /// </summary>
        Female,
    }

    /// <summary>
    /// Enum indicating the position of the AdView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The ad will be placed at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The ad will be placed at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// The ad will be placed on the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// The ad will be placed on the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// The ad will be placed on the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// The ad will be placed on the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// The ad will be placed on the center of the screen.
        /// </summary>
        Center = 6,
    }

    /// <summary>
    /// The type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate
        /// </summary>
        CustomTemplate
    }
}

namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Client that loads native ads.
    /// </summary>
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a load request ends without an ad. The event args carry the failure.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad arrives for a request.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Starts a load whose outcome is reported only through the events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Client that creates, loads, shows, hides and destroys a banner view.
    /// </summary>
    internal interface IBannerClient
    {
        /// <summary>
        /// Raised once a banner request completes with an ad ready to display.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// The failure counterpart of OnAdLoaded. A failed load is reported through this event.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when the user taps the banner and an overlay opens.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Raised when that overlay is dismissed and control returns to the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when a click takes the user out of the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Must run before LoadAd, Show, Hide or Destroy. The position is one of the AdPosition
        /// values.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Fills the banner created above. The result arrives via OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Makes the banner visible again without reloading it.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner but keeps it, so ShowBannerView can bring it back.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Releases the banner, which must be created again before another load.
        /// </summary>
        void DestroyBannerView();
    }
}
