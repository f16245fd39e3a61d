using SunCalc.Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SunCalc.Tests;

public class StartTests
{
    // Julian days from their definition: JD 2451545.0 is 1 January 2000 12:00 UT (the J2000 epoch),
    // and each day after adds one.
    [Fact]
    public void JdayCountsDaysFromTheJulianEpoch()
    {
        foreach (var jday in new Func<int, int, int, double, double, double>[] { MainPage.Jday, Sunlocal.Jday })
        {
            Assert.Equal(2451545.0, jday(1, 1, 2000, 0, 12), 6);
            // January and February count as months 13 and 14 of the year before: 1 March follows
            // 28 February by two days in a leap year (2000, divisible by 400) and by one in a
            // common year (1900, a century not divisible by 400).
            Assert.Equal(2, jday(1, 3, 2000, 0, 0) - jday(28, 2, 2000, 0, 0), 6);
            Assert.Equal(1, jday(1, 3, 1900, 0, 0) - jday(28, 2, 1900, 0, 0), 6);
            Assert.Equal(2415020.5, jday(1, 1, 1900, 0, 0), 6);
            // Local 17:30 in zone +5.5 is 12:00 UT.
            Assert.Equal(2451545.0, jday(1, 1, 2000, 5.5, 17.5), 6);
        }
    }

    [Fact]
    public void StartShowsMainPageThenTheMenuAndAPage()
    {
        var device = new AndroidDevice();
        device.Start();

        Assert.IsType<AppShell>(device.Window.Page);
        Assert.IsType<MainPage>(device.TopPage);
        Assert.Contains("[1] Go To Sun, Moon and Planets", device.Screen());

        device.Tap(1);
        Assert.IsType<Fullitems>(device.TopPage);
        Assert.Equal(24, device.Buttons.Count);

        device.Tap(3);
        Assert.IsType<SunDec>(device.TopPage);
        Assert.Matches(@"web view: .*SunDec\.html", device.Screen());

        device.Back();
        device.Back();
        Assert.IsType<MainPage>(device.TopPage);
    }
}
