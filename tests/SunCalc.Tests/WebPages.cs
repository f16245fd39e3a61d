using PuppeteerSharp;
using SunCalc.Device;
using Xunit;
using IBrowser = PuppeteerSharp.IBrowser;
using Page = Microsoft.Maui.Controls.Page;

namespace SunCalc.Tests;

[CollectionDefinition("web")]
public class WebCollection : ICollectionFixture<WebPages>
{
}

/// <summary>
/// Shows the app's web views as the start does, in Debian's Chromium, at one fixed instant and
/// place: 21 June 2026 10:00 in zone Asia/Kolkata (+5.5), New Delhi 28.6139 N, 77.2090 E.
/// </summary>
public class WebPages : IAsyncLifetime
{
    public const double Lat = 28.6139, Lon = 77.2090;

    // 21 June 2026 10:00 in Asia/Kolkata.
    const string FixedClock = @"(() => {
        const now = Date.parse('2026-06-21T04:30:00Z'), RealDate = Date;
        window.Date = class extends RealDate {
            constructor(...args) { if (args.length) { super(...args); } else { super(now); } }
            static now() { return now; }
        };
    })();";

    public AndroidDevice Device { get; } = new() { Position = new Location(Lat, Lon) };

    IBrowser browser;

    public async Task InitializeAsync()
    {
        Device.Start();
        browser = await Puppeteer.LaunchAsync(new LaunchOptions
        {
            Headless = true,
            ExecutablePath = "/usr/bin/chromium",
            Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run",
                "--disable-background-networking", "--disable-component-update", "--disable-sync",
                "--allow-file-access-from-files" },
        });
    }

    public async Task DisposeAsync() => await browser.CloseAsync();

    /// <summary>
    /// Taps a button of the menu, as a person does from the start, and leaves its page on top
    /// (moon: the later of two buttons of that name).
    /// </summary>
    public Page Open(string button, bool moon = false)
    {
        while (Device.TopPage is not MainPage and not Fullitems)
            Device.Back();
        if (Device.TopPage is MainPage)
            Device.Tap(1);
        var buttons = Device.Buttons.Where(b => b.Text.Trim() == button);
        Device.Tap(Device.Buttons.IndexOf(moon ? buttons.Last() : buttons.First()) + 1);
        return Device.TopPage;
    }

    /// <summary>
    /// Shows the web view of the page a menu button opens.
    /// </summary>
    public Task<IPage> FromMenu(string button, bool moon = false) => Show(Open(button, moon));

    /// <summary>
    /// Shows the web view of a page the app opened.
    /// </summary>
    public async Task<IPage> Show(Page page)
    {
        var web = AndroidDevice.Views(page).OfType<WebView>().Single();
        var tab = await browser.NewPageAsync();
        await tab.SetViewportAsync(new ViewPortOptions { Width = 900, Height = 1200 });
        await tab.EmulateTimezoneAsync("Asia/Kolkata");
        await tab.EvaluateExpressionOnNewDocumentAsync(FixedClock);
        await tab.GoToAsync(new Uri(AndroidDevice.Show(page, web.Source)).AbsoluteUri, WaitUntilNavigation.Load);
        await Task.Delay(300);
        return tab;
    }
}

public static class PageExtensions
{
    public static Task<string> Value(this IPage tab, string id) =>
        tab.EvaluateExpressionAsync<string>($"document.getElementById('{id}').value");

    public static Task<string> Text(this IPage tab, string id) =>
        tab.EvaluateExpressionAsync<string>($"document.getElementById('{id}').innerText");

    public static async Task Type(this IPage tab, string id, object value)
    {
        await tab.EvaluateExpressionAsync($"document.getElementById('{id}').value = ''");
        await tab.TypeAsync("#" + id, value.ToString());
        await tab.Keyboard.PressAsync("Tab");
    }

    /// <summary>
    /// The data of a chart's series, read from ECharts itself.
    /// </summary>
    public static Task<object[][]> Series(this IPage tab, string id, int series = 0) =>
        tab.EvaluateExpressionAsync<object[][]>(
            $"echarts.getInstanceByDom(document.getElementById('{id}')).getOption().series[{series}].data");

    /// <summary>
    /// Hours from a page's "h : m" or "h : m : s" text.
    /// </summary>
    public static double Hours(string text)
    {
        var parts = text.Split(':').Select(Number).ToArray();
        return parts[0] + parts[1] / 60 + (parts.Length > 2 ? parts[2] / 3600 : 0);
    }

    public static double Number(string text) =>
        double.Parse(System.Text.RegularExpressions.Regex.Match(text, @"-?\d+(\.\d+)?").Value,
            System.Globalization.CultureInfo.InvariantCulture);
}
