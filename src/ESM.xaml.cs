/*
 * Shows a web page that computes the Moon's elongation, the Sun–Moon angle seen from Earth, for a
 * chosen date, time, time zone and position, and charts it across the month. The constructor puts
 * the latitude and longitude it receives into the page's input fields. Everything else runs as
 * script inside the web view. When the page loads, it fills the date fields from the device clock.
 * It then recomputes on every input change: date and time become a Julian day, which feeds the
 * elongation routine behind the readout, a daily chart at 18:00 local time, and the full- and
 * new-moon estimates.
 */
namespace SunCalc;

public partial class ESM : ContentPage
{
    /// <summary>
    /// lat and lon are written with the invariant culture so the page always gets a dot as the
    /// decimal separator. The script turns field text into a number by dividing by 1, and a comma
    /// form such as 12,5 would become NaN. The values go into the value attributes without quotes,
    /// which HTML accepts for a plain number like -33.86. The time zone field starts empty and is
    /// filled by the page script from the device's UTC offset; for example, an offset of -330
    /// minutes divided by -60 gives 5.5 hours.
    /// </summary>
    public ESM(double lat, double lon)
    {
        // Loads the XAML first so that the named web view wv exists before its Source is assigned
        // in the next statement; assigning it earlier would hit a null reference.
        InitializeComponent();
        // In the script, jdy turns local date and clock time into a Julian day: January and
        // February count as months 13 and 14 of the prior year, b adds the Gregorian leap
        // correction, and the zone is subtracted as a day fraction; 1 January 2000, 12:00, zone 0
        // gives 2451545. sem counts Julian centuries from that day, builds the Moon's ecliptic
        // longitude and latitude from arcsecond series (1296000 per turn, 206264.8062 per radian)
        // and the Sun's longitude, then returns their angular separation plus a small correction.
        // newfull samples days 0 to 31 every five minutes; the largest value marks full moon, the
        // smallest new moon.
        wv.Source = new HtmlWebViewSource
        {
            Html = @"<html>
<head>

<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>EMS Angle</title>
<style>

label {
color: maroon;
font-weight: 600;
}

button {
background-color: blanchedalmond;
color: blue;
}

h5, footer {
text-align: center;
background-color: moccasin;
color: black;
}

body {
text-align: center;
}
#chart{
height: 400px;
width: 100%
}
nav {
background-color: maroon;
color:white;
font-size:18px;
}
</style>
</head>
<body>
<script type='text/javascript' src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>

<h5>Moon Elongation (Sun-Earth-Moon Angle)</h5>
<label for='d'>Day</label>
<input type='number' id='d' min='1' max='31' onchange='vals()'>
<label for='mms'>Month</label>
<input type='number' id='m' min='1' max='12' onchange='vals()'>
<label for='yms'>Year</label>
<input type='number' id='y' min='2000' max='2099' onchange='vals()'><br />
<label for='hour'>Hour</label>
<input type='number' id='hour' value='0' min='0' max='23' onchange='vals()'>

<label for='mint'>Minute</label>
<input type='number' id='min' value='0' min='0' max='60' onchange='vals()'>
<label for='sec'>Second</label>
<input type='number' id='sec' value='0' min='0' max='60' onchange='vals()'><br />
<hr />

<label>TimeZone</label>
<input type='number' id='tz' min='-12' max='12' onchange='vals()'>

<label for='lati'>Lat</label>
<input type='text' id='lati' value="+lat.ToString(System.Globalization.CultureInfo.InvariantCulture)+@" onchange='vals()'>

<label for='longi'>Lon</label>
<input type='text' id='longi' value="+lon.ToString(System.Globalization.CultureInfo.InvariantCulture)+@" onchange='vals()'><br><br>
<button onclick='valstoday();vals()'>Refresh</button> <hr>

<p id='fullm' style='color:blue; font-weight:600'></p>
<p id='newm' style='color:blue; font-weight:600'></p>
<nav>ARCL at 18 hrs local time</nav>
<div id='chart'></div>
<label>Elongation For the above DateTime</label><br>
<input type='text' id='sem' readonly><br><hr>
The elongation of the Moon (also called sun observer target) is the apparent angular distance of the center of the Moon from the center of the Sun as seen by a particular observer. - Jane Doe.
The Moon's elongation approaches zero near the time of New Moon and approaches 180° near the time of Full Moon, but it rarely reaches either of these limits. - Jane Doe.
<footer>Solar Calculations. Created with Apache echarts</footer>
<script>
function sem(jd, lat, lon) {
var jc = (jd - 2451545) / 36525;
var jc2 = Math.pow(jc, 2);
var jc3 = Math.pow(jc, 3);
var term2 = 360.98564736629 * (jd - 2451545);
var term3 = 0.000387933 * jc2;

var term4 = jc3 / 38710000;

var lst = (280.46061837 + term2 + term3 - term4 + lon * 1) % 360;

var l0 = 0.606433 + 1336.855225 * jc - parseInt(0.606433 + 1336.855225 * jc);
var l = 2 * Math.PI * (0.374897 + 1325.55241 * jc - parseInt(0.374897 + 1325.55241 * jc));
var ls = 2 * Math.PI * (0.993133 + 99.997361 * jc - parseInt(0.993133 + 99.997361 * jc));
var d = 2 * Math.PI * (0.827361 + 1236.853086 * jc - parseInt(0.827361 + 1236.853086 * jc));
var f = 2 * Math.PI * (0.259086 + 1342.227825 * jc - parseInt(0.259086 + 1342.227825 * jc));
var dl = 22640 * Math.sin(l) - 4586 * Math.sin(l - 2 * d) + 2370 * Math.sin(2 * d) + 769 * Math.sin(2 * l) - 668 * Math.sin(ls) - 412 * Math.sin(2 * f) - 212 * Math.sin(2 * l - 2 * d) - 206 * Math.sin(l + ls - 2 * d) + 192 * Math.sin(l + 2 * d) - 165 * Math.sin(ls - 2 * d) - 125 * Math.sin(d) - 110 * Math.sin(l + ls) + 148 * Math.sin(l - ls) - 55 * Math.sin(2 * f - 2 * d);
var s = f + (dl + 412 * Math.sin(2 * f) + 541 * Math.sin(ls)) / 206264.8062;
var h = f - 2 * d
var n = (-526 * Math.sin(h)) + (44 * Math.sin(l + h)) - (31 * Math.sin(-l + h)) - (23 * Math.sin(ls + h)) + (11 * Math.sin(-ls + h)) - (25 * Math.sin(-2 * l + f)) + (21 * Math.sin(-l + f));
var lmoon = 2 * Math.PI * ((l0 + (dl / 1296000)) - parseInt(l0 + (dl / 1296000)));
var bmoon = (18520 * Math.sin(s) + n) / 206264.8062;
var x = Math.cos(bmoon) * Math.cos(lmoon);
var v = Math.cos(bmoon) * Math.sin(lmoon);
var w = Math.sin(bmoon);
var y = Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v - Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var z = Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v + Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var rho = Math.sqrt(1 - Math.pow(z, 2));
var dec = Math.atan(z / rho) * (180 / Math.PI);
var ra
if (24 * Math.atan(y / (x + rho)) / Math.PI > 0) {
ra = 24 * Math.atan(y / (x + rho)) / Math.PI;
}

else {
ra = (24 * Math.atan(y / (x + rho)) / Math.PI) + 24;
}
var lha;
if (lst > (15 * ra)) {
lha = lst - (15 * ra);
}

else {
lha = lst - (15 * ra) + 360;
}

var elev1 = Math.cos((Math.PI / 180) * lat) * Math.cos((Math.PI / 180) * dec) * Math.cos((Math.PI / 180) * lha) + Math.sin((Math.PI / 180) * lat) * Math.sin((Math.PI / 180) * dec);
elev1 = Math.asin(elev1) * (180 / Math.PI);
var lsun = (280.4664567 + 360007.6982779 * jc / 10 + 0.03032028 * Math.pow(jc, 2) / 100 + Math.pow(jc, 3) / 49931000) % 360;
var theta = lsun + (1.9146 - 0.004817 * jc - 0.000014 * Math.pow(jc, 2)) * Math.sin(ls) + (0.019993 - 0.000101 * jc) * Math.sin(2 * ls) + 0.00029 * Math.sin(3 * ls);
var d2 = Math.acos(Math.cos(lmoon - (Math.PI / 180) * theta) * Math.cos(bmoon)) * (180 / Math.PI);
var i = 180 - d2 - 0.1468 * (1 - 0.0549 * Math.sin(ls)) * Math.sin((Math.PI / 180) * d2) / (1 - 0.0167 * Math.sin((Math.PI / 180) * theta));

return (180 - i);
}

</script>

<script>
function vals() {
var day = document.getElementById('d').value / 1;
var month = document.getElementById('m').value / 1;
var year = document.getElementById('y').value / 1;
var h = document.getElementById('hour').value / 1;
var mint = document.getElementById('min').value / 1;
var second = document.getElementById('sec').value / 1;
var lat = document.getElementById('lati').value / 1;
var lon = document.getElementById('longi').value / 1;
var zn = document.getElementById('tz').value / 1;
var lct = h + mint / 60 + second / 3600;
var j = jdy(year, month, day, zn, lct);
document.getElementById('sem').value = sem(j, lat, lon).toFixed(2) + '°';
var dom = document.getElementById('chart');
var myChart = echarts.init(dom);
var dp = [];

var jdch = jdy(year, month, 0, zn, 0);
var semang = sem(jdch, lat, lon);
for (var h = 1; h <= new Date(year, month, 0).getDate(); h++) {
jdch = jdy(year, month, h, zn, 18);
semang = sem(jdch, lat, lon);
dp.push([dateFromDay(h, month, year), semang.toFixed(2)]); //

}

var option;
option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},
legend: { left: 'right' },
title: { text: 'EMS Angel', left: 'center' },
xAxis: {
type: 'category',
name: 'Day',
minorTick: {
show: true
},

minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value
}
},
yAxis: {

name: 'SEM Angle',
type: 'value',
min: 0,
max: 180,
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value + '°'
}


},
tooltip: {
trigger: 'axis'
},

