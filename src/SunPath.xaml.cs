/*
 * Shows a page whose WebView hosts an HTML document that plots, on a Bing Maps control, the points
 * where the Sun is overhead through a chosen day, plus a red pin for the current moment. The
 * constructor only builds the markup and hands it to the WebView; all computation runs in the
 * page's JavaScript. There, jdy turns a date and hour into a Julian day, getDec turns that into
 * solar declination, and loadMapScenario combines them to place pins. loadMapScenario runs on page
 * load, from the map script's callback, on a month change and from the button.
 */
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob.Controls;
using System;

namespace SunCalc
{
    public partial class SunPath : ContentPage
    {
        /// <summary>
        /// Builds the whole page in the constructor; the C# side keeps no state beyond the
        /// WebView's source.
        /// </summary>
        public SunPath()
        {
            // Must come first: it creates the XAML-declared controls, including the WebView
            // referenced as wv below, which is still null until this runs.
            InitializeComponent();
            // Carries the page to the WebView as a literal HTML string rather than a URL.
            HtmlWebViewSource ht = new HtmlWebViewSource();

            // Inside the script, getTimezoneOffset returns minutes behind UTC, so dividing by -60
            // gives hours east. The path loop steps t from 0 to 24 by 0.25, giving 97 gold pins,
            // each with latitude equal to getDec for hour t UT and longitude 180 - 15t, as the
            // overhead point drifts 15° west per hour: t = 12 lands on 0. The red Now pin uses 180
            // - 15 × (local hours - offset), wrapped into -180..180, so 14:30 at UTC+2 gives 180 -
            // 187.5 = -7.5. jdy treats January and February as months 13 and 14 of the prior year
            // before adding the leap-day term year/400 - year/100 + year/4.
            ht.Html = "<!DOCTYPE html>\r\n<html>\r\n<head>\r\n" +
                "<title>getpushpinoptionsHTML</title>\r\n<meta http-equiv='Content-Type' content='text/html; charset=utf-8' />\r\n" +
                "<style type='text/css'>\r\n\r\nh2{\r\nbackground-color:gold;color: black;text-align:center\r\n}\r\n" +
                "button {\r\nbackground-color: dodgerblue;\r\ncolor: white;padding:5px; margin:10px;\r\n}\r\nfooter {\r\nbackground-color: black;\r\ncolor: white;\r\ntext-align: center\r\n}\r\n</style>\r\n</head>\r\n<body>\r\n<h2>Sun Path</h2>" +
"\r\n<hr />\r\n" +

"<label for='dy'>Day</label>\r\n" +
"<input type='number' id='dy' value='21' min='1' max='31'>\r\n" +
"<label for='mo'>Month</label>\r\n" +
"<input type='number' id='mo' value='12' min='1' max='12' onchange='loadMapScenario();'>\r\n" +
"<label for='yr'>Year</label>\r\n" +
"<input type='number' id='yr' value='2022' min='2000' max='2200'><br><br>\r\n" +

"<hr />\r\n<button onclick='loadMapScenario()'>Get Path</button>\r\n<p style='text-align:center ; color:blue;font-weight:600' id='td'>Sun Path</p><hr />" +
"\r\n<div id='myMap' style='width: 95%; height: 600px;'></div>\r\n" +
"<p id='loccoord'" +
">Click The Red Pushpin to get the coords where Sun Rays are perpendicular to Now </p>\r\n<hr />" +
"\r\n<p>The path shows the points on earth that sun is perpendicular to during the day</p>" +
"\r\n<footer>Solar Calculator</footer>" +
"\r\n<script type='text/javascript'>\r\nfunction loadMapScenario() {\r\n\r\nvar d = document.getElementById('dy').value / 1;\r\n" +
"var m = document.getElementById('mo').value / 1;\r\nvar y = document.getElementById('yr').value / 1;\r\n" +
"var map = new Microsoft.Maps.Map(document.getElementById('myMap'), { zoom: 1 });" +
"\r\nvar jd = jdy(y, m, d, 0, 0);\r\nvar dec = getDec(jd);\r\nvar Location = Microsoft.Maps.Location;\r\n" +
"var Pushpin = Microsoft.Maps.Pushpin; \r\nvar pins = [];\r\n\r\nfor (var t = 0; t <= 24; t += 0.25) {\r\n" +
"jd = jdy(y, m, d, 0, t);\r\ndec = getDec(jd);\r\npins = [\r\nnew Pushpin(new Location(dec, 180 - 15 * t), {" +
"\r\ncolor: 'gold',\r\nicon: 'https://pushpins.example/wp-content/uploads/2022/05/pushpnn.png' ," +
"\r\nanchor: new Microsoft.Maps.Point(5, 5)\r\n})\r\n\r\n];\r\n\r\nmap.entities.push(pins);\r\n\r\n}\r\n" +

"\r\nvar offset = new Date().getTimezoneOffset() / -60;" +
"\r\nvar time = new Date().getHours() + new Date().getMinutes() / 60 + new Date().getSeconds() / 3600;" +
"\r\nvar longitude = (180 - ((time - offset) * 15));" +
"\r\nif (longitude > 180) { longitude = longitude - 360; }" +
"\r\nif (longitude < -180) { longitude = longitude + 360; }" +
"\r\njd2 = jdy(new Date().getFullYear(), new Date().getMonth() + 1, new Date().getDate(), offset, time );" +
"\r\ndec2 = getDec(jd2);" +
"\r\nvar tpin = new Pushpin(new Location(dec2, longitude), {" +
"\r\ncolor: 'red',\r\ntext: 'Now'\r\n});" +
"\r\nmap.entities.push(tpin);" +
"\r\nMicrosoft.Maps.Events.addHandler(tpin, 'click', function () { loc(tpin); });" +
"\r\ndocument.getElementById('td').innerHTML = 'Sun Path ' + new Date(y, m - 1, d).toDateString();" +
"\r\n}\r\n//declination" +
"\r\nfunction getDec(jd) {" +
"\r\nvar rd = Math.PI / 180;" +
"\r\nvar dg = 1 / rd;" +
"\r\nvar jc = (jd - 2451545) / 36525;" +
"\r\nvar geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;" +
"\r\nvar geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));" +
"\r\nvar eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) +" +
"\r\n(Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);" +
"\r\nvar trlon = geolon + eqctr; \r\nvar Aplon = trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));" +
"\r\nvar obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;" +
"\r\nvar oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);" +
"\r\nvar dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;" +
 "\r\nreturn dec;\r\n\r\n}" +
 "\r\n//julian day" +
"\r\nfunction jdy(year, mnth, day, Tzne, Ltm) {\r\n\r\nvar a;\r\nvar b;\r\nvar jd;" +
"\r\n\r\na = (10000.0 * year) + (100.0 * (mnth)) + day;" +
"\r\nif (a < -47120101) { alert('Warning: date too early for algorithm'); }" +
"\r\n\r\nif (mnth <= 2) {" +
"\r\nmnth = mnth + 12;" +
"\r\nyear = year - 1;" +
"\r\n}\r\nvar b1 = parseInt(year / 400);" +
"\r\n\r\nvar b2 = parseInt(year / 100);" +
"\r\nvar b3 = parseInt(year / 4);" +
"\r\nvar a2 = parseInt(30.6001 * (mnth + 1));" +
"\r\nb = b1 - b2 + b3;" +
"\r\nvar tzone = Tzne / 24;" +
"\r\nvar localtt = Ltm / 24;" +
"\r\na = (365.0 * year) + 1720996.5;" +
"\r\njd = a + b + a2 + day - tzone + localtt;" +
"\r\n\r\nreturn jd;\r\n}" +
 "\r\n\r\nfunction loc(x) {" +
 "\r\ndocument.getElementById('loccoord').innerHTML = x.getLocation().latitude + ' , ' + x.getLocation().longitude;" +
 "\r\n}\r\n</script>\r\n" +
"<script type='text/javascript' src='https://www.bing.com/api/maps/mapcontrol?key=YOUR_BING_MAPS_KEY&callback=loadMapScenario' async defer></script>" +
"\r\n<script>\r\nwindow.onload = function () {\r\n\r\ndocument.getElementById('dy').value = new Date().getDate();" +
"\r\ndocument.getElementById('mo').value = new Date().getMonth() + 1;" +
"\r\ndocument.getElementById('yr').value = new Date().getFullYear();" +
 "\r\nloadMapScenario();\r\n}\r\n\r\n</script>" +
"\r\n</body>\r\n</html>"; ;
            // Loading this source runs window.onload, which replaces the fixed 21/12/2022 input
            // defaults with today's date and calls loadMapScenario. The map script's callback also
            // calls it once the Bing control is ready, and each call builds a new Map inside
            // myMap.
            wv.Source = ht;
        }
    }
}
