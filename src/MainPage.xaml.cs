/*
 * Computes today's sunrise, solar noon, sunset and two extra times before sunrise and after sunset
 * for the device's current position, then appends them to labels on the page. The constructor
 * starts sunprm without awaiting it. That method asks for location permission, reads the position
 * and local clock into the fields, gets a day number from Jday and the sun's position from it, and
 * calls Twilight for the extra times. Nothing is shown if permission or location fails. A button
 * opens a Fullitems page modally.
 */
using System.Runtime.CompilerServices;
using Plugin.MauiMTAdmob.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace SunCalc;

public partial class MainPage : ContentPage
{
    /// <summary>
    /// Set only by sunprm: zone offset in hours, local clock time in decimal hours, the day number
    /// from Jday, and the position in degrees.
    /// </summary>
    double tz;
    double loct;
    double jd;
    double lati;
    double longi;
    public MainPage()
    {
        InitializeComponent();
        // Not awaited, so the page appears first and the labels fill in once location arrives.
        sunprm();

    }

    public static double Jday(int day, int month, int year, double tz, double lct)
    {
        if ((10000.0 * year + 100.0 * month + day) < -47120101)
        {
            Console.WriteLine("Warning: date too early for algorithm");
        }
        // January and February count as months 13 and 14 of the previous year, e.g. 1/2024 becomes
        // 13/2023.
        if (month <= 2)
        {
            month = month + 12;
            year -= 1;
        }
        // Gregorian leap-day count, e.g. 2023 gives 5 - 20 + 505 = 490.
        int c = year / 400 - year / 100 + year / 4;
        // Subtracting tz/24 and adding lct/24 moves local midnight to the exact instant in
        // universal time.
        return (365.0 * year + 1720996.5 + c + (int)(30.6001 * (month + 1)) + day) - tz / 24.0 + lct / 24.0;
    }

