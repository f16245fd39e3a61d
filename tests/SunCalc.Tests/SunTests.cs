using System.Globalization;
using System.Reflection;
using SunCalc.Device;
using Xunit;
using Page = Microsoft.Maui.Controls.Page;
using static SunCalc.Tests.PageExtensions;

namespace SunCalc.Tests;

/// <summary>
/// The sun jobs at 21 June 2026 10:00 Asia/Kolkata, New Delhi. Almanac figures for that day: the
/// June solstice is at 08:24 UT, so the declination is +23.44 (the obliquity) and the right
/// ascension just under 6 h (90 degrees); the Earth is 152.0 million km from the Sun, near aphelion
/// (6 July, 152.1 million km); the equation of time is -1.7 min; New Delhi's sunrise is 05:23 and
/// sunset 19:21 local (13 h 58 min of daylight), at azimuths of 62.5 and 297.5 degrees.
/// </summary>
[Collection("web")]
public class SunTests(WebPages web)
{
    /// <summary>
    /// The chart's value for 21 June (categories are the page's dates in en-US).
    /// </summary>
    static async Task<double> OnJune21(PuppeteerSharp.IPage tab, string chart, int series = 0)
    {
        var data = await tab.Series(chart, series);
        Assert.Equal(366, data.Length);
        return Number(data.Single(point => point[0].ToString() == "6/21/2026")[1].ToString());
    }

    [Fact]
    public async Task SunglobalGivesTheDaysValuesForItsInputs()
    {
        // The pages write latitude and longitude with InvariantCulture, so a comma culture does
        // not turn them into "28,6139".
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Page page;
        try { page = web.Open("Sun Values Anywhere"); }
        finally { CultureInfo.CurrentCulture = culture; }
        var tab = await web.Show(page);
        Assert.Equal("28.6139", await tab.Value("lati"));
        Assert.Equal("77.209", await tab.Value("longi"));

        foreach (var (id, value) in new[] { ("dy", 21), ("mo", 6), ("yr", 2026), ("hour", 10), ("mint", 0) })
            await tab.Type(id, value);
        await tab.ClickAsync("input[value='Click for values']");

        Assert.InRange(Hours(await tab.Text("srtxt")), 5 + 20 / 60.0, 5 + 26 / 60.0);
        Assert.InRange(Hours(await tab.Text("nun")), 12 + 20 / 60.0, 12 + 25 / 60.0);
        Assert.InRange(Hours(await tab.Text("stxt")), 19 + 18 / 60.0, 19 + 24 / 60.0);
        Assert.InRange(Number(await tab.Text("decl")), 23.40, 23.45);
        Assert.InRange(Number(await tab.Text("dist")), 151.9e6, 152.1e6);
        Assert.InRange(Hours(await tab.Text("dayln")), 13 + 54 / 60.0, 14 + 1 / 60.0);
    }

    [Fact]
    public async Task DeclinationChartAndToday()
    {
        var tab = await web.FromMenu("Declination");
        Assert.InRange(Number(await tab.Value("dst")), 23.42, 23.45);
        Assert.InRange(await OnJune21(tab, "grf"), 23.42, 23.45);
    }

    [Fact]
    public async Task DistanceChartAndToday()
    {
        var tab = await web.FromMenu("Distance");
        Assert.InRange(Number(await tab.Value("dst")), 151.95, 152.1);
        Assert.InRange(await OnJune21(tab, "grf"), 151.95, 152.1);
        // Aphelion, the year's largest distance, falls in early July at about 152.1 million km.
        var data = await tab.Series("grf");
        var far = data.MaxBy(point => Number(point[1].ToString()));
        Assert.StartsWith("7/", far[0].ToString());
        Assert.InRange(Number(far[1].ToString()), 152.0, 152.15);
    }

    [Fact]
    public async Task RightAscensionChartAndToday()
    {
        var tab = await web.FromMenu("Right Ascension");
        Assert.InRange(Number(await tab.Value("rtc")), 89.5, 90.0);
        Assert.InRange(await OnJune21(tab, "grf"), 89.3, 90.0);
    }

    [Fact]
    public async Task EquationOfTimeChart()
    {
        var tab = await web.FromMenu("Eq Of Time");
        Assert.InRange(await OnJune21(tab, "chart"), -2.0, -1.4);
    }

