/*
 * Shows a page whose web view renders a self-contained HTML and JavaScript sunrise and sunset
 * calculator, seeded with the latitude and longitude given to the constructor. All computation
 * runs in the page's script. On load, the script fills day, month, year and time zone from the
 * device clock and draws the sunrise view. The toggle calls onoff, which picks the sunrise or the
 * sunset drawing. Each drawing routine reads the form fields, turns the date into a day number
 * with jdy, and calls azimuth several times with different index values to get the time, the
 * compass direction and the declination, clearing the canvas first so only the latest view stays.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
namespace SunCalc;

public partial class SRiseSet : ContentPage
{
	/// <summary>
	/// Only lat and lon come from the app; the date, time zone and any later edits come from the
	/// form inside the web view. Both are written with the invariant culture so the decimal mark is
	/// always a dot. The script turns each field into a number with value/1, and a comma form such
	/// as 12,5 would give NaN and end in the message path instead of a time. The date fields go to
	/// jdy, which treats January and February as months 13 and 14 of the previous year. For 15
	/// August 2020 at zone 0 it returns 2458296.5 + 490 + 275 + 15 = 2459076.5.
	/// </summary>
	public SRiseSet(Double lat,Double lon)
	{
		// wv is assigned from the page's markup by InitializeComponent, so this call has to come
		// before wv.Source is set, or wv would still be null.
		InitializeComponent();
        // azimuth returns one of five values by index: 0 is sunrise azimuth, 1 sunset azimuth, 2
        // sunrise hour, 3 sunset hour and 4 declination. The sunrise hour is (solar noon minutes −
        // 4·ha)/60; with lon 0, tz 0, eqtime 0 and ha 90 that is (720 − 360)/60 = 6. When the acos
        // argument for ha falls outside −1..1, the hour is NaN and a message replaces the time.
        // Times show as parseInt(h) : parseInt(h·60 % 60), so 6.75 reads "6 : 45". On the canvas,
        // centred at (180,150) with radius 120, the angle is shifted by −90° so 0 points north and
        // 90 reaches the E label.
        wv.Source = new HtmlWebViewSource
        {
            Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>

<title>SunRise/SunSet </title>

<style>


label {
color: blue;
font-weight: bold;
}

h1 {
color: maroon;
}



button {
color: beige;
background: blue;
}
.switch {
position: relative;
display: inline-block;
width: 60px;
height: 34px;
}

.switch input {
opacity: 0;
width: 0;
height: 0;
}

.slider {
position: absolute;
cursor: pointer;
top: 0;
left: 0;
right: 0;
bottom: 0;
background-color: #ccc;
-webkit-transition: .4s;
transition: .4s;
}

.slider:before {
position: absolute;
content: '';
height: 26px;
width: 26px;
left: 4px;
bottom: 4px;
background-color: white;
-webkit-transition: .4s;
transition: .4s;
}

input:checked + .slider {
background-color: #2196F3;
}

input:focus + .slider {
box-shadow: 0 0 1px #2196F3;
}

input:checked + .slider:before {
-webkit-transform: translateX(26px);
-ms-transform: translateX(26px);
transform: translateX(26px);
}

/* Rounded sliders */
.slider.round {
border-radius: 34px;
}

.slider.round:before {
border-radius: 50%;
}
body{
text-align:center;
}
</style>
</head>


<body>
<h1 style='color : white; background : dodgerblue; text-align:center'> Sun Rise And Set </h1>
<label for='dysr'>Day</label>
<input type='number' id='dysr' value='15' min='1' max='31'>
<label for='mosr'>Month</label>
<input type='number' id='mosr' value='8' min='1' max='12'>
<label for='yrsr'>Year</label>
<input type='number' id='yrsr' value='2020' min='2000' max='2200'><br><br>

<label for='tznsr'>Time Zone</label>
<input type='number' id='tznsr' value='0' min='-12' max='12'><br><br>


<label for='latisr'>Latitude</label>
<input type='text' id='latisr' value="+lat.ToString(CultureInfo.InvariantCulture)+ @">

<label for='longisr'>Logitude</label>
<input type='text' id='longisr' value="+lon.ToString(CultureInfo.InvariantCulture)+ @"><br><br>

<label style='padding:5px; color : brown'>Sunset</label>
<label class='switch'>
<input type='checkbox' checked onclick='onoff()' id='chk'>
<span class='slider round'></span>
</label>
<label style='padding: 5px; color: brown'>Sunrise</label>
<p id='Anglesr'></p>
<p id='tmsr'></p>

<br>



