/*
 * Shows a planet position calculator inside a MAUI web view by building one HTML page with
 * embedded JavaScript and handing it to the web view, after requesting an interstitial ad. C#
 * passes in only the starting latitude and longitude, written into the page's input fields, and
 * everything else is computed in the browser. The script turns the entered date, time and
 * time-zone offset into a Julian date and finds planet and Earth positions from orbital elements
 * through a Kepler solver. From these it derives distance, right ascension, declination, altitude,
 * azimuth, rise and set times, and a 24-hour elevation chart against the Sun.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Timer = System.Timers.Timer;

namespace SunCalc;
public partial class Planets : ContentPage
{

    /// <summary>
    /// The coordinates are formatted with the invariant culture so the decimal separator is always
    /// a dot, which the page's JavaScript `value/1` conversion can parse; under a comma-decimal
    /// culture, 51.5 would come out as "51,5" and turn into NaN in every calculation. Each value is
    /// spliced in unquoted as an input's value attribute, so 51.5 becomes value=51.5, and a
    /// negative value such as -33.9 stays a valid unquoted attribute. The user can still edit both
    /// fields in the page, and every recalculation reads the current field text, not these
    /// arguments.
    /// </summary>
    public Planets( double  lat , double  lon )
	{
		// Builds the XAML-defined controls, including the web view named wv. It must run before wv
		// is assigned below, or the field would still be null.
		InitializeComponent();
		// Asks the AdMob plugin to fetch an interstitial ad for the given ad unit. The load is
		// requested before the show call on the next line.
		CrossMauiMTAdmob.Current.LoadInterstitial("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID"); /*Loading ads*/
		// Requests display of the interstitial through the same plugin instance, during page
		// construction and before the web view content is set.
		CrossMauiMTAdmob.Current.ShowInterstitial(); /*Display ads*/
		// The HTML is a string literal, so JavaScript quotes are single quotes. Its window.onload
		// fills the date, time and zone fields from the device clock, overriding the markup
		// defaults, then calls selectplanet. jdy example: 1 Jan 2000, 12:00, zone 0 gives month 13
		// of 1999, b = 4 - 19 + 499 = 484, a2 = 428, a = 2450631.5, so jd = 2451545 and days = 0.
		// Rise and set are found by stepping 0.005 h from noon until altitude changes sign. If no
		// crossing occurs between -12 and 36 hours, the result is NaN. Results over 24 are shown
		// as next day and results under 0 as past day.
		wv.Source = new HtmlWebViewSource /*initial script*/
		{
			Html = @"<!DOCTYPE html>
<html>
<head>
<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title> Planets Calc</title>

</head>

<style>
table, th, tr, td {
border: 1px black solid;
border-collapse: collapse;
background: blueviolet;
color: white;
}

label {
color: darkblue;
font-weight: bold;
}


header {
background: rgb(88, 5, 5);
padding: 10px;
color: white;
font-size: 16px;
text-align: center;
font-weight: bold;
}


button {
color : white;
background : rgb(80, 2, 8);
}
</style>
<body>
<script src='https://cdn.jsdelivr.net/npm/echarts@5.3.1/dist/echarts.min.js'></script>
<header>
<nav>
Solar Planets Calculator |
privolin
</nav>

</header>
<br> <label>Select Planet : </label>
<select id='planets' onchange='selectplanet()'>
<option>Mercury</option>
<option>Venus</option>
<option>Earth</option>
<option>Mars</option>
<option>Jupiter</option>
<option>Saturn</option>
<option>Uranus</option>
<option>Neptune</option>
<option>Pluto</option>
</select>
<hr />
<label for='dy'>Day</label>
<input type='number' id='dy' value='3' min='1' max='31'  onchange='selectplanet()' />
<label for='mo'>Month</label>
<input type='number' id='mo' value='10' min='1' max='12' onchange='selectplanet()' />
<label for='yr'>Year</label>
<input type='number' id='yr' value='2020' min='2000' max='2050' onchange='selectplanet()' /><br><br>
<label for='hour'>Hour</label>
<input type='number' id='hour' value='12' min='0' max='23' onchange='selectplanet()' />

<label for='mint'>Minute</label>
<input type='number' id='mint' value='0' min='0' max='59' onchange='selectplanet()' />
<label for='sec'>Second</label>
<input type='number' id='sec' value='0' min='0' max='59' onchange='selectplanet()' />
<hr>
<br>
<label for='tzn'>TimeZone</label>
<input type='number' id='tzn' value='3' min='-12' max='12' onchange='selectplanet()' />
<input type='text' id='lct' hidden />

<label for='lati'>Latitude</label>
<input type='text' id='lati' value=" + lat.ToString(CultureInfo.InvariantCulture) + @" onchange='selectplanet()' />

<label for='longi'>Longitude</label>
<input type='text' id='longi'  value=" + lon.ToString(CultureInfo.InvariantCulture) + @"  onchange='selectplanet()' /><br><br>
<button onclick='selectplanet();altgrf()'>Refresh</button>

<hr>
<nav id='hd' style='background: rgb(69, 65, 65); color: white; text-align: center; font-size: 20px; padding: 10px;'></nav>
<div id='crt' style='height: 400px; width: 100%; background-color: lavender;'></div>
<nav  style='background: rgb(241, 238, 238); color: rgb(27, 27, 27); text-align: center; font-size: 15px; padding: 10px;'>Time In Hours</nav>
<p style='color : maroon;font-weight: bold '>Created with Apache echarts</p>
<hr/>
<table>
<th id='thm' colspan='3' style='color : beige ; background : rgb(2, 18, 35);'>Planet</th>

<tr>
<td >Distance To Planet</td>
<td id='distcell'></td>
<td id='distcell2'></td>
</tr>
<tr>
<td >Right Ascension</td>
<td id='racell'></td>
<td id='racell2'></t
</tr>
<tr>
<td>Declination</td>
<td id='deccell'></td>
<td id='deccell2'></td>
</tr>
<tr>
<td >Altitude</td>
<td id='altcell'></td>
<td id='altcell2'></td>
</tr>
<tr>
<td >Direction</td>
<td id='azcell'></td>
<td id='azcell2'></td>
</tr>
<tr>
<td >Zenith</td>
<td id='zncell'></td>
<td id='zncell2'></td>
</tr>
<tr>
<td>Planet Rise Time</td>
<td id='prs'></td>
<td> + / - (0 - 5)min.</td>
</tr>
<tr>
<td>Planet Set Time</td>
<td id='pst'></td>
<td> + / - (0 - 5)min.</td>
</tr>
</table>

<hr />

<script>
function selectplanet() {
var pl = document.getElementById('planets');
var i = pl.selectedIndex;
var g = pl.options[i].text;

var tzd = document.getElementById('tzn').value / 1;
var hr = document.getElementById('hour').value / 1;
var mn = document.getElementById('mint').value / 1;
var sc = document.getElementById('sec').value / 1;
var loct = hr * 1 + mn / 60 + sc/3600;
var year = document.getElementById('yr').value / 1;
var month = document.getElementById('mo').value / 1;
var day = document.getElementById('dy').value / 1;
document.getElementById('lct').value = loct;
var jd = jdy(year, month, day, tzd, loct);
var days = jd - 2451545;

if (i ==2){
window.alert('You are already on Planet Earth. Choose anothe planet');
return;
}
else{
document.getElementById('thm').innerHTML = g;
document.getElementById('hd').innerHTML = g + ' Visibilty Curve';
document.getElementById('distcell').innerHTML = solarp(days, i + 1, 1).toFixed(4) + ' AU';
document.getElementById('deccell').innerHTML = solarp(days, i + 1, 2).toFixed(2);
document.getElementById('racell').innerHTML = solarp(days, i + 1, 3).toFixed(2);
document.getElementById('racell2').innerHTML =(solarp(days, i + 1, 3)/15).toFixed(2) + ' hr';


document.getElementById('distcell2').innerHTML = (149.5978707 * solarp(days, i + 1, 1)).toFixed(1) + ' x' + 10 + '<sup>6</sup> Km' ;
var dec = document.getElementById('deccell').innerHTML/1;
var ra = document.getElementById('racell').innerHTML/1;
var lon = document.getElementById('longi').value/1;
var lat = document.getElementById('lati').value/1;
var elev1 =palt(jd, dec, ra, lat, lon);
document.getElementById('altcell').innerHTML =elev1.toFixed(2);
var azm = pazm(jd,dec,ra,lat,lon);
var azmr = 360 - azm;
document.getElementById('azcell').innerHTML =azm.toFixed(2);
document.getElementById('azcell2').innerHTML = Math.round(azmr*100)/100;
document.getElementById('zncell').innerHTML =pazm(jd,dec,ra,lat,lon,1).toFixed(2);


Prise();
var psset = Pset(dec,ra,lon,lat,loct = 12 , tzd);
if (psset > 24){
document.getElementById('pst').innerHTML = parseInt(psset - 24) + ' : ' + parseInt((psset-24)*60%60) + ' next day';
}
else if (psset < 0){
document.getElementById('pst').innerHTML = parseInt(psset + 24) + ' : ' + parseInt((psset+24)*60%60) + ' past day';
}
else{
document.getElementById('pst').innerHTML = parseInt(psset) + ' : ' + parseInt(psset*60%60);}
altgrf(); }
}
</script>

<script>
function range2pi(x) {
var tpi = 2 * Math.PI;

return x - tpi * parseInt(x / tpi);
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
function kepler(m, ecc, eps) {
var delta;
var e;
var v;
e = m;
delta = 0.005;

while (Math.abs(delta) > Math.pow(10, -eps)) {
delta = e - ecc * Math.sin(e) - m;
e = e - delta / (1 - ecc * Math.cos(e));

}
v = 2 * Math.atan(Math.sqrt((1 + ecc) / (1 - ecc)) * Math.tan(0.5 * e));
if (v < 0) { v = v + 2 * Math.PI; }
return v;
}

</script>

<script>
function rplanet(d, pnum, index) {

var v;
var m;
var i;
var o;
var p;
var a;
var e;
var l;
var r;

var rads = Math.PI / 180;
var rvec;

switch (pnum) {

case 1: //Mercury
i = (7.00487 - 0.000000178797 * d) * rads;
o = (48.33167 - 0.0000033942 * d) * rads;
p = (77.45645 + 0.00000436208 * d) * rads;
a = 0.38709893 + 0.0000000000180698 * d;
e = 0.20563069 + 0.000000000691855 * d;
l = range2pi(rads * (252.25084 + 4.092338796 * d));
break;

case 2:         //venus
i = (3.39471 - 0.0000000217507 * d) * rads;
o = (76.68069 - 0.0000075815 * d) * rads;
p = (131.53298 - 0.000000827439 * d) * rads;
a = 0.72333199 + 0.0000000000251882 * d;
e = 0.00677323 - 0.00000000135195 * d;
l = range2pi(rads * (181.97973 + 1.602130474 * d));
break;
case 3:          //earth
i = (0.00005 - 0.000000356985 * d) * rads;
o = (-11.26064 - 0.00013863 * d) * rads;
p = (102.94719 + 0.00000911309 * d) * rads;
a = 1.00000011 - 0.00000000000136893 * d;
e = 0.01671022 - 0.00000000104148 * d;
l = range2pi(rads * (100.46435 + 0.985609101 * d));
break;

case 4:        //'mars
i = (1.85061 - 0.000000193703 * d) * rads;
o = (49.57854 - 0.0000077587 * d) * rads;
p = (336.04084 + 0.00001187 * d) * rads;
a = 1.52366231 - 0.000000001977 * d;
e = 0.09341233 - 0.00000000325859 * d;
l = range2pi(rads * (355.45332 + 0.524033035 * d));
break;
case 5:       // 'jupiter
i = (1.3053 - 0.0000000315613 * d) * rads;
o = (100.55615 + 0.00000925675 * d) * rads;
p = (14.75385 + 0.00000638779 * d) * rads;
a = 5.20336301 + 0.0000000166289 * d;
e = 0.04839266 - 0.00000000352635 * d;
l = range2pi(rads * (34.40438 + 0.083086762 * d));
break;
case 6:      // 'saturn
i = (2.48446 + 0.0000000464674 * d) * rads;
o = (113.71504 - 0.0000121 * d) * rads;
p = (92.43194 - 0.0000148216 * d) * rads;
a = 9.53707032 - 0.0000000825544 * d;
e = 0.0541506 - 0.0000000100649 * d;
l = range2pi(rads * (49.94432 + 0.033470629 * d));
break;
case 7:        // 'uranus
i = (0.76986 - 0.0000000158947 * d) * rads;
o = (74.22988 + 0.0000127873 * d) * rads;
p = (170.96424 + 0.0000099822 * d) * rads;
a = 19.19126393 + 0.0000000416222 * d;
e = 0.04716771 - 0.00000000524298 * d;
l = range2pi(rads * (313.23218 + 0.011731294 * d));
break;
case 8:        // 'neptune
i = (1.76917 - 0.0000000276827 * d) * rads;
o = (131.72169 - 0.0000011503 * d) * rads;
p = (44.97135 - 0.00000642201 * d) * rads;
a = 30.06896348 - 0.0000000342768 * d;
e = 0.00858587 + 0.000000000688296 * d;
l = range2pi(rads * (304.88003 + 0.0059810572 * d));
break;
case 9:        // 'pluto
i = (17.14175 + 0.0000000841889 * d) * rads;
o = (110.30347 - 0.0000002839 * d) * rads;
p = (224.06676 - 0.00000100578 * d) * rads;
a = 39.48168677 - 0.0000000210574 * d;
e = 0.24880766 + 0.00000000177002 * d;
l = range2pi(rads * (238.92881 + 0.00397557152635181 * d));
break;
}

m = range2pi(l - p);
v = kepler(m, e, 8);
r = a * (1 - e * e) / (1 + e * Math.cos(v));

switch (index) {
case 1:    // 'x coordinate
rvec = r * (Math.cos(o) * Math.cos(v + p - o) - Math.sin(o) * Math.sin(v + p - o) * Math.cos(i));
break;
case 2:    //'y coordinate
rvec = r * (Math.sin(o) * Math.cos(v + p - o) + Math.cos(o) * Math.sin(v + p - o) * Math.cos(i));
break;
case 3:   // 'z coordinate
rvec = r * (Math.sin(v + p - o) * Math.sin(i));
break;
}


return rvec;
}

</script>

<script>

function solarp(d, pnum, index) {

var x, y, z, v, m, i, o, p, a, e, l, r, xe, ye, ze, s1, so, si, c1, ci, co, plnt;
var dt = new Date();

switch (pnum) {

case 1: //Mercury
i = (7.00487 - 0.000000178797 * d) * Math.PI / 180;
o = (48.33167 - 0.0000033942 * d) * Math.PI / 180;
p = (77.45645 + 0.00000436208 * d) * Math.PI / 180;
a = 0.38709893 + 0.0000000000180698 * d;
e = 0.20563069 + 0.000000000691855 * d;
l = range2pi(Math.PI / 180 * (252.25084 + 4.092338796 * d));
break;

case 2:         //venus
i = (3.39471 - 0.0000000217507 * d) * Math.PI / 180;
o = (76.68069 - 0.0000075815 * d) * Math.PI / 180;
p = (131.53298 - 0.000000827439 * d) * Math.PI / 180;
a = 0.72333199 + 0.0000000000251882 * d;
e = 0.00677323 - 0.00000000135195 * d;
l = range2pi(Math.PI / 180 * (181.97973 + 1.602130474 * d));
break;
case 3:          //earth
i = (0.00005 - 0.000000356985 * d) * Math.PI / 180;
o = (-11.26064 - 0.00013863 * d) * Math.PI / 180;
p = (102.94719 + 0.00000911309 * d) * Math.PI / 180;
a = 1.00000011 - 0.00000000000136893 * d;
e = 0.01671022 - 0.00000000104148 * d;
l = range2pi(Math.PI / 180 * (100.46435 + 0.985609101 * d));
break;

case 4:        //'mars
i = (1.85061 - 0.000000193703 * d) * Math.PI / 180;
o = (49.57854 - 0.0000077587 * d) * Math.PI / 180;
p = (336.04084 + 0.00001187 * d) * Math.PI / 180;
a = 1.52366231 - 0.000000001977 * d;
e = 0.09341233 - 0.00000000325859 * d;
l = range2pi(Math.PI / 180 * (355.45332 + 0.524033035 * d));
break;
case 5:       // 'jupiter
i = (1.3053 - 0.0000000315613 * d) * Math.PI / 180;
o = (100.55615 + 0.00000925675 * d) * Math.PI / 180;
p = (14.75385 + 0.00000638779 * d) * Math.PI / 180;
a = 5.20336301 + 0.0000000166289 * d;
e = 0.04839266 - 0.00000000352635 * d;
l = range2pi(Math.PI / 180 * (34.40438 + 0.083086762 * d));
break;
case 6:      // 'saturn
i = (2.48446 + 0.0000000464674 * d) * Math.PI / 180;
o = (113.71504 - 0.0000121 * d) * Math.PI / 180;
p = (92.43194 - 0.0000148216 * d) * Math.PI / 180;
a = 9.53707032 - 0.0000000825544 * d;
e = 0.0541506 - 0.0000000100649 * d;
l = range2pi(Math.PI / 180 * (49.94432 + 0.033470629 * d));
break;
case 7:        // 'uranus
i = (0.76986 - 0.0000000158947 * d) * Math.PI / 180;
o = (74.22988 + 0.0000127873 * d) * Math.PI / 180;
p = (170.96424 + 0.0000099822 * d) * Math.PI / 180;
a = 19.19126393 + 0.0000000416222 * d;
e = 0.04716771 - 0.00000000524298 * d;
l = range2pi(Math.PI / 180 * (313.23218 + 0.011731294 * d));
break;
case 8:        // 'neptune
i = (1.76917 - 0.0000000276827 * d) * Math.PI / 180;
o = (131.72169 - 0.0000011503 * d) * Math.PI / 180;
p = (44.97135 - 0.00000642201 * d) * Math.PI / 180;
a = 30.06896348 - 0.0000000342768 * d;
e = 0.00858587 + 0.000000000688296 * d;
l = range2pi(Math.PI / 180 * (304.88003 + 0.0059810572 * d));
break;
case 9:        // 'pluto
i = (17.14175 + 0.0000000841889 * d) * Math.PI / 180;
o = (110.30347 - 0.0000002839 * d) * Math.PI / 180;
p = (224.06676 - 0.00000100578 * d) * Math.PI / 180;
a = 39.48168677 - 0.0000000210574 * d;
e = 0.24880766 + 0.00000000177002 * d;
l = range2pi(Math.PI / 180 * (238.92881 + 0.00397557152635181 * d));
break;
}

m = range2pi(l - p);
v = kepler(m, e, 8);
r = a * (1 - e * e) / (1 + e * Math.cos(v));

s1 = Math.sin(v + p - o);
si = Math.sin(i);
so = Math.sin(o);
c1 = Math.cos(v + p - o);
ci = Math.cos(i);
co = Math.cos(o);
x = r * (co * c1 - so * s1 * ci);
y = r * (so * c1 + co * s1 * ci);
z = r * (s1 * si);



i = (0.00005 - 0.000000356985 * d) * Math.PI / 180;
o = (-11.26064 - 0.00013863 * d) * Math.PI / 180;
p = (102.94719 + 0.00000911309 * d) * Math.PI / 180;
a = 1.00000011 - 0.00000000000136893 * d;
e = 0.01671022 - 0.00000000104148 * d;
l = range2pi(Math.PI / 180 * (100.46435 + 0.985609101 * d));


m = range2pi(l - p);
v = kepler(m, e, 8);
r = a * (1 - e * e) / (1 + e * Math.cos(v));

s1 = Math.sin(v + p - o);
si = Math.sin(i);
so = Math.sin(o);
c1 = Math.cos(v + p - o);
ci = Math.cos(i);
co = Math.cos(o);
xe = r * (co * c1 - so * s1 * ci);
ye = r * (so * c1 + co * s1 * ci);
ze = r * (s1 * si);

x = x - xe;
y = y - ye;




ecl = 23.429292 * Math.PI / 180;     //value for J2000.0 frame
xe = x;
ye = y * Math.cos(ecl) - z * Math.sin(ecl);
ze = y * Math.sin(ecl) + z * Math.cos(ecl);




switch (index) {

case 1:

plnt = Math.sqrt(Math.pow(xe, 2) + Math.pow(ye, 2) + Math.pow(ze, 2));
break;

case 2:

plnt = Math.atan(ze / Math.sqrt(Math.pow(xe, 2) + Math.pow(ye, 2)));
plnt = plnt * 180 / Math.PI;
break;

case 3:

plnt = Math.atan2(ye, xe) * 180 / Math.PI;
if (plnt < 0) {
plnt = 360 + plnt;
}

}

return plnt;

}

</script>

<script>
function days_passed(dt) {

var current = new Date(dt.getTime());
var previous = new Date(dt.getFullYear(), 0, 1);

return Math.ceil((current - previous + 1) / 86400000);

}
</script>

<script>
window.onload = function() {
var dnow = new Date();
document.getElementById('dy').value = dnow.getDate();
document.getElementById('mo').value = dnow.getMonth() + 1;
document.getElementById('yr').value = dnow.getFullYear();
document.getElementById('hour').value = dnow.getHours();
document.getElementById('mint').value = dnow.getMinutes();
document.getElementById('sec').value = dnow.getSeconds();
document.getElementById('tzn').value = dnow.getTimezoneOffset() / -60;
selectplanet();
}
</script>
<script>
function Prise()
{
var loct = 12;
var tz = document.getElementById('tzn').value / 1;
var dec = document.getElementById('deccell').innerHTML/1;
var ra = document.getElementById('racell').innerHTML/1;
var lon = document.getElementById('longi').value/1;
var lat = document.getElementById('lati').value/1;
var yrr = document.getElementById('yr').value / 1;
var m = document.getElementById('mo').value / 1;
var day = document.getElementById('dy').value / 1;
var jd =jdy(yrr, m, day, tz, loct); //Jdy(day, m, yrr, tz, loct);
var alt = palt(jd ,dec,ra,lat,lon);

if (alt < 0)
{

while (alt <= 0 && loct < 36)
{
loct += 0.005;
jd = jdy(yrr, m, day, tz, loct);
alt = palt(jd ,dec,ra,lat,lon);
}


}
if (alt > 0)
{
while (alt >= 0 && loct > -12)
{
loct =loct - 0.005;
jd = jdy(yrr, m, day, tz, loct);
alt = palt(jd ,dec,ra,lat,lon);
}

}
// No rise within a day either side of noon: the planet stays up or down all day.
if (loct >= 36 || loct <= -12) { loct = NaN; }
if (loct > 24){
document.getElementById('prs').innerHTML = parseInt(loct - 24) + ' : ' + parseInt((loct-24)*60%60) + ' next day';
}
else if (loct < 0){
document.getElementById('prs').innerHTML = parseInt(loct + 24) + ' : ' + parseInt((loct+24)*60%60) + ' past day';
}
else{
document.getElementById('prs').innerHTML = parseInt(loct) + ' : ' + parseInt(loct*60%60);}


}
</script>

<script>

function Pset(dec,ra,lon,lat,loct = 12 , tz)
{


var yrr = document.getElementById('yr').value / 1;
var m = document.getElementById('mo').value / 1;
var day = document.getElementById('dy').value / 1;
var jd =jdy(yrr, m, day, tz, loct);
var alt = palt(jd ,dec,ra,lat,lon);

if (alt < 0)
{

while (alt <= 0 && loct > -12)
{
loct -= 0.005;
jd = jdy(yrr, m, day, tz, loct);
alt = palt(jd ,dec,ra,lat,lon);
}


}
if (alt > 0)
{
while (alt >= 0 && loct < 36)
{
loct +=0.005;
jd = jdy(yrr, m, day, tz, loct);
alt = palt(jd ,dec,ra,lat,lon);
}

}
// No set within a day either side of noon: the planet stays up or down all day.
if (loct >= 36 || loct <= -12) { loct = NaN; }
return loct;


}

</script>


<script>
function palt(jd, dec, ra, lat, lon) {

var jc = (jd - 2451545) / 36525;
var jc2 = Math.pow(jc, 2);
var jc3 = Math.pow(jc, 3);
var term2 = 360.98564736629 * (jd - 2451545);
var term3 = 0.000387933 * jc2;
var term4 = jc3 / 38710000;

var lst = (280.46061837 + term2 + term3 - term4 + lon * 1) % 360;

var lha;
if (lst > ra) {
lha = lst - ra;
}

else {
lha = lst - ra + 360;
}
var elev1 = Math.asin(Math.cos((Math.PI / 180) * lat) * Math.cos((Math.PI / 180) * dec) * Math.cos((Math.PI / 180) * lha) + Math.sin((Math.PI / 180) * lat) * Math.sin((Math.PI / 180) * dec)) / (Math.PI / 180);
return elev1;

}

</script>
<script>
function pazm(jd, dec, ra, lat, lon , i = 0){
var jc = (jd - 2451545) / 36525;
var jc2 = Math.pow(jc, 2);
var jc3 = Math.pow(jc, 3);
var term2 = 360.98564736629 * (jd - 2451545);
var term3 = 0.000387933 * jc2;



var term4 = jc3 / 38710000;

var lst = (280.46061837 + term2 + term3 - term4 + lon * 1) % 360;

var lha;
if (lst > ra) {
lha = lst - ra;
}

else {
lha = lst - ra + 360;
}


var znthangle = (Math.acos(Math.sin(lat * Math.PI / 180) * Math.sin(dec * Math.PI / 180) + Math.cos(lat * Math.PI / 180) * Math.cos(dec * Math.PI / 180) * Math.cos(lha * Math.PI / 180)));
var azm1a = ((Math.acos(((Math.sin((lat * Math.PI / 180)) * Math.cos((znthangle))) - Math.sin((dec * Math.PI / 180))) / (Math.cos((lat * Math.PI / 180)) * Math.sin((znthangle))))) * 180 / Math.PI) + 180;
var azm1 = azm1a % 360;
var azm2a1 = (Math.acos(((Math.sin((lat * Math.PI / 180)) * Math.cos((znthangle))) - Math.sin((dec * Math.PI / 180))) / (Math.cos(lat * Math.PI / 180) * Math.sin(znthangle)))) * (180 / Math.PI);
var azm2 = (540 - azm2a1) % 360;

var azm = azm2;
if (lha < 180) {
azm = azm1;
}
switch (i) {
case 0:
azm = azm;
break;
case 1:
azm = znthangle * 180/Math.PI ;
}
return azm;
}
</script>


<script>
function altgrf(){
var dps = [];
var dsn = [];
var tzd = document.getElementById('tzn').value / 1;
var year = document.getElementById('yr').value / 1;
var month = document.getElementById('mo').value / 1;
var day = document.getElementById('dy').value / 1;
var dec = document.getElementById('deccell').innerHTML/1;
var ra = document.getElementById('racell').innerHTML/1;
var lon = document.getElementById('longi').value/1;
var lat = document.getElementById('lati').value/1;
var jd ;
var alt;
for (var t = 0 ; t <24 ; t +=0.05){
jd = jdy(year, month, day, tzd, t);
alt = palt(jd,dec,ra,lat,lon);

dps.push([
decideg(t),
alt.toFixed(2),
]);
dsn.push([
decideg(t),
SunElev(jd ,lat, lon ,t ,tzd).toFixed(2)
]);
}
var dom = document.getElementById('crt');
var myChart = echarts.init(dom);
var option;
option = {
animation: true,
grid: {
top: 40,
left: 50,
right: 40,
bottom: 50
},

tooltip: {
trigger: 'axis'
},
legend: {
},
xAxis: {
type: 'category',
title: 'Time',
name : 'Time',
minorTick: {
show: true
},
minorSplitLine: {
show: true
},
axisLabel: {
formatter: value => value
},
},
yAxis: {
name: 'Elevation',
min: -90,
max: 90,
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

series: [
{
type: 'line',
name: 'Planet',
showSymbol: false,
clip: true,
data: dps,
color: 'dodgerblue',
lineStyle: {
width: 5
},
tooltip: {
valueFormatter: value => value + '°'
},
},
{
type: 'line',
name: 'Sun',
showSymbol: false,
clip: true,
data: dsn,
color: 'darkorange',
lineStyle: {
width: 5
},
tooltip: {
valueFormatter: value => value + '°'
}
}
]
};
myChart.setOption(option);
function decideg(x){
return parseInt(x) + ' : ' + parseInt (x * 60 % 60);
}
}


</script>
<script>
function SunElev(jd,lat,  lon , loct , tz){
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

var sunalt = 90 - znthangle / 1;
return sunalt;
}
</script>

</body>
</html>
"
            };
        }
    }
