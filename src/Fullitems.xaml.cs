/*
 * Serves as a menu page that opens each calculator page modally, passing the device's coordinates
 * to the pages that need them. The constructor starts a location lookup without awaiting it, and
 * that lookup fills the lat and lon fields. Handlers for location-dependent pages check those
 * fields. While the fields still read zero, a handler starts another lookup, tells the user to tap
 * again, and stops. Pages that take no coordinates are pushed without any check, and exceptions
 * raised while opening a location-dependent page are shown in an alert.
 */
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;

namespace SunCalc;

public partial class Fullitems : ContentPage
{
	public Fullitems()
	{
		InitializeComponent();
		
		// Getloc is async void and is not awaited, so the constructor returns before any
		// coordinates arrive; lat and lon stay at their default of zero until the lookup
		// completes.
		Getloc();
	}

    /// <summary>
    /// A value of zero serves as "no location yet". A real position at latitude 0 therefore looks
    /// missing to the handlers that test lat alone, and the point 0,0 looks missing to every
    /// handler that checks coordinates.
    /// </summary>
    double lat, lon;

    private async void Getloc()
    {
        // Checking first means the permission prompt appears only when access is not already
        // granted.
        PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

        if (status != PermissionStatus.Granted)
            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

        // If permission is refused, lat and lon are left unchanged, so the handlers keep seeing
        // zero and keep asking the user to retry.
        if (status != PermissionStatus.Granted) { return; }

        {
            // High accuracy is requested with a 10-second timeout; a timeout lands in the catch
            // below.
            var request = new GeolocationRequest(GeolocationAccuracy.High, TimeSpan.FromSeconds(10));
            Location location;
            // Location services switched off, or any other failure of the lookup, also returns
            // here.
            try { location = await Geolocation.Default.GetLocationAsync(request); }
            catch (Exception) { return; }

            // A null result also keeps the previous coordinates, which may still be zero.
            if (location == null) return;

            if (location != null) { lat = location.Latitude; lon = location.Longitude; }
        }
    }

    /// <summary>
    /// The push is not awaited, so an exception from it is not caught here.
    /// </summary>
    void go2sunlocal(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Sunlocal());
    } 

    async void go2sunglobal(object sender, System.EventArgs e)
    {
        try
        {
            // Only latitude is tested here. Getloc runs unawaited, so the alert appears while the
            // lookup may still be in progress; the next tap succeeds only if the lookup has stored
            // a nonzero latitude by then.
            if (lat == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new Sunglobal(lat, lon));
        }catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    void go2decl(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new SunDec());
    }

    void go2dist(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new SunDist());
    }
    
    async void go2dlen(object sender, System.EventArgs e)
    {
        try {
            if (lat==0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            // Daylen receives latitude only, which matches this handler testing lat alone.
            await Navigation.PushModalAsync(new Daylen(lat));
        } catch (Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    void go2rt(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new SunRA());
    }

    async void go2srise(object sender, System.EventArgs e)
    {
        try
        {
            // Here both coordinates must be zero to count as missing, so a known longitude with
            // latitude 0 is passed through to SunRise.
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new SunRise(lat, lon));
        }catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }
    
    async void go2sset(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new SunSet(lat, lon));
        } catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    async void go2riseset(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) {
                Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new SRiseSet(lat, lon));
        }catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    void go2spath(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new SunPath());
    }

    /// <summary>
    /// Follows the same guard as go2srise: lookup, alert and return while both fields are zero.
    /// </summary>
    async void go2sunoverhead(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) {
                Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new SOverhead(lat, lon));
        }catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    void go2eqt(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Eqoftime());
    }
    
    /// <summary>
    /// The moon, moon-versus-sun, ESM and planets pages each get both coordinates behind the same
    /// two-field zero guard.
    /// </summary>
    async void go2moon(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new Moon(lat, lon));
        }catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    async void go2mvs(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new MoonvsSun(lat, lon));
        } catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }
    
    async void go2ems(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new ESM(lat, lon));
        } catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    void go2illum(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Illumination());
    }

    void go2moondist(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new MoonDist());    
    }

    void go2moonvel(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new MoonVelocity());
    }

    async void go2planets(object sender, System.EventArgs e)
    {
        try {
            if (lat == 0 && lon == 0) { Getloc();
                await DisplayAlert("Getting Location", "Refreshing Your Location. Click Again", "OK");
                return;
            }
            await Navigation.PushModalAsync(new Planets(lat, lon));
        } catch(Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
    }

    /// <summary>
    /// The weather, eclipse, map and analemma pages take no coordinates and open immediately, even
    /// before any location is known.
    /// </summary>
    void go2weather(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Weather());
    }

    void go2eclipses(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Eclipses());
    }

    void go2mapval(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new ValueOnMap());
    }

    void go2dynightmap(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new DayNightMap());
    }

    void go2analemma(object sender, System.EventArgs e)
    {
        Navigation.PushModalAsync(new Analemma());
    }
}