<canvas id='cnvsr' width='600' height='300'> canvas</canvas>


<br /><label> Dark All Day:</label>
<p id='sunabsr'></p>
<input type='text' id='sabssr' readonly><br>
<br /><label> Light All Day:</label>
<p id='sunab2sr'></p>
<input type='text' id='sabs2sr' readonly><br>
<p style='color : darkred; font-size:18px'>Note : Latitudes are positive north to equator and negative south to equator</p>

<hr />

<script>
function azimuth(jd, lat, lon, tz, index) {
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

var ha = (Math.acos(Math.cos(90.833 * rd) / (Math.cos(lat * rd) * Math.cos(dec * rd)) - Math.tan(lat * rd) * Math.tan(dec * rd))) * dg;
var snoon = ((720 - 4 * lon - eqtime + tz * 60) / 1440);

var srise = ((snoon * 1440 - ha * 4) / 1440) * 24;
var solartime = (srise * 60) + (4 * (lon - (15 * tz))) + eqtime;
if (solartime < 0) {
solartime = 1440 + solartime;
}
var hrangle = (solartime / 4) - 180;
if (solartime < 0) {
hrangle = (solartime / 4) + 180;
}
var znthangle = dg * Math.acos((Math.sin(lat * rd) * Math.sin(dec * rd)) + (Math.cos(lat * rd) * Math.cos(dec * rd) * Math.cos(hrangle * rd)));

var azm1a = ((Math.acos(((Math.sin((lat * rd)) * Math.cos((znthangle * rd))) - Math.sin((dec * rd))) / (Math.cos((lat * rd)) * Math.sin((znthangle * rd))))) * dg) + 180;

var azm1 = azm1a % 360;
var azm2a1 = (Math.acos(((Math.sin(lat * rd) * Math.cos(znthangle * rd)) - Math.sin(dec * rd)) / (Math.cos(lat * rd) * Math.sin((znthangle * rd))))) * dg;
var azm2a = 540 - azm2a1;
var azm2 = azm2a % 360;

var azm;
if (isNaN(hrangle)) { azm = 0 }

else if (hrangle > 0) {
azm = azm1;
}
else {
azm = azm2;
}
var sset = ((snoon * 1440 + ha * 4) / 1440) * 24;

var solartimest = (sset * 60) + (4 * (lon - (15 * tz))) + eqtime;
if (solartimest < 0) {
solartimest = 1440 + solartimest;
}
var hranglest = (solartimest / 4) - 180;
if (solartimest < 0) {
hranglest = (solartimest / 4) + 180;
}
var znthanglest = dg * Math.acos((Math.sin(lat * rd) * Math.sin(dec * rd)) + (Math.cos(lat * rd) * Math.cos(dec * rd) * Math.cos(hranglest * rd)));

var azm1ast = ((Math.acos(((Math.sin((lat * rd)) * Math.cos((znthanglest * rd))) - Math.sin((dec * rd))) / (Math.cos((lat * rd)) * Math.sin((znthanglest * rd))))) * dg) + 180;

var azm1st = azm1ast % 360;
var azm2a1st = (Math.acos(((Math.sin(lat * rd) * Math.cos(znthanglest * rd)) - Math.sin(dec * rd)) / (Math.cos(lat * rd) * Math.sin((znthanglest * rd))))) * dg;
var azm2ast = 540 - azm2a1st;
var azm2st = azm2ast % 360;

var azmst;
if (isNaN(hranglest)) { azmst = 0 }

else if (hranglest > 0) {
azmst = azm1st;
}
else {
azmst = azm2st;
}
var result;
switch (index) {
case 0:
result = azm;
break;
case 1:
result = azmst;
break;
case 2:
result = srise;
break;
case 3:
result = sset;
break;
case 4:
result = dec;

}
return result

}


</script>

<script>
function onoff() {
var chkb = document.getElementById('chk');
if (chkb.checked == true) {
dirctrssr();
}
else {
dirctstsr();
}
}
</script>