series: [
{
name: 'SEM',
type: 'line',
showSymbol: false,
clip: true,
color: 'blue',
lineStyle: {
opacity: 1,
width: 4
},
data: dp,
tooltip: {
valueFormatter: value => value + ' °'
}
}
]
};

if (option && typeof option === 'object') {
myChart.setOption(option);
}
document.getElementById('fullm').innerHTML = 'Full Moon : ' + newfull(month, year, 0);
document.getElementById('newm').innerHTML = 'New Moon : ' + newfull(month, year, 1);;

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
function dateFromDay(day, m, y) {
var date = new Date(y, m, 0);
return new Date(date.setDate(day)).toLocaleDateString();
}
//
function newfull(month, year, index) {
var dpx = [];
var dpy = [];
var dpz = [];
var jdch = 0;
var semang = sem(jdch, lat, lon);
for (var h = 0; h <= 31; h++) {
for (var t = 0; t <= 23.999; t += 1 / 12) {
jdch = jdy(year, month, h, zn, t);
semang = sem(jdch, lat, lon);
dpx.push(h);
dpy.push(semang);
dpz.push(t);
}
}

var max = Math.max(...dpy);
var min = Math.min(...dpy);
var indmx = dpy.indexOf(max);
var indmn = dpy.indexOf(min);
var maxdt = dpx[indmx];
var mindt = dpx[indmn]
var maxtm = dpz[indmx];
var mintm = dpz[indmn];

var result = '';
switch (index) {
case 0:
result = dateFromDay(maxdt, month, year) + '  (' + parseInt(maxtm) + ' : ' + parseInt(maxtm * 60 % 60) + ' )';
break;
case 1:
result = dateFromDay(mindt, month, year) + '  (' + parseInt(mintm) + ' : ' + parseInt(mintm * 60 % 60) + ' )';
break;
}
return result;
}
}
</script>
<script>
window.onload = function () {
valstoday();
vals();

}

</script>
<script>
function valstoday() {
var dt = new Date();
document.getElementById('d').value = dt.getDate();
document.getElementById('m').value = dt.getMonth() + 1;
document.getElementById('y').value = dt.getFullYear();
document.getElementById('hour').value = dt.getHours();
document.getElementById('min').value = dt.getMinutes();
document.getElementById('sec').value = dt.getSeconds();
document.getElementById('tz').value = dt.getTimezoneOffset() / -60;
}
</script>


</body>
</html>
"
        };
    }
}
