// Stand-in for the Android platform types that MainActivity, MainApplication and the Resource
// designer files name. There is no device here: the attributes only carry their values, and a
// context is a plain object handed from the application to its activities.
using System;

namespace Android.App
{
    /// <summary>
    /// Marks an activity; MainLauncher names the one the device starts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>
    /// Marks the application class the device creates first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }
}

namespace Android.Content
{
    /// <summary>
    /// The application's context, handed to activities and to the ad network.
    /// </summary>
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// The configuration changes an activity handles itself instead of being rebuilt.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
    }
}

namespace Android.OS
{
    /// <summary>
    /// Saved activity state; a new start passes none.
    /// </summary>
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Who owns a Java handle; there are no Java objects here.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }

    /// <summary>
    /// On a device this rewrites resource ids of libraries; the app's own ids are already final.
    /// </summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