<script>
function dirctrssr() {
clearit();
var lat = document.getElementById('latisr').value / 1;
var lon = document.getElementById('longisr').value / 1;
var tz = document.getElementById('tznsr').value / 1;
var y = document.getElementById('yrsr').value / 1;
var m = document.getElementById('mosr').value / 1;
var d = document.getElementById('dysr').value / 1;
var jd = jdy(y, m, d, tz, 0);
var srhrs = azimuth(jd, lat, lon, tz, 2);
var drc = azimuth(jd, lat, lon, tz, 0);
var rd = Math.PI / 180;
var ang = rd * drc;
var canvas = document.getElementById('cnvsr');
var ctx = canvas.getContext('2d');
var x = 180;
var y = 150;
var radius = 120;
var startAngle = 0;
var endAngle = 2 * Math.PI;
var counterClockwise = false;
ctx.beginPath();
ctx.arc(x, y, radius, startAngle, endAngle, counterClockwise);
ctx.lineWidth = 2;
// line color
ctx.strokeStyle = 'black';
ctx.stroke();
ctx.fillStyle = 'aliceblue';
ctx.fill();

var line = canvas.getContext('2d');
var deg = ang - Math.PI / 2;
var b;
var a;


if (isNaN(srhrs)) {
document.getElementById('Anglesr').innerHTML = ' It is just crazy over here';
document.getElementById('tmsr').style.display = 'none';
b = y + (radius * Math.sin(175 * Math.PI / 180));
a = x + (radius * Math.cos(175 * Math.PI / 180));

}
else {
b = y + (radius * Math.sin(deg));
a = x + (radius * Math.cos(deg));
line.beginPath();
line.moveTo(x, y);
line.lineTo(a, b);
line.strokeStyle = 'green';
line.stroke();
line.strokeStyle = 'black';
line.moveTo(x - radius, y);
line.lineTo(x + radius, y);
line.moveTo(x, y - radius);
line.lineTo(x, y + radius);

line.lineWidth = 1;
line.stroke();

line.font = '20px Arial';
line.textAlign = 'center';
line.fillStyle = 'black';
line.fillText('N', x, y - radius - 10);
line.fillText('🧖‍♂️', x, y);
line.fillText('E', x + radius + 10, y);
line.fillText('S', x, y + radius + 20);
line.fillText('W', x - radius - 20, y);

line.fillStyle = 'red';
line.fillText('☀' + drc.toFixed(1), a, b);


var dec = azimuth(jd, lat, lon, tz, 4);
if (dec > 0) {

document.getElementById('sabssr').value = Math.round((dec - 90) * 10000) / 10000;
document.getElementById('sunabsr').innerHTML = 'Below Latitude';
document.getElementById('sabs2sr').value = Math.round((dec - 90) * 10000) / -10000;
document.getElementById('sunab2sr').innerHTML = 'Above Latitude';

}
else if (dec < 0) {
document.getElementById('sabssr').value = Math.round((dec + 90) * 10000) / 10000;
document.getElementById('sunabsr').innerHTML = 'Above Latitude';
document.getElementById('sabs2sr').value = Math.round((dec + 90) * 10000) / -10000;
document.getElementById('sunab2sr').innerHTML = 'Below Latitude';
}
else {

document.getElementById('sabssr').value = 'Sun Rays are right with the equator';
document.getElementById('sunabsr').innerHTML = 'Sun On Equator';
document.getElementById('sabs2sr').value = 'Sun Rays are right with the equator';
document.getElementById('sunab2sr').innerHTML = 'Sun On Equator';
}
var dark = document.getElementById('sabssr').value / 1;
var shadeang = (90 - dark);
var sa = (shadeang * Math.PI / 180) - Math.PI / 2;
var fa = ((360 - shadeang) * Math.PI / 180) - Math.PI / 2;
var crc = canvas.getContext('2d');

crc.beginPath();
if (dark > 0) {
crc.arc(x, y, radius, sa, fa, true);
}
else {
crc.arc(x, y, radius, sa, fa, false);
}
crc.strokeStyle = 'grey';
crc.lineWidth = 5;
crc.stroke();
crc.fillStyle = 'grey';
crc.fill();

document.getElementById('Anglesr').innerHTML = 'SunRise Angle :   ' + drc.toFixed(2) + '°';
document.getElementById('tmsr').style.display = 'initial';

document.getElementById('tmsr').innerHTML = ' SunRise Time    (' + parseInt(srhrs) + ' : ' + parseInt(srhrs * 60 % 60) + ')';

}
}
</script>

