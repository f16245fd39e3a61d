/*
 * Builds a self-contained HTML page with a script and hands it to the page's web view. The
 * script's drawMap reads the date, time and zone fields and gets a UT Julian day from jdy. It
 * passes that day to sunpos for the declination and the equation of time, and from these it places
 * the overhead point, wrapping its longitude into -180 to 180 (-190 becomes 170). It then shades
 * every canvas pixel by the cosine of the sun's zenith there, draws a labelled 30-degree grid,
 * marks the overhead point and writes its coordinates. No value passes back from the script to the
 * C# code.
 */
using Microsoft.Maui.Controls;
using System;

namespace SunCalc
{
    public partial class DayNightMap : ContentPage
    {
        /// <summary>
        /// Builds the Day/Night map page as one inline HTML string. The world is drawn on a canvas
        /// by the page itself, so nothing is fetched from the network.
        /// </summary>
        public DayNightMap()
        {
            // Runs first, so the views built from the XAML exist before the constructor's last
            // line assigns the source.
            InitializeComponent();
            // jdy returns the Julian day in UT. January and February count as months 13 and 14 of
            // the year before, year/400 - year/100 + year/4 adds the Gregorian leap days, and the
            // zone is taken off in days. For 20 March 2024 at 12:00, zone 0: b = 5 - 20 + 506 =
            // 491, int(30.6001 x 4) = 122 and 365 x 2024 + 1720996.5 = 2459756.5, so jd =
            // 2459756.5 + 491 + 122 + 20 + 0.5 = 2460390. sunpos turns this into Julian centuries
            // from 2451545 and returns the declination in degrees and the equation of time in
            // minutes.
            HtmlWebViewSource ht = new HtmlWebViewSource();

            // The map is equirectangular, two pixels a degree: longitude -180 to 180 left to right,
            // latitude 90 to -90 top to bottom. A place is shaded when the sun's zenith there is
            // past 90.833 degrees, the horizon the sunrise pages take (refraction and the sun's
            // radius). The overhead point has the declination as latitude; its longitude is where
            // apparent solar time is noon, -15 x (UT hours - 12 + equation of time in hours). On
            // load the fields take the device clock, as the Sun Overhead page does.
            ht.Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<title>Day Night Map</title>
<style type='text/css'>
h2 { background-color:gold; color:black; text-align:center }
button { background-color:dodgerblue; color:white; padding:5px; margin:10px; }
footer { background-color:black; color:white; text-align:center }
</style>
</head>
<body>
<h2>Day / Night Map</h2>
<hr />
<label for='dy'>Day</label>
<input type='number' id='dy' value='21' min='1' max='31'>
<label for='mo'>Month</label>
<input type='number' id='mo' value='12' min='1' max='12'>
<label for='yr'>Year</label>
<input type='number' id='yr' value='2022' min='2000' max='2200'><br><br>
<label for='hour'>Hr</label>
<input type='number' id='hour' value='12' min='0' max='23'>
<label for='mint'>Mint</label>
<input type='number' id='mint' value='0' min='0' max='59'><br><br>
Time Zone :<input type='text' id='tzn' value='0'>
<hr />
<button onclick='drawMap()'>Draw Map</button>
<p style='text-align:center; color:blue; font-weight:600' id='ovh'>Sun Overhead</p>
<canvas id='map' width='720' height='360' style='width:95%'></canvas>
<p>Shaded places have the sun below the horizon. The red dot is where the sun is overhead.</p>
<footer>Solar Calculator</footer>
<script type='text/javascript'>
function drawMap() {
var d = document.getElementById('dy').value / 1;
var m = document.getElementById('mo').value / 1;
var y = document.getElementById('yr').value / 1;
var h = document.getElementById('hour').value / 1;
var mn = document.getElementById('mint').value / 1;
var tz = document.getElementById('tzn').value / 1;
var loct = h + mn / 60;
var sun = sunpos(jdy(y, m, d, tz, loct));
var dec = sun[0];
var sunlon = -15 * (loct - tz - 12 + sun[1] / 60);
sunlon = ((sunlon + 180) % 360 + 360) % 360 - 180;

var rd = Math.PI / 180;
var cnv = document.getElementById('map');
var ctx = cnv.getContext('2d');
var img = ctx.createImageData(cnv.width, cnv.height);
var horizon = Math.cos(90.833 * rd);
for (var py = 0; py < cnv.height; py++) {
var lat = 90 - (py + 0.5) / 2;
for (var px = 0; px < cnv.width; px++) {
var lon = (px + 0.5) / 2 - 180;
var cz = Math.sin(lat * rd) * Math.sin(dec * rd) + Math.cos(lat * rd) * Math.cos(dec * rd) * Math.cos((lon - sunlon) * rd);
var i = 4 * (py * cnv.width + px);
var night = cz < horizon;
img.data[i] = night ? 25 : 135;
img.data[i + 1] = night ? 35 : 206;
img.data[i + 2] = night ? 80 : 250;
img.data[i + 3] = 255;
}
}
ctx.putImageData(img, 0, 0);

ctx.strokeStyle = 'white';
ctx.fillStyle = 'white';
ctx.lineWidth = 0.5;
ctx.font = '10px Arial';
for (var g = -180; g <= 180; g += 30) {
var gx = (g + 180) * 2;
ctx.beginPath(); ctx.moveTo(gx, 0); ctx.lineTo(gx, cnv.height); ctx.stroke();
ctx.fillText(g + '°', gx + 2, cnv.height - 4);
}
for (var g = -90; g <= 90; g += 30) {
var gy = (90 - g) * 2;
ctx.beginPath(); ctx.moveTo(0, gy); ctx.lineTo(cnv.width, gy); ctx.stroke();
ctx.fillText(g + '°', 2, gy - 2);
}

ctx.beginPath();
ctx.arc((sunlon + 180) * 2, (90 - dec) * 2, 6, 0, 2 * Math.PI);
ctx.fillStyle = 'red';
ctx.fill();
document.getElementById('ovh').innerHTML = 'Sun Overhead at ' + dec.toFixed(2) + ' , ' + sunlon.toFixed(2);
}
//declination and equation of time in minutes
function sunpos(jd) {
var rd = Math.PI / 180;
var dg = 1 / rd;
var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon + eqctr;
var Aplon = trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;
var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;
return [dec, eqtime];
}
//julian day
function jdy(year, mnth, day, Tzne, Ltm) {
var a;
var b;
var jd;
a = (10000.0 * year) + (100.0 * (mnth)) + day;
if (a < -47120101) { alert('Warning: date too early for algorithm'); }
if (mnth <= 2) {
mnth = mnth + 12;
year = year - 1;
}
var b1 = parseInt(year / 400);
var b2 = parseInt(year / 100);
var b3 = parseInt(year / 4);
var a2 = parseInt(30.6001 * (mnth + 1));
b = b1 - b2 + b3;
var tzone = Tzne / 24;
var localtt = Ltm / 24;
a = (365.0 * year) + 1720996.5;
jd = a + b + a2 + day - tzone + localtt;
return jd;
}
window.onload = function () {
var dnow = new Date();
document.getElementById('dy').value = dnow.getDate();
document.getElementById('mo').value = dnow.getMonth() + 1;
document.getElementById('yr').value = dnow.getFullYear();
document.getElementById('hour').value = dnow.getHours();
document.getElementById('mint').value = dnow.getMinutes();
document.getElementById('tzn').value = dnow.getTimezoneOffset() / 60 * -1;
drawMap();
}
</script>
</body>
</html>";
            // Once the page loads, its onload copies the device clock into the fields and draws
            // the first map. It sets the zone to minus getTimezoneOffset()/60, so zones east of
            // Greenwich are positive (UTC+5:30 gives 5.5), which makes loct - tz in drawMap the UT
            // hour.
            wv.Source = ht;
        }
    }
}
