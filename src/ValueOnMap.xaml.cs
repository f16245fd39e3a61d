/*
 * Builds a page that shows an interstitial ad and then a self-contained HTML page with a draggable
 * map pin, date fields and a Sun/Moon table. All the astronomy runs in the page's JavaScript.
 * Moving, hovering or clicking the pin reads its latitude and longitude and the day, month and
 * year fields, and turns the date into a Julian day. From that it computes sunrise, sunset, solar
 * noon, moonrise, moonset and the Moon's meridian pass as decimal UTC hours. These are shown as
 * hour : minute and also kept in hidden inputs, so a separate button can shift them by a time-zone
 * offset the user types in.
 */
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob;

namespace SunCalc;

public partial class ValueOnMap : ContentPage
{
	/// <summary>
	/// Does all its work at construction: the ad calls, then the HTML string, then the source
	/// assignment. Nothing is recalculated on the C# side afterwards, because every later result
	/// comes from scripts inside the loaded page reacting to pin events and the time-zone button.
	/// </summary>
	public ValueOnMap()
	{
		// Runs first so the page's XAML-defined content exists before the rest of the constructor
		// touches it.
		InitializeComponent();
        // Requests an interstitial for the given ad unit id through the plugin's shared Current
        // instance. This call and the show call below run each time a new instance of this page is
        // constructed.
        CrossMauiMTAdmob.Current.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
        // Asks the plugin to display the interstitial straight after the load request, before any
        // HTML is assigned below.
        CrossMauiMTAdmob.Current.ShowInterstitial();
        // The page's markup, styles and scripts all come from the inline string below rather than
        // from a URL, though the page pulls the map library from the network. window.onload fills
        // the date fields with today's local date, but the table stays empty until the pin is
        // hovered, clicked or dragged. Editing the date later needs another pin event. Where the
        // Sun never reaches the horizon, sunalt's acos gets an argument beyond ±1 and returns NaN,
        // which then appears in the table.
        var htmlSource = new HtmlWebViewSource();
        // jdy turns a date and hour into a Julian day, treating January and February as months 13
        // and 14 of the prior year. For 2000-01-01 at 0 h: year 1999, b = 4 - 19 + 499 = 484, a2 =
        // 428, and 365*1999 + 1720996.5 = 2450631.5, so jd = 2450631.5 + 484 + 428 + 1 =
        // 2451544.5. sunalt counts centuries from 2451545, derives declination and the equation of
        // time in minutes, and puts noon at (720 - 4*lon - eqtime)/1440 day. Rise and set sit 4*ha
        // minutes either side, with ha taken for a zenith of 90.833 degrees.
        htmlSource.Html = @"<!DOCTYPE html>
<html>
<head>
<meta name='viewport' content='width=device-width, initial-scale=1.0'>

<title>pushpindrageventsHTML</title>
<meta http-equiv='Content-Type' content='text/html; charset=utf-8' />
<style type='text/css'>

.grid-container {
display: grid;
grid-template-columns: auto auto auto auto;
background-color: darkslategray;
padding: 8px;
}

.grid-item {
background-color: rgba(255, 255, 255, 0.8);
border: 1px solid rgba(0, 0, 0, 0.8);
padding: 5px;
font-size: 12px;
text-align: center;
color:mediumblue;
}
html {
scroll-behavior: smooth;
}
#declare{
padding : 5px;
color : darkred;
font-size:12px;
}
table, th, td {
border: 1px solid black;
border-collapse: collapse;
width: auto;
padding:8px;
}
th{
background-color:gold;
color:blue;
}
</style>
</head>
<body>

<label for='dms'>Day</label>
<input type='number' id='d' min='1' max='31'>
<label for='mms'>Month</label>
<input type='number' id='m' min='1' max='12'>
<label for='yms'>Year</label>
<input type='number' id='y' min='2000' max='2099'><br /><br />
<table>
    
