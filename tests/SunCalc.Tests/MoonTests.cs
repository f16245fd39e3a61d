using SunCalc.Device;
using Xunit;
using static SunCalc.Tests.PageExtensions;

namespace SunCalc.Tests;

/// <summary>
/// The moon, planet and general jobs at 21 June 2026 10:00 Asia/Kolkata (04:30 UT), New Delhi.
/// Almanac figures: new moon 15 June 02:54 UT, first quarter 21 June 21:56 UT, full moon 29 June
/// 23:57 UT (30 June 05:27 local); at the instant the moon is 6.07 days old, 42.6 % lit and
/// 384 200 km away; at New Delhi it rises at 11:48 and sets at 00:09 the next day (local), crossing
/// the meridian at 18:02. The perigee (357 200 km) is on 15 June; the Moon's distance stays within
/// 356 000 - 407 000 km and its mean orbital speed is 1.022 km/s, fastest at perigee.
/// </summary>
[Collection("web")]
public class MoonTests(WebPages web)
{
    static double[] Values(object[][] data) => data.Select(point => Number(point[1].ToString())).ToArray();

    [Fact]
    public async Task MoonCalculatorForTheInstant()
    {
        var tab = await web.FromMenu("Moon Calculator");
        Assert.InRange(Number(await tab.Value("illumi")), 41.5, 43.5);
        Assert.InRange(Number(await tab.Value("age")), 5.8, 6.35);
        Assert.InRange(Number(await tab.Value("dist")), 383700, 384700);
        Assert.InRange(Hours(await tab.Value("mr")), 11 + 40 / 60.0, 11 + 56 / 60.0);
        Assert.InRange(Hours(await tab.Value("ms")), 0, 17 / 60.0);
        Assert.EndsWith("Next Day", await tab.Value("ms"));

        // At latitude 80 on 26 June the Moon (declination -24) stays below the horizon all day.
        await tab.Type("lati", 80);
        await tab.Type("d", 26);
        Assert.Equal("NaN : NaN", await tab.Value("mr"));
        Assert.Equal("NaN : NaN", await tab.Value("ms"));
    }

    [Fact]
    public async Task MoonVersusSunOverTheDay()
    {
        var tab = await web.FromMenu("Moon Vs Sun");
        var moon = await tab.Series("myfirstchart", 0);
        var sun = await tab.Series("myfirstchart", 1);
        // The sun culminates at 12:22 local, 84.8 high (90 - 28.61 + 23.44).
        var top = sun.MaxBy(point => Number(point[1].ToString()));
        Assert.InRange(Number(top[1].ToString()), 83.5, 85.0);
        Assert.InRange(Hours(top[0].ToString()), 12, 12 + 45 / 60.0);
        // The moon's altitude turns positive at moonrise, 11:48.
        var rise = moon.Zip(moon.Skip(1)).First(pair => Number(pair.First[1].ToString()) < 0 && Number(pair.Second[1].ToString()) >= 0);
        Assert.InRange(Hours(rise.Second[0].ToString()), 11 + 35 / 60.0, 12);
    }

    [Fact]
    public async Task NewAndFullMoonAroundTheInstant()
    {
        var tab = await web.FromMenu("New/Full Moon");
        var full = await tab.Text("fullm");
        var fresh = await tab.Text("newm");
        // Local dates and times: 30 June 05:27 and 15 June 08:24, within the hour.
        Assert.Contains("6/30/2026", full);
        Assert.InRange(Hours(full.Split('(')[1]), 4.5, 6.5);
        Assert.Contains("6/15/2026", fresh);
        Assert.InRange(Hours(fresh.Split('(')[1]), 7.4, 9.4);
    }

