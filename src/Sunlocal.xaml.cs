/*
 * Reads the device's position, then uses the current local clock time to compute the sun's
 * position and the day's solar events, and writes each result as text into named cells on the
 * page. The constructor starts sunval, which requests location permission and reads a position. It
 * stores latitude, longitude, time-zone offset, local time and a day count in fields. From these
 * it derives distance, right ascension, declination, zenith, altitude, direction, rise, noon, set,
 * day length and the three twilight pairs. Jday builds the day count, and Twilight gives the
 * offset from sunrise or sunset for a given angle below the horizon. Finally the place name for
 * the coordinates is looked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.MauiMTAdmob;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.VisualBasic;

namespace SunCalc;
public partial class Sunlocal : ContentPage
{
    /// <summary>
    /// tz is the UTC offset in hours, loct is the local time in decimal hours, and lati and longi
    /// are in degrees; sunval sets all five before any later step reads them.
    /// </summary>
    double tz, loct, jd, lati, longi;
    public Sunlocal()
    {
        InitializeComponent();
        // sunval is async void and is not awaited, so the constructor returns at once and the
        // cells fill only after the permission and location lookups finish.
        sunval();
    }

    /// <summary>
    /// Gives a day count plus the time as a fraction of a day, with lct/24 - tz/24 shifting local
    /// time to UTC. January and February count as months 13 and 14 of the previous year, and cent
    /// adds the Gregorian leap days. Example: 1 Jan 2000, tz 0, lct 12 becomes month 13 of 1999;
    /// cent = 4 - 19 + 499 = 484, and 729635 + 1720996.5 + 484 + 428 + 1 + 0.5 = 2451545.
    /// </summary>
    public static double Jday(int day, int month, int year, double tz, double lct)
    {
        // Only a warning is printed; the result is still computed.
        if ((10000 * year + 100 * month + day) < -47120101)
        {
            Console.WriteLine("Warning: date too early for algorithm");
        }
        if (month <= 2)
        {
            month = month + 12; year--;
        }
        int cent = year / 400 - year / 100 + year / 4;
        return (365 * year + 1.7209965E6 + cent + Conversion.Fix(30.6001 * (month + 1)) + day - (tz / 24) + (lct / 24));
    }

    /// <summary>
    /// d is the day length in hours and the result is a fraction of a day. d3 is clamped to 0..2 so
    /// that Acos(1 - d3) always gets an argument in -1..1. Example: d 12, alt 0, lati 0 gives
    /// percent 0.5 and d3 1, so 0.5 * (0.5 - 0.5) = 0.
    /// </summary>
    public double Twilight(double d, double alt, double lati)
    {
        double percent = d / 24; double d1 = 1 - Math.Cos(percent * Math.PI);
        double d2 = Math.Tan(alt * Math.PI / 180) / Math.Cos(lati * Math.PI / 180);
        double d3 = d1 + d2;
        if (d3 < 0) { d3 = 0; }
        if (d3 > 2) { d3 = 2; }
        return 0.5 * (Math.Acos(1 - d3) / Math.PI - percent);

    }
    private async void sunval()
    {
        PermissionStatus state = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        if (state != PermissionStatus.Granted)
        {
            state = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
        }
        // If permission is still refused, no cell is filled.
        if (state != PermissionStatus.Granted)
            return;

        // Asks for best accuracy and allows up to ten seconds.
        var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));
        Location location;
        // Location services switched off, or any other failure of the lookup, also leaves the
        // cells empty.
        try { location = await Geolocation.Default.GetLocationAsync(request); }
        catch (Exception) { return; }
        if (location == null)
            return;

        if (location != null)
        {
            lati = location.Latitude;
            longi = location.Longitude;
        }

        //new DateTime events
        DateTime dateTime1 = DateTime.Now;
        // Each part is expressed in hours: 14:30:36 gives 14 + 0.5 + 0.01 = 14.51.
        double getHours = dateTime1.Hour / 1.0, getMins = dateTime1.Minute / 60.0,
            getSecs = (double)dateTime1.Second / (60 * 60);
        tz = new DateTimeOffset(DateTime.Now).Offset.TotalHours; //timezone suppose +5.5 in India
        loct = getHours + getMins + getSecs;
        jd = Jday(dateTime1.Day, dateTime1.Month, dateTime1.Year, tz, loct);
        // Centuries of 36525 days from 2451545, so noon UTC on 1 Jan 2000 gives t = 0.
        double t = (jd - 2451545) / 36525;
        // longsn is reduced modulo 360. manlysn is not reduced, because it is only used inside
        // sine and cosine.
        double longsn = (280.46646 + (t * 36000.76983 + t * t * 0.0003032)) % 360,
            manlysn = 357.52911 + t * (35999.05029 - 0.0001537 * t),
            orbitalsn = 0.016708634 - t * (0.000042037 + 0.0000001267 * t);
        double equsng = manlysn * Math.PI / 180;
        // A correction in degrees, summed over the first three multiples of the anomaly, that is
        // added to both the longitude and the anomaly.
        double suneq = Math.Sin(equsng) * (1.914602 - t * (0.004817 + 0.000014 * t)) +
            Math.Sin(2 * equsng) * (0.019993 - 0.000101 * t) + Math.Sin(3 * equsng) * 0.000289;
        double truelongsn = longsn + suneq;
        double truemanlysn = manlysn + suneq;
        double distsun = 1.000001018 * (1 - Math.Pow(orbitalsn, 2)) / (1 + orbitalsn * Math.Cos(truemanlysn * Math.PI / 180))
            * 149597870.7;
        dist.Text = "Sun Distance : " + Math.Round(distsun / Math.Pow(10, 6), 1) + " Million km";
        // The 125.04 - 1934.136t angle also adjusts the obliquity just below.
        double applongsn = truelongsn - 0.00569 - 0.00478 * Math.Sin((125.04 - 1934.136 * t) * Math.PI / 180);
        // for right ascention of sun 
        double obliquity = 23 + (26 + ((21.448 - t * (46.815 + t * (0.00059 - t * 0.001813))) / 60)) / 60 + 0.00256 *
            Math.Cos((125.04 - 1934.136 * t) * Math.PI / 180);
        double alphasun = Math.Atan2(Math.Cos(obliquity * Math.PI / 180) * Math.Sin(applongsn * Math.PI / 180),
            Math.Cos(applongsn * Math.PI / 180)) * 180 / Math.PI;
        // Atan2 returns -180..180, so negative results are moved into 0..360.
        if (alphasun < 0) { alphasun += 360; }
        // Dividing by 15 gives hours, since 360° equals 24 h.
        rtascnt.Text = "Right Ascention : " + Math.Round(alphasun, 2) + "°  (" + Math.Round(alphasun / 15, 2) + " hr)";

        //to calc declination of sun
        double decln = Math.Asin(Math.Sin(obliquity * Math.PI / 180) * Math.Sin(applongsn * Math.PI / 180)) * 180 / Math.PI;
        decl.Text = "Declination : " + Math.Round(decln, 2) + "°";

        //to calc Equation of time 
        double y = Math.Tan(obliquity / 2 * Math.PI / 180) * Math.Tan(obliquity / 2 * Math.PI / 180);
        // The bracket is in radians; * 180 / π gives degrees, and * 4 gives minutes, at 4 minutes
        // per degree.
        double equtime = (y * Math.Sin(2 * (longsn * Math.PI / 180)) -
            2 * orbitalsn * Math.Sin(manlysn * Math.PI / 180) + 4 * orbitalsn * y * Math.Sin(manlysn * Math.PI / 180) *
            Math.Cos(2 * (longsn * Math.PI / 180)) - 0.5 * y * y * Math.Sin(4 * (longsn * Math.PI / 180)) -
            1.25 * orbitalsn * orbitalsn * Math.Sin(2 * (manlysn * Math.PI / 180))) * 180 / Math.PI * 4;


        //to calc Hour Angle Sunrise
        double hrang = Math.Acos(Math.Cos(90.833 * Math.PI / 180) / (Math.Cos(lati * Math.PI / 180) * Math.Cos(decln * Math.PI / 180)) -
            Math.Tan(lati * Math.PI / 180) * Math.Tan(decln * Math.PI / 180)) * 180 / Math.PI;
        // All three values are fractions of a day. Example: longi 0, tz 0 and equtime 0 give 720 /
        // 1440 = 0.5, which is 12:00. Sunrise and sunset sit 4 minutes per degree of hrang either
        // side of noon.
        double solnoon = (720 - (4 * (longi)) - equtime + (tz * 60)) / 1440,
            sunrise = ((solnoon * 1440) - hrang * 4) / 1440,
            sunset = ((solnoon * 1440) + hrang * 4) / 1440;
        // Day length in minutes: 2 × hrang × 4.
        double daylen = 8 * hrang; //daylength
        // Solar time in minutes, corrected by 4 minutes per degree of longitude away from the zone
        // meridian 15 × tz.
        double solartime = loct * 60 + 4 * (longi - 15 * tz) + equtime;
        double hourangle;
        // Hour angle in degrees, which is 0 at solar noon: 720 minutes gives 720/4 - 180 = 0.
        if (solartime < 0) { hourangle = (solartime / 4) + 180; }
        else
        { hourangle = solartime / 4 - 180; }
        double solzenth = Math.Acos(Math.Sin(lati * Math.PI / 180) * Math.Sin(decln * Math.PI / 180) + 
            Math.Cos(lati * Math.PI / 180) * Math.Cos(decln * Math.PI / 180) * Math.Cos(hourangle * Math.PI / 180));
        double solzen = solzenth * 180 / Math.PI;
        // Elevation above the horizon, before refraction.
        double solatrn = 90 - solzen;
        double appsun = 0;

        //Solar Azimuth Angle
        double azimu2 = (Math.Acos((Math.Sin(lati * Math.PI / 180) * Math.Cos(solzenth) - Math.Sin(decln *
            Math.PI / 180)) / (Math.Cos(lati * Math.PI / 180) * Math.Sin(solzenth))) * 180 / Math.PI + 180) % 360;
        double azimu1 = Math.Acos((Math.Sin(lati * Math.PI / 180) * Math.Cos(solzenth) - Math.Sin(decln * Math.PI / 180)) /
            (Math.Cos(lati * Math.PI / 180) * Math.Sin(solzenth))) * (180 / Math.PI);
        azimu1 = (540 - azimu1) % 360;


        //Apparent or Actual sun angle include atmospheric refraction corrction
        if (solatrn > 85)
        { appsun = 0; }
        else if (solatrn > 5 && solatrn <= 85)
        { appsun = ((58.1 / Math.Tan(solatrn * Math.PI / 180)) - (0.07 / Math.Pow(Math.Tan(solatrn * Math.PI / 180), 3)) + 
                (0.000086 / Math.Pow(Math.Tan(solatrn * Math.PI / 180), 5))) / 3600; }
        else if (solatrn > -0.575 && solatrn <= 5)
        { appsun = (1735 + solatrn * (-518.2 + solatrn * (103.4 + solatrn * (-12.79 + solatrn * 0.711)))) / 3600; }
        else if (solatrn <= -0.575)
        { appsun = (-20.772 / Math.Tan(solatrn * Math.PI / 180)) / 3600; }
        // appsun comes from the elevation band: nothing above 85°, a tangent series from 5 to 85°,
        // a polynomial from -0.575 to 5°, and a tangent term below that; each gives arcseconds,
        // divided by 3600.
        double corsolatrn = appsun + solatrn;
        double azimu;
        if (hourangle > 0)
        { azimu = azimu2; }
        else
        { azimu = azimu1; }
        // output
        string srtime = Convert.ToString((int)(sunrise * 24)) + " : " + Convert.ToString((((int)(sunrise * 24 * 60)) % 60)) + " : " +
            Convert.ToString((((int)(sunrise * 24 * 3600)) % 60));
        // Times come from a fraction of a day: hours are int(f*24), minutes int(f*1440) % 60 and
        // seconds int(f*86400) % 60, without zero padding, so 0.25 shows as "6 : 0 : 0".
        srcell.Text = "Sun Rise    " + srtime;
        string noontime = Convert.ToString((int)(solnoon * 24)) + " : " + Convert.ToString((((int)(solnoon * 24 * 60)) % 60)) + " : " +
            Convert.ToString((((int)(solnoon * 24 * 3600)) % 60));
        nuncell.Text = "Solar Noon    " + noontime;
        string sstime = Convert.ToString((int)(sunset * 24)) + " : " + Convert.ToString((((int)(sunset * 24 * 60)) % 60)) + " : " +
            Convert.ToString((((int)(sunset * 24 * 3600)) % 60));
        stcell.Text = "Sun Set    " + sstime;
        // daylen is in minutes, so daylen/60 is hours; 725 minutes shows as "12 : 5 : 0".
        string lighttime = Convert.ToString((int)(daylen / 60)) + " : " + Convert.ToString((((int)((daylen / 60) * 60)) % 60)) +
            " : " + Convert.ToString((((int)((daylen / 60) * 3600)) % 60));
        dhrcell.Text = "Light Duration    " + lighttime;
        znthcell.Text = "Sun Zentih :  " + Math.Round(solzen, 2) + " °";
        altcell.Text = "Sun Altitude :  " + Math.Round(corsolatrn, 2) + " °";
        azmcell.Text = "Sun Direction:  " + Math.Round(azimu, 2) + " °";
        // Twilight takes the day length in hours with 18, 12 or 6 degrees. Dawns subtract its
        // result from sunrise and dusks add it to sunset, and * 24 turns the fraction into hours.
        double tw = (sunrise - Twilight(daylen / 60, 18, lati)) * 24; string astrdawn = Convert.ToString((int)tw) + " : " + Convert.ToString((((int)(tw * 60)) % 60)) + " : " + Convert.ToString((((int)(tw * 3600)) % 60));
        astrmcell.Text = "Astronomical Dawn  " + astrdawn;
        double twn = (sunrise - Twilight(daylen / 60, 12, lati)) * 24; string nautdawn = Convert.ToString((int)twn) + " : " + Convert.ToString((((int)(twn * 60)) % 60)) + " : " + Convert.ToString((((int)(twn * 3600)) % 60));
        nautmcell.Text = "Nuatical Dawn  " + nautdawn;
        double twc = (sunrise - Twilight(daylen / 60, 6, lati)) * 24; string cvldawn = Convert.ToString((int)twc) + " : " + Convert.ToString((((int)(twc * 60)) % 60)) + " : " + Convert.ToString((((int)(twc * 3600)) % 60));
        cvlmcell.Text = "Civil Dawn  " + cvldawn;
        double fwc = (sunset + Twilight(daylen / 60, 6, lati)) * 24; string cvldusk = Convert.ToString((int)fwc) + " : " + Convert.ToString((((int)(fwc * 60)) % 60)) + " : " + Convert.ToString((((int)(fwc * 3600)) % 60));
        cvlncell.Text = "Civil Dusk  " + cvldusk;
        double fwn = (sunset + Twilight(daylen / 60, 12, lati)) * 24; string nautdusk = Convert.ToString((int)fwn) + " : " + Convert.ToString((((int)(fwn * 60)) % 60)) + " : " + Convert.ToString((((int)(fwn * 3600)) % 60));
        nautncell.Text = "Nuatical Dusk  " + nautdusk;
        double fwa = (sunset + Twilight(daylen / 60, 18, lati)) * 24; string astrdusk = Convert.ToString((int)fwa) + " : " + Convert.ToString((((int)(fwa * 60)) % 60)) + " : " + Convert.ToString((((int)(fwa * 3600)) % 60));
        astrncell.Text = "Astronomical Dusk  " + astrdusk;
        var placemarks = default(IEnumerable<Placemark>);
        try
        {
            // A failing lookup shows an alert; the sun cells are already filled by then.
            placemarks = await Geocoding.GetPlacemarksAsync(lati, longi);
            var placemark = placemarks?.FirstOrDefault();
            if (placemark != null) {

                var countryName = $" {placemark.CountryName} ";
                var locality = $" {placemark.Locality}";
                ncity.Text = countryName + " , " + locality;
            }
            else {
                // An empty or null result shows the unrecognized text instead of a place.
                ncity.Text = "Your City : Unrecognized";
            }
            
        }
        catch (Exception e)
        {
            await DisplayAlert("Error", e.Message, "OK");
        }
    }
}
