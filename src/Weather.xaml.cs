/*
 * Defines a content page whose constructor only builds the controls declared in its XAML markup.
 */
namespace SunCalc;

public partial class Weather : ContentPage
{
    public Weather()
    {
        InitializeComponent();
    }
}
