/*
 * Android launcher activity that hosts the MAUI app and initializes the Mobile Ads SDK when it is
 * created.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.OS;

namespace SunCalc;

/// <summary>
/// Because these configuration changes are handled in place, rotating or resizing the screen does
/// not recreate the activity or rerun OnCreate.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.UiMode | global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.SmallestScreenSize | global::Android.Content.PM.ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // The application context is passed, not the activity itself.
        MobileAds.Initialize(this.ApplicationContext);
    }
}
