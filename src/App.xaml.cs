/*
 * Creates the app, loading its XAML markup before making an AppShell the root page.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace SunCalc;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();

        MainPage = new AppShell();
    }
}