    [Fact]
    public async Task DayLengthTodayAndThePolarBranch()
    {
        var tab = await web.FromMenu("dayLength");
        Assert.InRange(Hours(await tab.Value("lthr")), 13 + 54 / 60.0, 14 + 1 / 60.0);
        Assert.InRange(await OnJune21(tab, "container"), 13.9, 14.02);

        // At 70 N the sun does not set in June and does not rise in December.
        await tab.Type("latt", 70);
        Assert.Equal(24, await OnJune21(tab, "container"), 2);
        var data = await tab.Series("container");
        Assert.Equal(0, Number(data.Single(point => point[0].ToString() == "12/21/2026")[1].ToString()), 2);
    }

    [Theory]
    [InlineData("SunRise", 5 + 23 / 60.0, 62.5)]
    [InlineData("SunSet", 19 + 21 / 60.0, 297.5)]
    public async Task RiseAndSetChartsOverTheYear(string button, double time, double azimuth)
    {
        var tab = await web.FromMenu(button);
        Assert.InRange(await OnJune21(tab, "gpht"), time - 3 / 60.0, time + 3 / 60.0);
        Assert.InRange(await OnJune21(tab, "gph"), azimuth - 1, azimuth + 1);
    }

    [Fact]
    public async Task RiseSetTimeAndAngleForTheDate()
    {
        var tab = await web.FromMenu("Rise/Set Time/Angle");
        Assert.InRange(Number(await tab.Text("Anglesr")), 61.5, 63.5);
        Assert.InRange(Hours((await tab.Text("tmsr")).Trim('(', ')', ' ')), 5 + 20 / 60.0, 5 + 26 / 60.0);

        await tab.ClickAsync(".slider");
        Assert.InRange(Number(await tab.Text("Anglesr")), 296.5, 298.5);
        Assert.InRange(Hours((await tab.Text("tmsr")).Trim('(', ')', ' ')), 19 + 18 / 60.0, 19 + 24 / 60.0);
    }