    [Fact]
    public async Task IlluminationTodayAndTheMonth()
    {
        var tab = await web.FromMenu("Illumination");
        // At 18:00 UT on 21 June, four hours before first quarter: 48.4 % lit.
        Assert.InRange(Number(await tab.Value("illumtxt")), 47.5, 49.5);
        var data = await tab.Series("grf");
        var values = Values(data);
        Assert.InRange(values.Min(), 0, 1);
        Assert.InRange(values.Max(), 99.5, 100);
        Assert.Contains(data[Array.IndexOf(values, values.Min())][0].ToString(), new[] { "6/14/2026", "6/15/2026" });
        Assert.Equal("6/29/2026", data[Array.IndexOf(values, values.Max())][0].ToString());
    }

    [Fact]
    public async Task MoonDistanceTodayTheYearAndTheMonth()
    {
        var tab = await web.FromMenu("Distance", moon: true);
        // 21 June 0h UT: 383 095 km.
        Assert.InRange(Number(await tab.Value("tddist")), 382600, 383600);
        var year = Values(await tab.Series("grf2"));
        Assert.Equal(366, year.Length);
        Assert.All(year, km => Assert.InRange(km, 356, 407));
        Assert.InRange(year.Min(), 356, 358);
        // 14 January 0h UT, near apogee: 405 419 km.
        Assert.InRange(year[13], 405.38, 405.46);

        await tab.Type("mo", 7);
        var july = await tab.Series("grf");
        Assert.Equal("7/1/2026", july[0][0].ToString());
        Assert.All(Values(july), km => Assert.InRange(km, 356, 407));
    }

    [Fact]
    public async Task MoonVelocityMonthYearAndMean()
    {
        var tab = await web.FromMenu("Velocity");
        var month = await tab.Series("grf");
        var values = Values(month);
        Assert.All(values, speed => Assert.InRange(speed, 960, 1090));
        Assert.Equal("6/15/2026", month[Array.IndexOf(values, values.Max())][0].ToString());
        Assert.Equal(366, (await tab.Series("grf2")).Length);
        Assert.All(Values(await tab.Series("grf2", 1)), mean => Assert.Equal(1022, mean));
    }

    [Fact]
    public async Task PlanetPositionAndRiseSet()
    {
        // Jupiter at the instant: RA 8.02 h, Dec +20.96, in the east (azimuth 81.1) 30.2 high,
        // rising 07:33 and setting 21:14 local. The page takes its zone from the device clock.
        var tab = await web.FromMenu("Planets");
        await tab.SelectAsync("#planets", "Jupiter");
        Assert.Equal("5.5", await tab.Value("tzn"));
        Assert.InRange(Number(await tab.Text("racell2")), 7.95, 8.08);
        Assert.InRange(Number(await tab.Text("deccell")), 20.7, 21.2);
        Assert.InRange(Number(await tab.Text("azcell")), 79.6, 82.6);
        Assert.InRange(Number(await tab.Text("altcell")), 29.2, 31.2);
        Assert.InRange(Hours(await tab.Text("prs")), 7 + 25 / 60.0, 7 + 41 / 60.0);
        Assert.InRange(Hours(await tab.Text("pst")), 21 + 6 / 60.0, 21 + 22 / 60.0);

        // At latitude 80 Jupiter never sets: there is no rise or set time.
        await tab.Type("lati", 80);
        Assert.Equal("NaN : NaN", await tab.Text("prs"));
        Assert.Equal("NaN : NaN", await tab.Text("pst"));
    }

    [Fact]
    public void WeatherShowsItsWebPage()
    {
        Assert.IsType<Weather>(web.Open("MSN Weather"));
        Assert.Contains("web view: https://www.msn.com/en-us/weather", web.Device.Screen());
    }

