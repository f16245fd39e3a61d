// Stand-in for the Android device: it starts the app as Android does, shows the page on top as
// text, takes taps, and hands each web view to Chromium, which plays Android's WebView.
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Runtime;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Plugin.MauiMTAdmob.Controls;

namespace SunCalc.Device;

public class AndroidDevice
{
    public MainLoop Loop { get; } = new();

    public Window Window { get; private set; }

    /// <summary>
    /// The device's position fix, set before Start(); null when it has none.
    /// </summary>
    public Location Position { get; set; }

    /// <summary>
    /// The page on top: the last modal page, else the Shell's current page.
    /// </summary>
    public Page TopPage =>
        Window.Navigation.ModalStack.LastOrDefault() ?? (Window.Page as Shell)?.CurrentPage ?? Window.Page;

    /// <summary>
    /// The stubs folder, where the scripts the web views fetch from the internet stand.
    /// </summary>
    public static string Stubs { get; } = FindStubs();

    static string FindStubs()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            var stubs = Path.Combine(dir.FullName, "stubs");
            if (File.Exists(Path.Combine(stubs, "bing-maps", "mapcontrol.js")))
                return stubs;
        }
        throw new DirectoryNotFoundException("stubs/ not found above " + AppContext.BaseDirectory);
    }

    /// <summary>
    /// Creates the application and the launcher activity, whose base creates the window; the
    /// window then gets its handler, and the Shell shows its first page.
    /// </summary>
    public void Start() => Step(() =>
    {
        DispatcherProvider.SetCurrent(Loop);
        DeviceLocation.Install();
        DependencyService.Register<IFontNamedSizeService, FontSizes>();

        var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        application.OnCreate();

        var launcher = typeof(MainApplication).Assembly.GetTypes()
            .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        var activity = (MauiAppCompatActivity)Activator.CreateInstance(launcher);
        launcher.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(activity, new object[] { null });

        Window = (Window)activity.Window;
        Window.Handler = new StandInHandler(new MauiContext(new PlatformServices(application.Services)));
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();

        // As the platform's Shell renderer does, the current ShellContent builds its page.
        if (Window.Page is Shell shell)
            ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
    });

    /// <summary>
    /// Runs one step of the app on the main loop; then the window's page and the page on top are
    /// shown, so they get handlers, as pages on screen do (MAUI holds back alerts until then).
    /// </summary>
    public void Step(Action action)
    {
        DeviceLocation.Position = Position;
        Loop.Run(action);
        Loop.Run(() =>
        {
            foreach (var page in new[] { Window.Page, TopPage })
                page.Handler ??= new StandInHandler(Window.Handler.MauiContext);
        });
    }

    /// <summary>
    /// The buttons of the page on top, in layout order.
    /// </summary>
    public List<Button> Buttons => Views(TopPage).OfType<Button>().ToList();

    /// <summary>
    /// Taps button n (from 1) of the page on top.
    /// </summary>
    public void Tap(int n) => Step(() => Buttons[n - 1].SendClicked());

    public void Back() => Step(() => Window.Navigation.PopModalAsync());

    /// <summary>
    /// The views of a page in layout order.
    /// </summary>
    public static IEnumerable<Element> Views(Element element)
    {
        yield return element;
        if (element is MTAdView)
            yield break;
        var children = element is TableView table
            ? table.Root.SelectMany(section => section).Cast<Element>()
            : ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>();
        foreach (var child in children)
            foreach (var view in Views(child))
                yield return view;
    }

    /// <summary>
    /// The page on top as text: its title, then each view that shows something.
    /// </summary>
    public string Screen()
    {
        var page = TopPage;
        var text = new StringBuilder($"== {page.Title}\n");
        int n = 0;
        foreach (var view in Views(page))
        {
            var line = view switch
            {
                MTAdView => "[ad]",
                Label label => label.Text,
                Entry entry => entry.Text,
                TextCell cell => cell.Text,
                DatePicker picker => picker.Date?.ToString("D"),
                Image image => $"[image {image.Source}]",
                Button button => $"[{++n}] {button.Text}",
                WebView web => "web view: " + Show(page, web.Source),
                _ => null,
            };
            if (!string.IsNullOrEmpty(line))
                text.AppendLine(line);
        }
        return text.ToString();
    }

    /// <summary>
    /// Where a web view's page is: an inline page is written to a file, with the scripts it
    /// fetches from the internet pointed at stubs/.
    /// </summary>
    public static string Show(Page page, WebViewSource source)
    {
        if (source is UrlWebViewSource url)
            return url.Url;
        var html = ((HtmlWebViewSource)source).Html
            .Replace("https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js",
                new Uri(Path.Combine(Stubs, "node_modules", "echarts", "dist", "echarts.min.js")).AbsoluteUri)
            .Replace("https://www.bing.com/api/maps/mapcontrol?",
                new Uri(Path.Combine(Stubs, "bing-maps", "mapcontrol.js")).AbsoluteUri + "?");
        var folder = Path.Combine(Path.GetTempPath(), "suncalc");
        Directory.CreateDirectory(folder);
        var file = Path.Combine(folder, page.GetType().Name + ".html");
        File.WriteAllText(file, html);
        return file;
    }

    /// <summary>
    /// Opens the web views of the page on top in Chromium windows, where there is a display.
    /// </summary>
    public void OpenWebViews()
    {
        if (Environment.GetEnvironmentVariable("DISPLAY") == null)
            return;
        foreach (var web in Views(TopPage).OfType<WebView>())
        {
            try { Process.Start("chromium", "--new-window " + Show(TopPage, web.Source)); }
            catch (System.ComponentModel.Win32Exception) { return; }
        }
    }
}