    [Fact]
    public async Task OverheadDirectionAndTheNightDial()
    {
        // From the spherical triangle: with hour angle -35.7 (local apparent time 09:37) the sun
        // stands 57.6 high, almost due east (azimuth 90.8).
        var tab = await web.FromMenu("Sun Overhead Direction");
        Assert.InRange(double.Parse(await tab.Value("alt"), CultureInfo.InvariantCulture), 57.0, 58.2);
        Assert.InRange(double.Parse(await tab.Value("azm"), CultureInfo.InvariantCulture), 90.0, 91.6);

        // At 23:00 the sun is down: the dial is greyed.
        Task<int[]> Pixel() => tab.EvaluateExpressionAsync<int[]>(
            "Array.from(document.getElementById('cnv2').getContext('2d').getImageData(300, 220, 1, 1).data)");
        Assert.NotEqual(new[] { 128, 128, 128, 255 }, await Pixel());
        await tab.Type("hour", 23);
        Assert.True(double.Parse(await tab.Value("alt"), CultureInfo.InvariantCulture) < 0);
        Assert.Equal(new[] { 128, 128, 128, 255 }, await Pixel());

        // The sun stands on the dial (centre 250, 250; north up, east right; the horizon at
        // radius 90) at its bearing, 90 - elevation from the centre: in the south-east at
        // latitude 50 at 10:00, in the north-west, low, at 19:00.
        await tab.EvaluateExpressionAsync(@"const fillText = CanvasRenderingContext2D.prototype.fillText;
            CanvasRenderingContext2D.prototype.fillText = function (text, x, y) {
                if (text == '☀️') { window.sun = [x, y]; }
                return fillText.apply(this, arguments);
            }");
        foreach (var (lat, hour) in new[] { (50, 10), (28.6139, 19) })
        {
            await tab.Type("lati", lat.ToString(CultureInfo.InvariantCulture));
            await tab.Type("hour", hour);
            var azimuth = double.Parse(await tab.Value("azm"), CultureInfo.InvariantCulture) * Math.PI / 180;
            var distance = 90 - double.Parse(await tab.Value("alt"), CultureInfo.InvariantCulture);
            var sun = await tab.EvaluateExpressionAsync<double[]>("window.sun");
            Assert.Equal(250 + distance * Math.Sin(azimuth), sun[0], 0.5);
            Assert.Equal(250 - distance * Math.Cos(azimuth), sun[1], 0.5);
        }
    }

    [Fact]
    public async Task SunPathPinsAndTheNowPin()
    {
        var tab = await web.FromMenu("Sun Path");
        Task<double[][]> Pins() => tab.EvaluateExpressionAsync<double[][]>(
            "Array.from(document.querySelectorAll('.pushpin')).map(p => [p.offsetLeft + 5, p.offsetTop + 5, p.textContent == 'Now' ? 1 : 0])");
        var pins = await Pins();
        var width = await tab.EvaluateExpressionAsync<double>("document.getElementById('myMap').clientWidth");
        double Lat(double[] pin) => 90 - pin[1] / (width / 2) * 180;
        double Lon(double[] pin) => pin[0] / width * 360 - 180;

        // One pin a quarter hour from 0 to 24 h UT, along the declination.
        Assert.Equal(97, pins.Count(pin => pin[2] == 0));
        Assert.All(pins, pin => Assert.InRange(Lat(pin), 23.0, 23.9));
        // Now, 04:30 UT, the sun is overhead at longitude 180 - 15 x 4.5 = 112.5 (112.9 with the
        // equation of time).
        Assert.InRange(Lon(pins.Single(pin => pin[2] == 1)), 111.5, 113.5);

        await tab.ClickAsync(".pushpin[title='Now']");
        var coords = (await tab.Text("loccoord")).Split(',').Select(Number).ToArray();
        Assert.InRange(coords[0], 23.4, 23.45);
        Assert.InRange(coords[1], 112, 113);

        // In Los Angeles it is 21:30 on 20 June, 28.5 h after midnight less the zone's -7 h.
        await tab.EmulateTimezoneAsync("America/Los_Angeles");
        await tab.ClickAsync("button");
        pins = await Pins();
        Assert.InRange(Lon(pins.Single(pin => pin[2] == 1)), 111.5, 113.5);
    }

    [Fact]
    public async Task AnalemmaShowsItsTextAndTheRemoteChart()
    {
        var tab = await web.FromMenu("Analemma");
        Assert.Contains("figure eight", await tab.EvaluateExpressionAsync<string>("document.body.innerText"));
        Assert.Contains("Analemma-graph", await tab.EvaluateExpressionAsync<string>("document.querySelector('iframe').src"));
    }

    /// <summary>
    /// Starts the device at latitude 0 on the meridian of the machine's time zone. There, on any
    /// date, solar noon is 12:00 less the equation of time (-14 to +16.5 min), the day to zenith
    /// 90.833 lasts 12 h 07 min, and sunrise and sunset lie half of it either side of noon.
    /// </summary>
    static AndroidDevice StartOnZoneMeridian()
    {
        var zone = new DateTimeOffset(DateTime.Now).Offset.TotalHours;
        var device = new AndroidDevice { Position = new Location(0, 15 * zone) };
        device.Start();
        return device;
    }

    static void AssertSunTimes(string rise, string noon, string set)
    {
        var (sunrise, solarNoon, sunset) = (Hours(rise), Hours(noon), Hours(set));
        Assert.InRange(solarNoon, 11 + 43 / 60.0, 12 + 15 / 60.0);
        Assert.InRange(sunset - sunrise, 12 + 6 / 60.0, 12 + 8 / 60.0);
        Assert.Equal(solarNoon, (sunrise + sunset) / 2, 1 / 60.0);
    }

    [Fact]
    public void SunTodayFromTheDevicePosition()
    {
        var main = (MainPage)StartOnZoneMeridian().TopPage;
        string Text(string name) => main.FindByName<Entry>(name).Text;
        AssertSunTimes(Text("sr"), Text("sn"), Text("ss"));
        // The golden hours run from the sun 4 degrees below the horizon to 6 above it, so they
        // hold sunrise and sunset.
        var morning = Text("ghs").Split("---").Select(Hours).ToArray();
        var evening = Text("ghs2").Split("---").Select(Hours).ToArray();
        Assert.InRange(Hours(Text("sr")), morning[0], morning[1]);
        Assert.InRange(Hours(Text("ss")), evening[0], evening[1]);
    }

    [Fact]
    public void ValuesForYourLocationAndItsCity()
    {
        var device = StartOnZoneMeridian();
        device.Tap(1);
        device.Tap(1);
        var local = (Sunlocal)device.TopPage;
        string Text(string name) => local.FindByName<TextCell>(name).Text;
        AssertSunTimes(Text("srcell"), Text("nuncell"), Text("stcell"));
        Assert.InRange(Number(Text("dist")), 147.0, 152.2);
        Assert.InRange(Number(Text("decl")), -23.45, 23.45);
        // The almanac's low-precision sun (good to 0.01 degree) now: its right ascension moves
        // about a degree a day.
        var n = (DateTime.UtcNow - new DateTime(2000, 1, 1, 12, 0, 0, DateTimeKind.Utc)).TotalDays;
        var g = (357.528 + 0.9856003 * n) * Math.PI / 180;
        var lambda = (280.460 + 0.9856474 * n + 1.915 * Math.Sin(g) + 0.020 * Math.Sin(2 * g)) * Math.PI / 180;
        var epsilon = (23.439 - 0.0000004 * n) * Math.PI / 180;
        var ra = Math.Atan2(Math.Cos(epsilon) * Math.Sin(lambda), Math.Cos(lambda)) * 180 / Math.PI;
        Assert.InRange((Number(Text("rtascnt")) - ra + 540) % 360 - 180, -0.1, 0.1);

        var delhi = (Sunlocal)web.Open("Values For Your Location");
        var city = delhi.FindByName<TextCell>("ncity").Text;
        Assert.Contains("India", city);
        Assert.Contains("New Delhi", city);
    }

    [Fact]
    public void TwilightOffsets()
    {
        var device = new AndroidDevice();
        device.Start();
        var main = (MainPage)device.TopPage;
        device.Tap(1);
        device.Tap(1);
        var local = (Sunlocal)device.TopPage;
        foreach (var twilight in new Func<double, double, double, double>[] { main.Twilight, local.Twilight })
        {
            // At the equator with a 12 h day the sun sinks 15 degrees an hour, so 6 degrees take
            // 24 min.
            Assert.Equal(0.0168, twilight(12, 6, 0), 3);
            // Where the day lasts 24 h the offset is clamped to nothing.
            Assert.Equal(0, twilight(24, 6, 80), 6);
            Assert.Equal(0, twilight(12, 0, 0), 6);
        }
    }

    [Fact]
    public void LocationGateAsksAgainAndOpensNothing()
    {
        var device = new AndroidDevice();
        device.Start();
        device.Tap(1);
        var output = Console.Out;
        var shown = new StringWriter();
        Console.SetOut(shown);
        try { device.Tap(device.Buttons.FindIndex(b => b.Text == "Moon Calculator") + 1); }
        finally { Console.SetOut(output); }
        Assert.Contains("alert: Getting Location: Refreshing Your Location. Click Again [OK]", shown.ToString());
        Assert.IsType<Fullitems>(device.TopPage);
    }

    /// <summary>
    /// The lookup of a phone whose location services are switched off.
    /// </summary>
    public class LocationOff : DispatchProxy
    {
        protected override object Invoke(MethodInfo method, object[] args) =>
            Task.FromException<Location>(new FeatureNotEnabledException("Location services are not enabled on device."));
    }

    [Fact]
    public void LocationServicesOffLeaveThePagesEmpty()
    {
        var setDefault = typeof(Geolocation).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic);
        var fix = Geolocation.Default;
        var output = Console.Out;
        var shown = new StringWriter();
        setDefault.Invoke(null, new object[] { DispatchProxy.Create<IGeolocation, LocationOff>() });
        Console.SetOut(shown);
        try
        {
            var device = new AndroidDevice { Position = new Location(WebPages.Lat, WebPages.Lon) };
            device.Start();
            Assert.Equal("Sun Rise", ((MainPage)device.TopPage).FindByName<Entry>("sr").Text.Trim());
            device.Tap(1);
            device.Tap(1);
            Assert.Null(((Sunlocal)device.TopPage).FindByName<TextCell>("srcell").Text);
            device.Back();
            device.Tap(device.Buttons.FindIndex(b => b.Text == "Moon Calculator") + 1);
            Assert.IsType<Fullitems>(device.TopPage);
        }
        finally
        {
            Console.SetOut(output);
            setDefault.Invoke(null, new object[] { fix });
        }
        Assert.DoesNotContain("unhandled:", shown.ToString());
        Assert.Contains("alert: Getting Location: Refreshing Your Location. Click Again [OK]", shown.ToString());
    }
}