    [Fact]
    public async Task EclipsesOfTheYearAndTheirTimes()
    {
        // 2026: annular solar eclipse 17 February, total lunar eclipse 3 March (greatest at
        // 11:34 UT), total solar eclipse 12 August, partial lunar eclipse 28 August.
        var tab = await web.FromMenu("Eclipses");
        await tab.Type("y", 2026);
        var rows = await tab.EvaluateExpressionAsync<string[]>(
            "Array.from(document.querySelectorAll('#myTable tr')).map(r => r.innerText.replace(/\\s+/g, ' ').trim())");
        foreach (var row in new[] { "2/17/2026 Solar", "3/3/2026 Lunar", "8/12/2026 Solar", "8/28/2026 Lunar" })
            Assert.Contains(row, rows);

        await tab.EvaluateExpressionAsync("document.getElementById('tmdt').value = '2026-03-03'");
        await tab.SelectAsync("#ecl", "Lunar");
        await tab.ClickAsync("button[onclick='analyse();']");
        var times = await tab.EvaluateExpressionAsync<string[]>(
            "Array.from(document.querySelectorAll('#tb tr')).slice(1).map(r => r.innerText.replace(/\\s+/g, ' '))");
        // The page flags the hours when the Moon is within 1.5 degrees of opposition: the deepest
        // ('full') rows lie around greatest eclipse, 11:34 UT on 3 March.
        var full = times.Where(row => row.EndsWith("3/3/2026 full")).Select(Hours).ToArray();
        Assert.NotEmpty(full);
        Assert.All(full, time => Assert.InRange(time, 10, 13));

        // The annular eclipse of 2 October 2024 (greatest at 18:45 UT), from the first of the
        // month: the analysis runs over 30 September to 2 October.
        await tab.EvaluateExpressionAsync("document.getElementById('tmdt').value = '2024-10-01'");
        await tab.SelectAsync("#ecl", "Solar");
        await tab.ClickAsync("button[onclick='analyse();']");
        times = await tab.EvaluateExpressionAsync<string[]>(
            "Array.from(document.querySelectorAll('#tb tr')).slice(1).map(r => r.innerText.replace(/\\s+/g, ' '))");
        Assert.NotEmpty(times);
        Assert.All(times, row => Assert.Contains(" 10/2/2024 ", row));

        // With dates written day first, the date box still gets the year's last eclipse.
        await tab.Client.SendAsync("Emulation.setLocaleOverride", new Dictionary<string, string> { ["locale"] = "en-GB" });
        await tab.Type("y", 2026);
        Assert.Contains("28/08/2026", await tab.Text("myTable"));
        Assert.Equal("2026-08-28", await tab.Value("tmdt"));
    }

    [Fact]
    public async Task ValuesOnMapAtThePinnedPlace()
    {
        var tab = await web.FromMenu("Values on Map");
        var box = await (await tab.QuerySelectorAsync("#myMap")).BoundingBoxAsync();
        var pin = await (await tab.QuerySelectorAsync(".pushpin")).BoundingBoxAsync();
        double X(double lon) => (double)box.X + (lon + 180) / 360 * (double)box.Width;
        double Y(double lat) => (double)box.Y + (90 - lat) / 180 * (double)box.Height;
        await tab.Mouse.MoveAsync((decimal)pin.X + 5, (decimal)pin.Y + 5);
        await tab.Mouse.DownAsync();
        await tab.Mouse.MoveAsync((decimal)X(WebPages.Lon), (decimal)Y(WebPages.Lat), new PuppeteerSharp.Input.MoveOptions { Steps = 5 });
        await tab.Mouse.UpAsync();

        // New Delhi on 21 June in UT: sunrise 23:54 (of the 20th), solar noon 06:53, sunset 13:52;
        // moonrise 06:19, meridian passage 12:33, moonset 18:39. The pin lands within a pixel
        // (half a degree, two minutes).
        foreach (var (id, time) in new[] { ("sr", 23.9), ("sn", 6.88), ("st", 13.87), ("mr", 6.32), ("pm", 12.54), ("ms", 18.65) })
        {
            var text = await tab.Text(id);
            Assert.EndsWith("UTC", text);
            Assert.InRange(Hours(text), time - 0.15, time + 0.15);
        }
    }
}