    private async void sunprm()
    {


        var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        if (status != PermissionStatus.Granted)
            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

        if (status != PermissionStatus.Granted)
            return;

        var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));
        Location location;
        // Location services switched off, or any other failure of the lookup, also leaves the
        // labels unchanged.
        try { location = await Geolocation.Default.GetLocationAsync(request); }
        catch (Exception) { return; }
        if (location == null)
            return;

        lati = location.Latitude;
        longi = location.Longitude;

        DateTime currentTime = DateTime.Now;
        double hour = currentTime.Hour / 1.0;
        double minutes = currentTime.Minute / 60.0;
        double seconds = currentTime.Second / 3600.0;
        DateTimeOffset now = new DateTimeOffset(DateTime.Now);
        tz = now.Offset.TotalHours;
        // Decimal hours, e.g. 14:30:36 gives 14 + 0.5 + 0.01 = 14.51.
        loct = hour + minutes + seconds;

        jd = Jday(currentTime.Day, currentTime.Month, currentTime.Year, tz, loct);
        // Centuries of 36525 days counted from day 2451545.
        double jc = (jd - 2451545) / 36525.0;


        double ml = 280.46646 + (jc * 36000.76983 + jc * jc * 0.0003032);
        ml = ml % 360;
        double meananom = 357.52911 + jc * (35999.05029 - 0.0001537 * jc);

        double eccentricity = 0.016708634 - jc * (0.000042037 + 0.0000001267 * jc);
        double mx = meananom * Math.PI / 180;
        double seqcent = (Math.Sin(mx) * (1.914602 - jc * (0.004817 + 0.000014 * jc)))
            + (Math.Sin(2 * mx) * (0.019993 - 0.000101 * jc))
            + (Math.Sin(3 * mx) * 0.000289);

        double sunlong = ml + seqcent - 0.00569 - 0.00478 * Math.Sin((125.04 - 1934.136 * jc) * Math.PI / 180);
        double obliquity = 23.0 + (26.0 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813))) / 60.0)) / 60.0
            + 0.00256 * Math.Cos((125.04 - 1934.136 * jc) * Math.PI / 180);

        double declinationrad = Math.Asin(Math.Sin(obliquity * Math.PI / 180) * Math.Sin(sunlong * Math.PI / 180));
        double declination = declinationrad * 180 / Math.PI;

        double halfobliquity = obliquity / 2;

        // Squared tangent of half the obliquity, a factor used in the time correction below.
        double y = Math.Tan(halfobliquity * Math.PI / 180) * Math.Tan(halfobliquity * Math.PI / 180);

        double eq = (y * Math.Sin(2 * ml * Math.PI / 180)) - (2 * eccentricity * Math.Sin(meananom * Math.PI / 180)) + (4 * eccentricity * y * Math.Sin(meananom * Math.PI / 180) * Math.Cos(2 * ml * Math.PI / 180)) - (0.5 * y * y * Math.Sin(4 * ml * Math.PI / 180)) - (1.25 * eccentricity * eccentricity * Math.Sin(2 * meananom * Math.PI / 180));
        // Radians to degrees, then 4 minutes per degree, so eq is in minutes.
        eq *= 180 / Math.PI * 4;

        double sunangle = Math.Acos(Math.Cos(1.58533492) / (Math.Cos(lati * Math.PI / 180) * Math.Cos(declination * Math.PI / 180)) - Math.Tan(lati * Math.PI / 180)* Math.Tan(declination * Math.PI / 180) ) * 180 / Math.PI;
        // Fraction of the local day; e.g. longi 15, tz 1, eq 0 gives (720 - 60 + 60) / 1440 = 0.5,
        // noon at 12:00.
        double noon = (720 - (4 * longi) - eq + tz * 60) / 1440;
        double sunrise = (noon * 1440 - sunangle * 4) / 1440;
        double sunset = (noon * 1440 + sunangle * 4) / 1440;
        // Hours between sunrise and sunset: twice the angle at 4 minutes per degree, e.g. 90 gives
        // 12.
        Double stime = 8 * sunangle / 60;


        sunrise *= 24;
        sunset *= 24;
        noon *= 24;


        // Appends to the label's existing text, truncating each field, e.g. 6.5125 shows as 6 : 30
        // : 45.
        sr.Text = sr.Text + ((int)sunrise).ToString() + " : " + ((int)((sunrise * 60) % 60)).ToString() + " : " + ((int)((sunrise * 3600) % 60)).ToString();
        sn.Text = sn.Text + ((int)noon).ToString() + " : " + ((int)((noon * 60) % 60)).ToString() + " : " + ((int)((noon * 3600) % 60)).ToString();
          ss.Text = ss.Text + ((int)sunset).ToString() + " : " + ((int)((sunset * 60) % 60)).ToString() + " : " + ((int)((sunset * 3600) % 60)).ToString();
        // Twilight returns a fraction of a day, so it is scaled by 24 to hours; these labels show
        // only hours and minutes.
        Double ghrfs4 = sunrise - 24 * (Twilight(stime, 4, lati));
        Double ghrfs6 = sunrise - 24 * (Twilight(stime, -6, lati));
        ghs.Text = $"{ghs.Text} {(int)ghrfs4} : {((int)(ghrfs4 * 60 % 60))}   ---   {(int)ghrfs6} : {((int)(ghrfs6 * 60 % 60))}";

        Double ghsfs6 = sunset +  24 * Twilight(stime, -6, lati);
        Double ghsfs4 = sunset +  24 * Twilight(stime, 4, lati);
        ghs2.Text = $"{ghs2.Text} {(int)ghsfs6} : {((int)(ghsfs6 * 60 % 60))}   ---   {(int)ghsfs4} : {((int)(ghsfs4 * 60 % 60))}";

    }
    private void Button_Clicked(object sender, EventArgs e)
    {
        Navigation.PushModalAsync(new Fullitems());
    }
    public double Twilight(double d, double alt, double lati)
    {

        // Share of the day that is lit.
        double hr = d / 24;
        double men = 1 - Math.Cos(hr * Math.PI);

        double mun = Math.Tan(alt * Math.PI / 180) / Math.Cos(lati * Math.PI / 180);

        double lk = men + mun;
        // Clamping to 0..2 keeps 1 - lk within -1..1, so Math.Acos stays defined; lk = 2 returns
        // 0.5 * (1 - hr).
        if (lk < 0)
        {
            lk = 0;
        }
        else if (lk > 2)
        {
            lk = 2;
        }

        return 0.5 * (((Math.Acos(1 - lk)) / Math.PI) - hr);
    }

}
