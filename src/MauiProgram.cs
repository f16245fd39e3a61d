/*
 * Builds the MAUI app with App as root, registers the MTAdmob plugin and two OpenSans fonts under
 * alias names.
 */
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob;

namespace SunCalc;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder()
			.UseMauiApp<App>()
			.UseMauiMTAdmob()
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
			});

		return builder.Build();
	}
}
