/*
 * Shows where the sun stands in the sky for a given place. It builds a self-contained HTML page
 * and loads it through an HtmlWebViewSource. The constructor splices the given latitude and
 * longitude into the markup as field values, and everything else runs as JavaScript inside the
 * page. On load the script fills the date, time and time zone from the device clock. Any later
 * edit to a field reruns calcAll, which computes azimuth and elevation into two read-only fields
 * and redraws a compass canvas from those fields.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace SunCalc
{
    public partial class SOverhead : ContentPage
    {
        /// <summary>
        /// lat and lon only seed the Latitude and Longitude fields. They are written with the
        /// invariant culture so the decimal separator is a dot. The script converts field text by
        /// dividing by one, which yields NaN for text like 45,5.
        /// </summary>
        public SOverhead(double lat, double lon)
        {
            // Runs first so the controls declared in the markup, including the one that receives
            // the HTML below, exist before they are used.
            InitializeComponent();

            // On load the script copies the device clock into the date and time fields and flips
            // the sign of getTimezoneOffset, so an offset of -180 minutes gives zone 3. calcAll
            // then runs getAltazm before draw, because draw reads azimuth and elevation back from
            // their fields. jdy makes a Julian day, treating January and February as months 13 and
            // 14 of the prior year. It adds local time minus the zone as day fractions, so 12:00
            // in zone 3 adds 0.5 and subtracts 0.125.
            string html;

            // sunalt counts Julian centuries from 2451545 and derives declination and equation of
            // time, then hour angle and zenith angle. Index 0 returns elevation as 90 minus
            // zenith, and index 1 returns azimuth, choosing between two acos forms by the hour
            // angle's sign. getAltazm calls it once per value. draw puts the sun (90 − elevation)
            // pixels from the centre of a radius-90 circle at (250, 250), so the zenith is the
            // centre and the horizon the rim. With r at 90 the r/90 scale is 1, so azimuth 45 and
            // elevation 45 land near (281.8, 218.2). Negative elevation greys the disc instead.
            html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<title>Sun Overhead</title>
</head>
<body style='text-align:center'>
<h2 style='background-color:antiquewhite; color:blue; text-align:center'>Sun Direction OverHead</h2>
<label for='dy'>Day</label>
<input type='number' id='dy' value='10' min='1' max='31' onchange='calcAll()'>
<label for='mo'>Month</label>
<input type='number' id='mo' value='9' min='1' max='12' onchange='calcAll()'>
<label for='yr'>Year</label>
<input type='number' id='yr' value='2020' min='2000' max='2200' onchange='calcAll()'><br><br>
<hr />
<label for='hour'>Hr</label>
<input type='number' id='hour' value='12' min='0' max='23' onchange='calcAll()'>

<label for='mint'>Mint</label>
<input type='number' id='mint' value='0' min='0' max='59' onchange='calcAll()'>

<label for='sec'>Sec</label>
<input type='number' id='sec' value='0' min='0' max='59' onchange='calcAll()'><br>
<hr />
Time Zone :<input type='text' id='tzn' value='3' onchange='calcAll()'><br><br />
Latitude:<input type='text' id='lati' value=" + lat.ToString(CultureInfo.InvariantCulture) + @"  onchange='calcAll()'><br><br />
Longitude: <input type='text' id='longi' value=" + lon.ToString(CultureInfo.InvariantCulture) + @" onchange='calcAll()'><hr />

<!--<input type='button' id='clear' onclick='draw();' value='Get Position'>
<button onclick='getAltazm()'>Refresh Parameters</button> -->
This shows Sun Position for your spot based on Direction of Sun and its elevation from horizon.
<br />
<canvas id='cnv2' width='400' height='400'></canvas><br />
Azimuth: <input type='text' id='azm' value='45' readonly  /><br />
Elevation: <input type='text' id='alt' value='45' readonly />
<script>
function draw() {

clearit();

var cnv = document.getElementById('cnv2');
var ctx = cnv.getContext('2d');
var x = 250;
var y = 250;
var r = 90;
ctx.beginPath();
ctx.arc(x, y, r, 0, 360, false);
ctx.lineWidth = 1;
ctx.strokeStyle = 'blue';
ctx.stroke();
ctx.fillStyle = 'azure';
ctx.fill();
var line = cnv.getContext('2d');

var azm = document.getElementById('azm').value / 1;
var alt = document.getElementById('alt').value / 1;
var xaxis
var yaxis;
//for azm in 1st qd

if (alt >= 0) {
if (azm <= 90) {
azm = (90 - azm) * r / 90;
alt = (90 - alt) * r / 90;
yaxis = y - alt * Math.sin(azm * Math.PI / 180);
xaxis = x + alt * Math.cos(azm * Math.PI / 180);

line.beginPath();

line.moveTo(x, y);
line.lineTo(xaxis, yaxis);
line.strokeStyle = 'azure';
line.stroke();

}
if (azm > 90 && azm < 180) {
azm = (90 - azm) * r / 90;
alt = (90 - alt) * r / 90;
yaxis = y - alt * Math.sin(azm * Math.PI / 180);
xaxis = x + alt * Math.cos(azm * Math.PI / 180);

line.beginPath();

line.moveTo(x, y);
line.lineTo(xaxis, yaxis);
line.strokeStyle = 'azure';
line.stroke();

}
if (azm > 180 && azm < 270) {
azm = (azm - 270) * r / 90;
alt = (90 - alt) * r / 90;
yaxis = y - alt * Math.sin(azm * Math.PI / 180);
xaxis = x - alt * Math.cos(azm * Math.PI / 180);

line.beginPath();

line.moveTo(x, y);
line.lineTo(xaxis, yaxis);
line.strokeStyle = 'azure';
line.stroke();

}
if (azm >= 270) {
azm = (azm - 270) * r / 90;
alt = (90 - alt) * r / 90;
var yaxis = y - alt * Math.sin(azm * Math.PI / 180);
var xaxis = x - alt * Math.cos(azm * Math.PI / 180);

line.beginPath();

line.moveTo(x, y);
line.lineTo(xaxis, yaxis);
line.strokeStyle = 'azure';
line.stroke();
}
}
else {
ctx.fillStyle = 'grey';
ctx.fill();
line.font = '20px Arial';
line.fillStyle = 'white';
line.fillText('Night Time', x - 30, y + 30);
}
line.beginPath();
line.moveTo(x - r, y);
line.lineTo(x + r, y);
line.moveTo(x, y - r);
line.lineTo(x, y + r);
line.strokeStyle = 'black';
line.stroke();

line.font = '20px Arial';
line.textAlign = 'center';
line.fillStyle = 'black';
line.fillText('N', x, y - r - 10);
line.fillText('E', x + r + 15, y);
line.fillText('S', x, y + r + 20);
line.fillText('W', x - r - 20, y);
line.fillText('👦', x, y + 5);
line.fillText('☀️', xaxis, yaxis);
function clearit() {
var cnv = document.getElementById('cnv2');
var ctx = cnv.getContext('2d');
ctx.clearRect(0, 0, cnv.width, cnv.height);
}
}
</script>
<script>
function sunalt(jd, lat, lon, tz, loct, index) {
var rd = Math.PI / 180;
var dg = 1 / rd;
var jc = (jd - 2451545) / 36525;
var geolon = (280.46646 + (jc * (36000.76983 + jc * 0.0003032))) % 360;
var geoanom = 357.52911 + (jc * (35999.05029 - 0.0001537 * jc));
var ecc = 0.016708634 - (jc * (0.000042037 + 0.0000001267 * jc));
var eqctr = Math.sin(geoanom * rd) * (1.914602 - (jc * (0.004817 + 0.000014 * jc))) + (Math.sin(2 * geoanom * rd) * (0.019993 - 0.000101 * jc)) + (Math.sin(3 * geoanom * rd) * 0.000289);
var trlon = geolon / 1 + eqctr / 1;

var Aplon = 1 * trlon - 0.00569 - (0.00478 * Math.sin((125.04 - 1934.136 * jc) * rd));
var obeclip = 23 + (26 + ((21.448 - jc * (46.815 + jc * (0.00059 - jc * 0.001813)))) / 60) / 60;
var oblqcorr = obeclip + 0.00256 * Math.cos((125.04 - 1934.136 * jc) * rd);
var dec = (Math.asin(Math.sin((oblqcorr) * rd) * Math.sin((Aplon) * rd))) * dg;

var vyr = Math.pow(Math.tan((oblqcorr / 2) * rd), 2);
var eqtime = ((vyr * Math.sin(2 * geolon * rd)) - (2 * ecc * Math.sin(geoanom * rd)) + (4 * ecc * vyr * Math.sin(geoanom * rd) * Math.cos(2 * geolon * rd)) - (0.5 * Math.pow(vyr, 2) * Math.sin(4 * geolon * rd)) - (1.25 * Math.pow(ecc, 2) * Math.sin(2 * geoanom * rd))) * dg * 4;
var solartime = ((1 * loct * 60) + (4 * lon / 1) - (60 * tz / 1) + eqtime / 1) % 1440;
var hrangle;
if (solartime < 0) {
hrangle = 180 + solartime / 4;

}
else {
hrangle = solartime / 4 - 180;
}

var znthangle = dg / 1 * Math.acos((Math.sin(1 * lat * rd) * Math.sin(1 * dec * rd)) + (Math.cos(1 * lat * rd) * Math.cos(1 * dec * rd) * Math.cos(1 * hrangle * rd))) / 1;

var sunelev = 90 - znthangle / 1;
var azm1a = ((Math.acos(((Math.sin((lat * rd)) * Math.cos((znthangle * rd))) - Math.sin((dec * rd))) / (Math.cos((lat * rd)) * Math.sin((znthangle * rd))))) * dg) + 180;

var azm1 = azm1a % 360;
var azm2a1 = (Math.acos(((Math.sin(lat * rd) * Math.cos(znthangle * rd)) - Math.sin(dec * rd)) / (Math.cos(lat * rd) * Math.sin((znthangle * rd))))) * dg;
var azm2a = 540 - azm2a1;
var azm2 = azm2a % 360;

var azm = azm2;
if (hrangle > 0) {
azm = azm1;
}
var val = 0;
switch (index) {
case 0:
val = sunelev;
break;
case 1:
val = azm;
break;

}

return val;
}
</script>
<script>
function getAltazm() {

var d = document.getElementById('dy').value / 1;
var m = document.getElementById('mo').value / 1;
var y = document.getElementById('yr').value / 1;;
var h = document.getElementById('hour').value / 1;
var mn = document.getElementById('mint').value / 1;
var sc = document.getElementById('sec').value / 1;
var tz = document.getElementById('tzn').value / 1;
var loct = 1 * h + mn / 60 + sc / 3600;
var lat = document.getElementById('lati').value / 1;
var lon = document.getElementById('longi').value / 1;

var jd = jdy(y, m, d, tz, loct);
document.getElementById('azm').value = sunalt(jd, lat, lon, tz, loct, 1);
document.getElementById('alt').value = sunalt(jd, lat, lon, tz, loct, 0);
}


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


</script>
<script>
function calcAll() {
getAltazm();
draw();
}
</script>
<script>
window.onload = function () {
var dnow = new Date();
document.getElementById('dy').value = dnow.getDate();
document.getElementById('mo').value = dnow.getMonth() + 1;
document.getElementById('yr').value = dnow.getFullYear();
document.getElementById('hour').value = dnow.getHours();
document.getElementById('mint').value = dnow.getMinutes();
document.getElementById('sec').value = dnow.getSeconds();
document.getElementById('tzn').value = dnow.getTimezoneOffset() / 60 * -1
calcAll();
}
</script>
</body>
</html>
";
            // A failure while building or assigning the source is shown to the user instead of
            // escaping the constructor.
            try
            {
                // The markup is passed inline, so nothing is fetched from a file or URL.
                var source = new HtmlWebViewSource();
                source.Html = html;
                wv.Source = source;
            }
            catch (Exception ex)
            {
                // DisplayAlert is not awaited, so the constructor returns without waiting for the
                // alert to be dismissed.
                DisplayAlert("Error", ex.Message, "OK");
            }

        }
    }
}
