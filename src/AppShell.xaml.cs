/*
 * Root Shell page whose constructor loads the layout declared in its XAML.
 */
using Microsoft.Maui.Controls;

namespace SunCalc;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
    }
}
