// Stand-in for what MAUI's Android layer gives the app's window: a handler with a MauiContext, so
// the Shell builds its page and the modal stack and alerts work, named font sizes, and alerts, which are
// printed and answered with their accept button.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;

namespace SunCalc.Device;

/// <summary>
/// The handler of the window and of each page shown: it carries the MauiContext and renders
/// nothing.
/// </summary>
class StandInHandler : IViewHandler
{
    public StandInHandler(IMauiContext mauiContext) => MauiContext = mauiContext;

    public object PlatformView => null;

    public object ContainerView => null;

    public bool HasContainer { get; set; }

    public IElement VirtualView { get; private set; }

    IView IViewHandler.VirtualView => VirtualView as IView;

    public IMauiContext MauiContext { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

    public void SetVirtualView(IElement view) => VirtualView = view;

    public void UpdateValue(string property) { }

    public void Invoke(string command, object args = null) { }

    public void DisconnectHandler() => VirtualView = null;

    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;

    public void PlatformArrange(Rect frame) { }
}

/// <summary>
/// The app's services, with the alert MAUI's AlertManager asks the window's context for.
/// </summary>
class PlatformServices : IServiceProvider, IKeyedServiceProvider
{
    const string AlertKey = "Microsoft.Maui.Controls.DisplayAlert";

    readonly IServiceProvider services;

    readonly Func<Page, AlertArguments, Task<bool>> alert = (page, arguments) =>
    {
        Console.WriteLine($"alert: {arguments.Title}: {arguments.Message} [{arguments.Accept ?? arguments.Cancel}]");
        return Task.FromResult(true);
    };

    public PlatformServices(IServiceProvider services) => this.services = services;

    public object GetService(Type serviceType) => services.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) =>
        AlertKey.Equals(serviceKey) && serviceType.IsInstanceOfType(alert)
            ? alert
            : (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey)
            ?? throw new InvalidOperationException($"no service {serviceType} under {serviceKey}");
}

/// <summary>
/// Named font sizes as plain numbers.
/// </summary>
class FontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 12,
        NamedSize.Large => 22,
        NamedSize.Title => 24,
        NamedSize.Subtitle => 20,
        NamedSize.Header => 14,
        NamedSize.Caption => 12,
        _ => 16,
    };
}
