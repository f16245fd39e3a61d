using Xunit;

namespace SunCalc.Tests;

[Collection("web")]
public class DayNightMapTests(WebPages web)
{
    // The sun is overhead on the equator at the March equinox (20 March 2024 03:06 UT); at 12:00 UT
    // the equation of time is about -7.5 min, so apparent noon is at longitude +1.9. At the June
    // solstice (20 June 2024 20:51 UT) its declination is +23.44, and the Arctic (north of 66.56)
    // has the midnight sun.
    [Fact]
    public async Task MapShadesTheNightSideAndMarksTheOverheadPoint()
    {
        var tab = await web.FromMenu("Day/night map");
        async Task Draw(int day, int month)
        {
            foreach (var (id, value) in new[] { ("dy", day), ("mo", month), ("yr", 2024), ("hour", 12), ("mint", 0), ("tzn", 0) })
                await tab.Type(id, value);
            await tab.ClickAsync("button");
        }
        // The map's pixel just south-east of a latitude and longitude: lit is sky blue, night is dark
        // blue, the overhead mark red.
        Task<bool> Lit(double lat, double lon) => tab.EvaluateExpressionAsync<bool>(
            $"document.getElementById('map').getContext('2d').getImageData({(lon + 180) * 2 + 1}, {(90 - lat) * 2 + 1}, 1, 1).data[2] > 150");

        await Draw(20, 3);
        var overhead = (await tab.Text("ovh")).Split(" at ")[1].Split(',').Select(PageExtensions.Number).ToArray();
        Assert.InRange(overhead[0], -0.5, 0.5);
        Assert.InRange(overhead[1], 1.0, 3.0);
        Assert.True(await Lit(0, -10));
        Assert.False(await Lit(0, 179));

        await Draw(21, 6);
        overhead = (await tab.Text("ovh")).Split(" at ")[1].Split(',').Select(PageExtensions.Number).ToArray();
        Assert.InRange(overhead[0], 23.3, 23.5);
        for (var lon = -170; lon <= 170; lon += 20)
            Assert.True(await Lit(70, lon));
    }
}
