// Stand-in for the ad network: Plugin.MauiMTAdmob's banner view, interstitials and builder
// extension, and Google Mobile Ads' initialisation. No ad is served: the banner is an empty
// view, and each interstitial call writes one line naming the ad unit, so a run shows where an
// ad would appear.
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Plugin.MauiMTAdmob.Controls
{
    /// <summary>
    /// The banner ad: an empty view that keeps its ad unit id.
    /// </summary>
    public class MTAdView : ContentView
    {
        public static readonly BindableProperty AdsIdProperty =
            BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView));

        public string AdsId
        {
            get => (string)GetValue(AdsIdProperty);
            set => SetValue(AdsIdProperty, value);
        }
    }
}

namespace Plugin.MauiMTAdmob
{
    /// <summary>
    /// The full-screen ads of one app.
    /// </summary>
    public class MauiMTAdmob
    {
        string interstitialId;

        public void LoadInterstitial(string adUnitId)
        {
            interstitialId = adUnitId;
            Console.WriteLine($"ad: interstitial {adUnitId} loaded");
        }

        public void ShowInterstitial()
        {
            Console.WriteLine($"ad: interstitial {interstitialId} shown");
        }
    }

    public static class CrossMauiMTAdmob
    {
        public static MauiMTAdmob Current { get; } = new MauiMTAdmob();
    }

    public static class MauiAppBuilderExtensions
    {
        /// <summary>
        /// Registers the ad plugin; the stand-in has nothing to register.
        /// </summary>
        public static MauiAppBuilder UseMauiMTAdmob(this MauiAppBuilder builder) => builder;
    }
}

namespace Android.Gms.Ads
{
    /// <summary>
    /// Google Mobile Ads' start-up call.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(Android.Content.Context context)
        {
            Console.WriteLine("ad: mobile ads initialised");
        }
    }
}