<script>
function dirctstsr() {
clearit();
var lat = document.getElementById('latisr').value / 1;
var lon = document.getElementById('longisr').value / 1;
var tz = document.getElementById('tznsr').value / 1;
var y = document.getElementById('yrsr').value / 1;
var m = document.getElementById('mosr').value / 1;
var d = document.getElementById('dysr').value / 1;
var jd = jdy(y, m, d, tz, 0);
var sthrs = azimuth(jd, lat, lon, tz, 3);
var drc = azimuth(jd, lat, lon, tz, 1);
var rd = Math.PI / 180;
var ang = rd * drc;
var canvas = document.getElementById('cnvsr');
var ctx = canvas.getContext('2d');
var x = 180;
var y = 150;
var radius = 120;
var startAngle = 0;
var endAngle = 2 * Math.PI;
var counterClockwise = false;
ctx.beginPath();
ctx.arc(x, y, radius, startAngle, endAngle, counterClockwise);
ctx.lineWidth = 2;
// line color
ctx.strokeStyle = 'black';
ctx.stroke();
ctx.fillStyle = 'aliceblue';
ctx.fill();

var line = canvas.getContext('2d');
var deg = ang - Math.PI / 2;
var b;
var a;
if (isNaN(sthrs)) {
document.getElementById('Anglesr').innerHTML = ' It is just crazy over here';
document.getElementById('tmsr').style.display = 'none';
b = y + (radius * Math.sin(200 * Math.PI / 180));
a = x + (radius * Math.cos(200 * Math.PI / 180));

}
else {
b = y + (radius * Math.sin(deg));
a = x + (radius * Math.cos(deg))

line.beginPath();
line.moveTo(x, y);
line.lineTo(a, b);

line.strokeStyle = 'green';
line.stroke();
line.strokeStyle = 'black';
line.moveTo(x - radius, y);
line.lineTo(x + radius, y);
line.moveTo(x, y - radius);
line.lineTo(x, y + radius);

line.lineWidth = 1;
line.stroke();

line.font = '20px Arial';
line.textAlign = 'center';
line.fillStyle = 'black';
line.fillText('N', x, y - radius - 10);
line.fillText('🧖‍♂️', x, y);
line.fillText('E', x + radius + 10, y);
line.fillText('S', x, y + radius + 20);
line.fillText('W', x - radius - 20, y);
line.fillStyle = 'red';
line.fillText('☀' + drc.toFixed(1), a, b);


var dec = azimuth(jd, lat, lon, tz, 4);
if (dec > 0) {

document.getElementById('sabssr').value = Math.round((dec - 90) * 10000) / 10000;
document.getElementById('sunabsr').innerHTML = 'Below Latitude';
document.getElementById('sabs2sr').value = Math.round((dec - 90) * 10000) / -10000;
document.getElementById('sunab2sr').innerHTML = 'Above Latitude';

}
else if (dec < 0) {
document.getElementById('sabssr').value = Math.round((dec + 90) * 10000) / 10000;
document.getElementById('sunabsr').innerHTML = 'Above Latitude';
document.getElementById('sabs2sr').value = Math.round((dec + 90) * 10000) / -10000;
document.getElementById('sunab2sr').innerHTML = 'Below Latitude';
}
else {

document.getElementById('sabssr').value = 'Sun Rays are right with the equator';
document.getElementById('sunabsr').innerHTML = 'Sun On Equator';
document.getElementById('sabs2sr').value = 'Sun Rays are right with the equator';
document.getElementById('sunab2sr').innerHTML = 'Sun On Equator';
}
var dark = document.getElementById('sabssr').value / 1;
var shadeang = (90 - dark);
var sa = (shadeang * Math.PI / 180) - Math.PI / 2;
var fa = ((360 - shadeang) * Math.PI / 180) - Math.PI / 2;
var crc = canvas.getContext('2d');

crc.beginPath();
if (dark > 0) {
crc.arc(x, y, radius, sa, fa, true);
}
else {
crc.arc(x, y, radius, sa, fa, false);
}
crc.strokeStyle = 'grey';
crc.lineWidth = 5;
crc.stroke();
crc.fillStyle = 'grey';
crc.fill();

document.getElementById('Anglesr').innerHTML = 'SunSet Angle :   ' + drc.toFixed(2) + '°';
document.getElementById('tmsr').style.display = 'initial';

document.getElementById('tmsr').innerHTML = ' SunSet Time    (' + parseInt(sthrs) + ' : ' + parseInt(sthrs * 60 % 60) + ')';
}
}
</script>

<script>
function clearit() {
var canvas = document.getElementById('cnvsr');
var ctx = canvas.getContext('2d');
ctx.clearRect(0, 0, canvas.width, canvas.height)
}
</script>

<script>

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
window.onload = function () {
document.getElementById('dysr').value = new Date().getDate();
document.getElementById('mosr').value = new Date().getMonth() + 1;
document.getElementById('yrsr').value = new Date().getFullYear();
document.getElementById('tznsr').value = new Date().getTimezoneOffset() / -60;
dirctrssr();

}
</script>
</body>
</html>

"
        };
    }
}
