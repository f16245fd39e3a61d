// The start: plays the Android device for the app. One command a line on standard input: a
// number taps that button of the page on top, 'back' closes the top modal page, 'quit' or the end
// of input ends. Its arguments, if any, are the device's position: latitude and longitude in
// decimal degrees.
using System.Globalization;
using SunCalc.Device;

var device = new AndroidDevice();
if (args.Length == 2)
    device.Position = new Location(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture));
device.Start();
Console.Write(device.Screen());
device.OpenWebViews();

for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
{
    line = line.Trim();
    if (line == "back")
        device.Back();
    else if (int.TryParse(line, out var n) && n >= 1 && n <= device.Buttons.Count)
        device.Tap(n);
    else
    {
        Console.WriteLine($"no such command: {line}");
        continue;
    }
    Console.Write(device.Screen());
    device.OpenWebViews();
}