        <tr>
            <th>Parameter</th>
            <th>Sun</th>
            <th>Moon</th>
        </tr>
        <tr>
            <td >Rise</td>
            <td id='sr'></td>
            <td id='mr'></td>
        </tr>
        <tr>
            <td >Set</td>
            <td id='st'></td>
            <td id='ms'></td>
        </tr>
        <tr>
            <td >Noon/MeridianPass</td>
            <td id='sn'></td>
            <td id='pm'></td>
        </tr>
    
</table>
<input type='text' id='latd'  />
<input type='text' id='lond'  />
<input type='text' id='rawsr' hidden />
<input type='text' id='rawst' hidden />
<input type='text' id='rawsn' hidden />
<input type='text' id='rawmr' hidden />
<input type='text' id='rawms' hidden />
<input type='text' id='rawpm' hidden />
<br />
<input type='text' id='tz' placeholder='Enter TimeZone Here' style='padding:5px;' />
<button onclick='tzcor()'>Correct For Time Zone</button><br />
<label id='declare'>Hover the mouse on or Drag the red circle to any place to get Values</label><hr />
<div id='myMap' style='width: 100%; height: 380px; padding:15px;'></div>
<hr />
Occasionally moon results could be for next or past day.Go  to 'The Moon' tab to cross check <br />
<!--
<div class='grid-container'>
<div class='grid-item'><p>Sun Rise</p></div>
<div class='grid-item'><p id='sr'></p></div>
<div class='grid-item'><p>Moon Rise</p></div>
<div class='grid-item'><p id='mr'></p></div>
<div class='grid-item'><p>Sun Set</p></div>
<div class='grid-item'><p id='st'></p></div>
<div class='grid-item'><p>Moon Set</p></div>
<div class='grid-item'><p id='ms'></p></div>
<div class='grid-item'><p>Solar Noon</p></div>
<div class='grid-item'><p id='sn'></p></div>
<div class='grid-item'><p>Moon MeridianPass</p></div>
<div class='grid-item'><p id='pm'></div>
</div>
-->
<script type='text/javascript'>
// const { scriptasync } = require('modernizr');

function loadMapScenario() {
var map = new Microsoft.Maps.Map(document.getElementById('myMap'), { zoom: 6 });
var center = map.getCenter();
var Events = Microsoft.Maps.Events;
var Location = Microsoft.Maps.Location;
var Pushpin = new Microsoft.Maps.Pushpin(new Location(center.latitude, center.longitude), { color: '#ff0000', draggable: true });
map.entities.push(Pushpin);
Events.addHandler(Pushpin, 'dragend', function () { loc(Pushpin); });
Events.addHandler(Pushpin, 'mouseover', function () { loc(Pushpin); });
Events.addHandler(Pushpin, 'click', function () { loc(Pushpin); });
}


/* END EXTERNAL SOURCE */
/* BEGIN EXTERNAL SOURCE */

function loc(x) {
var lat = x.getLocation().latitude;
var lon = x.getLocation().longitude;
var d = document.getElementById('d').value / 1;
var m = document.getElementById('m').value / 1;
var y = document.getElementById('y').value / 1;
var jd = jdy(y, m, d, 0, 0);
var rise = sunalt(jd, lat, lon, 0, 12, 1);
if (rise < 0) { rise += 24; }
if (rise > 24) { rise -= 24; }
var set = sunalt(jd, lat, lon, 0, 12, 2);
if (set < 0) { set += 24; }
if (set > 24) { set -= 24; }
var noon = sunalt(jd, lat, lon, 0, 12, 3);
if (noon < 0) { noon += 24; }
if (noon > 24) { noon -= 24; }
var risem = mrise(0, d, m, y, lat, lon);
if (risem < 0) { risem += 24; }
if (risem > 24) { risem -= 24; }
var setm = mset(0, d, m, y, lat, lon);
if (setm < 0) { setm += 24; }
if (setm > 24) { setm -= 24; }
var merid = passmerid(y, m, d, lat, lon, 1, 0);
if (merid < 0) { merid += 24; }
if (merid > 24) { merid -= 24; }
document.getElementById('sr').innerHTML =  parseInt(rise) + ' : ' + parseInt(rise * 60 % 60) + ' UTC';
document.getElementById('st').innerHTML =  parseInt(set) + ' : ' + parseInt(set * 60 % 60) + ' UTC';
document.getElementById('sn').innerHTML =  parseInt(noon) + ' : ' + parseInt(noon * 60 % 60) + ' UTC';
document.getElementById('mr').innerHTML =  parseInt(risem) + ' : ' + parseInt(risem * 60 % 60) + ' UTC';
document.getElementById('ms').innerHTML =  parseInt(setm) + ' : ' + parseInt(setm * 60 % 60) + ' UTC';
document.getElementById('pm').innerHTML =  parseInt(merid) + ' : ' + parseInt(merid * 60 % 60) + ' UTC';

document.getElementById('rawsr').value = rise;
document.getElementById('rawst').value = set;
document.getElementById('rawsn').value = noon;
document.getElementById('rawmr').value = risem;
document.getElementById('rawms').value = setm;
document.getElementById('rawpm').value = merid;
document.getElementById('latd').value = 'latitdue: ' + lat ;
document.getElementById('lond').value = 'Longitude: ' + lon ;
}

/* END EXTERNAL SOURCE */
/* BEGIN EXTERNAL SOURCE */

/* END EXTERNAL SOURCE */
/* BEGIN EXTERNAL SOURCE */

function sunalt(jd, lat, lon, tz, loct,index) {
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
var snoon = ((720 - 4 * lon - eqtime + tz * 60) / 1440);
var ha = (Math.acos(Math.cos(90.833 * rd) / (Math.cos(lat * rd) * Math.cos(dec * rd)) - Math.tan(lat * rd) * Math.tan(dec * rd))) * dg;
var srise = (snoon * 1440 - ha * 4) / 1440;
var sset = (snoon * 1440 + ha * 4) / 1440 ;
var val = 0;
switch (index) {
case 0:
val = sunelev;
break;
case 1:
val = srise * 24;
break;
case 2:
val = sset * 24;
break;
case 3:
val = snoon * 24;
break;
}
return val;
}



/* END EXTERNAL SOURCE */
/* BEGIN EXTERNAL SOURCE */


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

<script type='text/javascript' src='https://www.bing.com/api/maps/mapcontrol?key=YOUR_BING_MAPS_KEY&callback=loadMapScenario' async defer></script>

<script>
window.onload = function () {
document.getElementById('d').value = new Date().getDate();
document.getElementById('m').value = new Date().getMonth() + 1;
document.getElementById('y').value = new Date().getFullYear();
}
</script>
<script>
function tzcor() {

var tz = document.getElementById('tz').value / 1;
var rise = document.getElementById('rawsr').value / 1 + tz;
var set = document.getElementById('rawst').value / 1 + tz;
var noon = document.getElementById('rawsn').value / 1 + tz;
var risem = document.getElementById('rawmr').value / 1 + tz;
var setm = document.getElementById('rawms').value / 1 + tz;
var merid = document.getElementById('rawpm').value / 1 + tz;
if (rise < 0) { rise += 24; }
if (rise > 24) { rise -= 24; }
if (set < 0) { set += 24; }
if (set > 24) { set -= 24; }
if (noon < 0) { noon += 24; }
if (noon > 24) { noon -= 24; }
if (risem < 0) { risem += 24; }
if (risem > 24) { risem -= 24; }
if (setm < 0) { setm += 24; }
if (setm > 24) { setm -= 24; }
if (merid < 0) { merid += 24; }
if (merid > 24) { merid -= 24; }
document.getElementById('sr').innerHTML =  parseInt(rise) + ' : ' + parseInt(rise * 60 % 60) ;
document.getElementById('st').innerHTML =  parseInt(set) + ' : ' + parseInt(set * 60 % 60) ;
document.getElementById('sn').innerHTML =  parseInt(noon) + ' : ' + parseInt(noon * 60 % 60) ;
document.getElementById('mr').innerHTML =  parseInt(risem) + ' : ' + parseInt(risem * 60 % 60) ;
document.getElementById('ms').innerHTML =  parseInt(setm) + ' : ' + parseInt(setm * 60 % 60) ;
document.getElementById('pm').innerHTML =  parseInt(merid) + ' : ' + parseInt(merid * 60 % 60) ;

}
</script>
<script>
function moonalt(jd, lat, lon) {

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
elev1 = Math.asin(elev1) * (180 / Math.PI)

return elev1;
}


</script>
<script>
function mrise(tz, day, m, yr, lat, lon) {
var loct = 12;
var jd = jdy(yr, m, day, tz, loct);
var alt = moonalt(jd, lat, lon);
if (alt < 0) {
while (alt <= 0) {
loct += 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon);
}

}
if (alt > 0) {
while (alt >= 0) {
loct -= 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon);
}

}
return loct;
}
</script>
<script>
function mset(tz, day, m, yr, lat, lon) {
var loct = 12;
var jd = jdy(yr, m, day, tz, loct);
var alt = moonalt(jd, lat, lon);
if (alt < 0) {
while (alt <= 0) {
loct -= 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon);
}

}
if (alt > 0) {
while (alt >= 0) {
loct += 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon);
}

}
return loct;
}
</script>
<script>
function passmerid(y, m, d, lat, lon, i) {
var jd, elev;
var alts = [];
var times = [];
for (var t = 0; t < 24; t += 0.05) {
jd = jdy(y, m, d, 0, t);
elev = moonalt(jd, lat, lon)
alts.push(elev);
times.push(t);
}
var result = 0;
var elevMax = Math.max(...alts);
var index = alts.indexOf(elevMax);
var tmerid = times[index];
switch (i) {
case 0:
result = elevMax;
break;
case 1:
result = tmerid;
break;
}
return result;
}
</script>
</body>
</html>
";
        // Inside the page, moonalt gets the Moon's altitude from a short series of periodic terms
        // in arcseconds (206264.8062 per radian), turned into right ascension, declination and
        // local hour angle. mrise and mset start at 12 h and step 0.005 h (18 s) toward the
        // horizon crossing, so a result can fall below 0 or above 24. passmerid samples every 0.05
        // h (3 min) and keeps the time of the highest altitude. loc wraps each hour with one
        // 24-hour shift: -1.5 becomes 22.5 and shows "22 : 30 UTC". tzcor adds the offset to the
        // raw values, wraps again and drops "UTC".
        wv.Source = htmlSource;   
    }
}
