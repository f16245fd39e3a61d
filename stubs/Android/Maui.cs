// Stand-in for MAUI's Android layer: the application and activity base classes that start the
// MauiApp and create its window, as MAUI does on a device.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    /// <summary>
    /// Builds the MauiApp when the device creates the application, and makes it the current
    /// platform application.
    /// </summary>
    public abstract class MauiApplication : Context, IPlatformApplication
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
        {
        }

        protected abstract MauiApp CreateMauiApp();

        public IServiceProvider Services { get; private set; }

        public IApplication Application { get; private set; }

        public virtual void OnCreate()
        {
            var mauiApp = CreateMauiApp();
            Services = mauiApp.Services;
            IPlatformApplication.Current = this;
            Application = Services.GetRequiredService<IApplication>();
        }
    }

    /// <summary>
    /// The activity that shows the app: on creation it asks the application for its window.
    /// </summary>
    public class MauiAppCompatActivity
    {
        public Context ApplicationContext => IPlatformApplication.Current as Context;

        public IWindow Window { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            var current = IPlatformApplication.Current;
            var context = new MauiContext(current.Services);
            Window = current.Application.CreateWindow(new ActivationState(context));
        }
    }
}
