/*
 * Shows a moon calculator as a self-contained HTML page inside the app. The constructor takes a
 * latitude and longitude and asks the ad plugin to load and then show a full-screen ad. It then
 * formats the coordinates into a large HTML template whose scripts do all of the astronomy. Once
 * the source is assigned, the page's load handler fills in the date, time and zone from the device
 * clock. It then calls the main routine, which turns the inputs into a Julian day and reads each
 * displayed value from one shared lunar model. The C# side does nothing beyond inserting the two
 * numbers.
 */
namespace SunCalc;

public partial class Moon : ContentPage
{
    /// <summary>
    /// lat and lon are in decimal degrees and reach the page only as the starting text of the Lat
    /// and Lon inputs, which the user can still edit. The script adds lon to the sidereal angle and
    /// uses lat directly in the altitude formula, so east longitudes and north latitudes must be
    /// positive. For example, lon = 10 raises local sidereal time by 10°, or 40 minutes of time,
    /// over Greenwich. Nothing here checks the range, so values beyond ±90 or ±180 reach the
    /// formulas unchanged.
    /// </summary>
    public Moon(double lat , double lon )
    {
        // Loads the page's XAML first, so everything the markup declares exists before the rest of
        // the constructor runs.
        InitializeComponent();
        // Requests an interstitial ad for the given unit id through the plugin's shared Current
        // instance. This runs each time the page is constructed, so every new Moon page makes
        // another request. It comes before the HTML is built, so neither ad step depends on the
        // coordinates.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.LoadInterstitial("INTERSTITIAL_AD_UNIT_ID");
        // Show is called straight after the load request in the same synchronous constructor, with
        // no await or completion callback between the two calls.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.ShowInterstitial();
        // Carries the page as an inline HTML string rather than a URL. No BaseUrl is set, and the
        // markup references no external scripts, styles or images, so everything it needs travels
        // in the string.
        var hd = new HtmlWebViewSource();
        // Braces are doubled throughout because string.Format treats single braces as
        // placeholders. Only {0} and {1} are replaced, by lat and lon, as unquoted value
        // attributes. InvariantCulture prints 51.5 rather than 51,5, so the script's value/1 gives
        // a number, not NaN. moonalt recomputes the whole lunar model on each call and returns one
        // quantity chosen by index 0–11, or 0 for any other index. vals calls it once per field.
        // jdy moves January and February to months 13 and 14 of the previous year, then adds local
        // hours/24 and subtracts zone/24.
        hd.Html = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"<html>
<head>

<meta charset='utf-8' />
<meta name='viewport' content='width=device-width, initial-scale=1.0'>
<title>Moon App</title>
<style>

label{{
color: maroon;
font-weight:600;
}}
button{{
background-color: blanchedalmond;
color: blue;
}}
h2,footer{{
text-align: center;
background-color: moccasin;
color: black;
}}
body{{
text-align: center;
}}
</style>
</head>
<body>
<h2>Moon Calculator</h2>
<label for='d'>Day</label>
<input type='number' id='d' min='1' max='31'  onchange='vals()'>
<label for='mms'>Month</label>
<input type='number' id='m' min='1' max='12'  onchange='vals()'>
<label for='yms'>Year</label>
<input type='number' id='y' min='2000' max='2099'  onchange='vals()'><br />
<label for='hour'>Hour</label>
<input type='number' id='hour' value='0' min='0' max='23' onchange='vals()'>

<label for='mint'>Minute</label>
<input type='number' id='min' value='0' min='0' max='60' onchange='vals()'>
<label for='sec'>Second</label>
<input type='number' id='sec' value='0' min='0' max='60' onchange='vals()'><br />
<hr />

<label>TimeZone</label>
<input type='number' id='tz'  min='-12' max='12' onchange='vals()'>

<label for='lati'>Lat</label>
<input type='text' id='lati' value={0} onchange='vals()'>

<label for='longi'>Lon</label>
<input type='text' id='longi' value={1} onchange='vals()'><br><br>
<button  onclick='valstoday();vals()'>Refresh</button> <hr>
<label for='dist'> Moon distance  </label><br>
<input type='text' id='dist' readonly><br>

<label for='raasc'> Right Ascension </label><br>
<input type='text' id='raasc' readonly><br>

<label for='decl'> Declination </label><br>
<input type='text' id='decl' readonly><br>
<label> Elevation </label> <br>
<input type='text' id='elev' readonly /><br>
<label> Direction </label> <br>
<input type='text' id='azm' readonly /><br>
<label> Zenith </label> <br>
<input type='text' id='znth' readonly /><br>
<label for='illumi'> Illuminated Fraction </label><br>
<input type='text' id='illumi' readonly><br>
<label> Local Sidereal Time </label> <br>
<input type='text' id='ls' readonly><br />
<label> Moon Age</label> <br>
<input type='text' id='age' readonly><br />
<label >Moon Rise</label><br>
<input type='text' id='mr' readonly><br>
<label >Moon Set</label><br>
<input type='text' id='ms' readonly><br>
<label >Passing Meridian</label><br>
<input type='text' id='pm' readonly><br>
<!-- <label >Full Moon</label><br>
<input type='text' id='fm' readonly><br>
<label >New Moon</label><br>
<input type='text' id='nm' readonly><br> -->
For values for Full & New Moon go to 'New/Full Moon' tab
<hr/>
Additional Paramaeters:<br>
<label >Local Hour Angle</label><br>
<input type='text' id='hal' readonly><br>
<label >&#920</label><br>
<input type='text' id='thta' readonly><br>
<label >Diam</label><br>
<input type='text' id='dm' readonly><br>
<label >Angle</label><br>
<input type='text' id='angl' readonly><br>
<label >SEM Angle</label><br>
<input type='text' id='sem' readonly><br><hr>
<footer>Solar Calculations</footer>
<script>
function moonalt(jd, lat, lon , index) {{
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
var lm = lmoon / (Math.PI / 180);
var bmoon = (18520 * Math.sin(s) + n) / 206264.8062;
var x = Math.cos(bmoon) * Math.cos(lmoon);
var v = Math.cos(bmoon) * Math.sin(lmoon);
var w = Math.sin(bmoon);
var y = Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v - Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var z = Math.sin((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * v + Math.cos((Math.PI / 180) * (23.4393 - 46.815 * jc / 3600)) * w;
var rho = Math.sqrt(1 - Math.pow(z, 2));
var dec = Math.atan(z / rho) * (180 / Math.PI);
var ra
if (24 * Math.atan(y / (x + rho)) / Math.PI > 0) {{
ra = 24 * Math.atan(y / (x + rho)) / Math.PI;
}}

else {{
ra = (24 * Math.atan(y / (x + rho)) / Math.PI) + 24;
}}
var lha;
if (lst > (15 * ra)) {{
lha = lst - (15 * ra);
}}

else {{
lha = lst - (15 * ra) + 360;
}}

var equ = 0.950724 + 0.051818 * Math.cos(l) + 0.009531 * Math.cos(2 * d - l) + 0.007843 * Math.cos(2 * d) + 0.002824 * Math.cos(2 * l) + 0.000857 * Math.cos(2 * d + l) + 0.000533 * Math.cos(2 * d - ls) * (1 - 0.002495 * (jd - 2415020) / 36525) + 0.000401 * Math.cos(2 * d - ls - l) * (1 - 0.002495 * (jd - 2415020) / 36525) + 0.00032 * Math.cos(l - ls) * (1 - 0.002495 * (jd - 2415020) / 36525) - 0.000271 * Math.cos(d);

var elev1 = Math.cos((Math.PI / 180) * lat) * Math.cos((Math.PI / 180) * dec) * Math.cos((Math.PI / 180) * lha) + Math.sin((Math.PI / 180) * lat) * Math.sin((Math.PI / 180) * dec);
elev1 = Math.asin(elev1) * (180 / Math.PI);
var par = Math.asin((0.9983271 + 0.0016764 * Math.cos((Math.PI / 180) * 2 * lat)) * Math.cos((Math.PI / 180) * elev1) * Math.sin((Math.PI / 180) * equ)) * (180 / Math.PI);
var elev1par = elev1 - par;
var lsun = (280.4664567 + 360007.6982779 * jc / 10 + 0.03032028 * Math.pow(jc, 2) / 100 + Math.pow(jc, 3) / 49931000) % 360;
var theta = lsun + (1.9146 - 0.004817 * jc - 0.000014 * Math.pow(jc, 2)) * Math.sin(ls) + (0.019993 - 0.000101 * jc) * Math.sin(2 * ls) + 0.00029 * Math.sin(3 * ls);
var d2 = Math.acos(Math.cos(lmoon - (Math.PI / 180) * theta) * Math.cos(bmoon)) * (180 / Math.PI);
var i = 180 - d2 - 0.1468 * (1 - 0.0549 * Math.sin(ls)) * Math.sin((Math.PI / 180) * d2) / (1 - 0.0167 * Math.sin((Math.PI / 180) * theta));
var i1 = Math.sin((Math.PI / 180) * lha);
var i2 = Math.cos((Math.PI / 180) * lha) * Math.sin((Math.PI / 180) * lat) - Math.tan((Math.PI / 180) * dec) * Math.cos((Math.PI / 180) * lat);
var ang
if (i2 > 0) {{
ang = ((Math.atan2(i1, i2) / (Math.PI / 180)) + 360) % 360;
}}

else {{
if (i1 < 0) {{
ang = ((Math.atan2(i1, i2) / (Math.PI / 180)) + 360) % 360;
}}
else {{
ang = Math.atan2(i1, i2) / (Math.PI / 180);
}}

}}

var rkm = 385000.56 + (-20905355 * Math.cos(l) - 3699111 * Math.cos(2 * d - l) - 2955968 * Math.cos(2 * d) - 569925 * Math.cos(2 * l) +
(1 - 0.002516 * jc) * 48888 * Math.cos(ls) - 3149 * Math.cos(2 * f) + 246158 * Math.cos(2 * d - 2 * l) - (1 - 0.002516 * jc) * 152138 * Math.cos(2 * d - ls - l) -
170733 * Math.cos(2 * d + l) - (1 - 0.002516 * jc) * 204586 * Math.cos(2 * d - ls) - (1 - 0.002516 * jc) * 129620 * Math.cos(ls - l) + 108743 * Math.cos(d) +
(1 - 0.002516 * jc) * 104755 * Math.cos(ls + l) + 10321 * Math.cos(2 * d - 2 * f) + 79661 * Math.cos(l - 2 * f) - 34782 * Math.cos(4 * d - l) - 23210 * Math.cos(3 * l) - 21636 * Math.cos(4 * d - 2 * l) +
(1 - 0.002516 * jc) * 24208 * Math.cos(2 * d + ls - l) + (1 - 0.002516 * jc) * 30824 * Math.cos(2 * d + ls) - 8379 * Math.cos(d - l) - (1 - 0.002516 * jc) * 16675 * Math.cos(d + ls) - (1 - 0.002516 * jc) * 12831 * Math.cos(2 * d - ls + l) - 10445 * Math.cos(2 * d + 2 * l) - 11650 * Math.cos(4 * d) +
14403 * Math.cos(2 * d - 3 * l) - (1 - 0.002516 * jc) * 7003 * Math.cos(ls - 2 * l) + (1 - 0.002516 * jc) * 10056 * Math.cos(2 * d - ls - 2 * l) + 6322 * Math.cos(d + l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 9884 * Math.cos(2 * d - 2 * ls) +
(1 - 0.002516 * jc) * 5751 * Math.cos(ls + 2 * l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 4950 * Math.cos(2 * d - 2 * ls - l) + 4130 * Math.cos(2 * d + l - 2 * f) - (1 - 0.002516 * jc) * 3958 * Math.cos(4 * d - ls - l) + 3258 * Math.cos(3 * d - l) +
(1 - 0.002516 * jc) * 2616 * Math.cos(2 * d + ls + l) - (1 - 0.002516 * jc) * 1897 * Math.cos(4 * d - ls - 2 * l) - (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 2117 * Math.cos(2 * ls - l) +
(1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 2354 * Math.cos(2 * d + 2 * ls - l) - 1423 * Math.cos(4 * d + l) - 1117 * Math.cos(4 * l) - (1 - 0.002516 * jc) * 1571 * Math.cos(4 * d - ls) - 1739 * Math.cos(d - 2 * l) - 4421 * Math.cos(2 * l - 2 * f) + (1 - 0.002516 * jc) * (1 - 0.002516 * jc) * 1165 * Math.cos(2 * ls + l) + 8752 * Math.cos(2 * d - l - 2 * f)) / 1000;
var diam = 60 * Math.tan(3476 / rkm) * (180 / Math.PI);
var elevrefr = elev1par + 1.02 / (Math.tan((Math.PI / 180) * (elev1par + 10.3 / (elev1par + 5.11))) * 60);
var illumfrac = 100 * (1 + Math.cos((Math.PI / 180) * i)) / 2;
var azmth
if (lha > 180) {{
azmth = ang - 180;
}}

else {{
azmth = ang + 180;
}}
var result = 0;
switch (index){{
case 0:
result=elev1;
break;
case 1:
result = illumfrac;
break;
case 2:
result = dec;
break;
case 3:
result =lst/15;
break;
case 4:
result =ra;
break;
case 5:
result =lha;
break;
case 6:
result = theta;
break;
case 7:
result = ang;
break;
case 8:
result = rkm;
break;
case 9:
result = diam;
break;
case 10:
result = azmth;
break;
case 11:
result = (180 - i);
break;
}}
return result;

}}


</script>

<script>
function vals(){{
var day = document.getElementById('d').value/1 ;
var month = document.getElementById('m').value/1 ;
var year = document.getElementById('y').value/1 ;
var h = document.getElementById('hour').value/1 ;
var mint = document.getElementById('min').value/1 ;
var second = document.getElementById('sec').value/1 ;
var lat = document.getElementById('lati').value/1 ;
var lon = document.getElementById('longi').value/1 ;
var zn = document.getElementById('tz').value/1 ;
var rise = mrise(zn ,day,month,year,lat,lon);
if (rise >= 24){{
rise -=24;
document.getElementById('mr').value = parseInt(rise)+ ' : '+parseInt(rise *60 % 60)+ ' Next Day';
}}
else if (rise < 0){{
rise +=24;
document.getElementById('mr').value = parseInt(rise)+ ' : '+parseInt(rise *60 % 60) + ' Past Day';
}}
else{{
document.getElementById('mr').value = parseInt(rise)+ ' : '+parseInt(rise *60 % 60) ;

}}

var set = mset(zn ,day,month,year,lat,lon);
if (set >= 24){{
set -=24;
document.getElementById('ms').value = parseInt(set)+ ' : '+parseInt(set *60 % 60)+ ' Next Day';
}}
else if (set < 0){{
set +=24;
document.getElementById('ms').value = parseInt(set)+ ' : '+parseInt(set *60 % 60) + ' Past Day';
}}
else{{
document.getElementById('ms').value = parseInt(set)+ ' : '+parseInt(set *60 % 60) ;

}}

var mrd = passmerid(year,month,day,lat,lon,zn);
if (mrd >= 24){{
mrd -=24;
document.getElementById('pm').value = parseInt(mrd)+ ' : '+parseInt(mrd *60 % 60)+ ' Next Day';
}}
else if (mrd < 0){{
mrd +=24;
document.getElementById('pm').value = parseInt(mrd)+ ' : '+parseInt(mrd *60 % 60) + ' Past Day';
}}
else{{
document.getElementById('pm').value = parseInt(mrd)+ ' : '+parseInt(mrd *60 % 60) ;

}}
var lct = h + mint/60 + second/3600 ;
var j = jdy(year,month,day,zn,lct);
//document.getElementById('fm').value =newfull(month ,year,zn,lat,lon ,0);
//document.getElementById('nm').value = newfull(month ,year,zn, lat, lon ,1);
document.getElementById('dist').value = moonalt(j,lat,lon,8).toFixed(2) + ' km';
document.getElementById('raasc').value = moonalt(j,lat,lon,4).toFixed(2) + ' hr - ' + ' (' + (15*moonalt(j,lat,lon,4)).toFixed(2)+ ' °)';
document.getElementById('decl').value = moonalt(j,lat,lon,2).toFixed(2) + '°';
document.getElementById('elev').value = moonalt(j,lat,lon,0).toFixed(2) + '°';
document.getElementById('znth').value =(90 - moonalt(j,lat,lon,0)).toFixed(2) + '°';
document.getElementById('azm').value = moonalt(j,lat,lon,10).toFixed(2) + '°';
document.getElementById('illumi').value = moonalt(j,lat,lon,1).toFixed(2) + '%';
var sidereal = moonalt(j,lat,lon,3);
sidereal = parseInt(sidereal) + ' : ' + parseInt(sidereal*60 % 60) +' : '+ parseInt(sidereal*3600 % 60);
document.getElementById('ls').value =sidereal;
document.getElementById('age').value =moonage(j).toFixed(3) + ' days ( -/+ 0.25)';
document.getElementById('hal').value = moonalt(j,lat,lon,5).toFixed(2);
document.getElementById('thta').value = moonalt(j,lat,lon,6).toFixed(2);
document.getElementById('dm').value = moonalt(j,lat,lon,9).toFixed(2);
document.getElementById('angl').value = moonalt(j,lat,lon,7).toFixed(2);
document.getElementById('sem').value = moonalt(j,lat,lon,11).toFixed(2) + '°';
function jdy(year, mnth, day, Tzne, Ltm) {{

var a;
var b;
var jd;

a = (10000.0 * year) + (100.0 * (mnth)) + day;
if (a < -47120101) {{ alert('Warning: date too early for algorithm'); }}

if (mnth <= 2) {{
mnth = mnth + 12;
year = year - 1;
}}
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

}}
function mrise(tz, day, m, yr, lat, lon) {{
var loct = 12;
var jd = jdy(yr, m, day, tz, loct);
var alt = moonalt(jd, lat, lon,0);
if (alt < 0) {{
while (alt < 0 && loct < 36) {{
loct += 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon,0);
}}

}}
if (alt > 0) {{
while (alt > 0 && loct > -12) {{
loct -= 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon,0);
}}

}}
// No rise within a day either side of noon: the Moon stays up or down for days.
if (loct >= 36 || loct <= -12) {{ loct = NaN; }}
return loct;
}}
function mset(tz, day, m, yr, lat, lon) {{
var loct = 12;
var jd = jdy(yr, m, day, tz, loct);
var alt = moonalt(jd, lat, lon,0);
if (alt < 0) {{
while (alt < 0 && loct > -12) {{
loct -= 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon,0);
}}

}}
if (alt > 0) {{
while (alt > 0 && loct < 36) {{
loct += 0.005;
jd = jdy(yr, m, day, tz, loct);
alt = moonalt(jd, lat, lon,0);
}}

}}
// No set within a day either side of noon: the Moon stays up or down for days.
if (loct >= 36 || loct <= -12) {{ loct = NaN; }}
return loct;
}}
function passmerid(y, m, d, lat, lon , tz) {{
var jd, elev;
var alts = [];
var times = [];
for (var t = 0; t < 24; t += 0.05) {{
jd = jdy(y, m, d, tz, t);
elev = moonalt(jd, lat, lon,0)
alts.push(elev);
times.push(t);
}}
var result = 0;
var elevMax = Math.max(...alts);
var index = alts.indexOf(elevMax);
var tmerid = times[index];
return tmerid;
}}
function newfull(m, y , tz,lat,lon,index) {{

var df = [];
var dn = [];
var frac = 0;
var jd;

for (var i = 0; i <= 30; i++) {{
for (var t = 0; t < 24; t += 0.5) {{
jd = jdy(y, m, i + 1, tz, t);
frac = moonalt(jd , lat, lon,1);
df.push(frac);
dn.push(makedt(i + 1 , y , m));
}}
}}
var maxillum = Math.max(...df);
var maxind = df.indexOf(maxillum);
var dt = dn[maxind];
var minillum = Math.min(...df);
var minind = df.indexOf(minillum);
var dt2 = dn[minind];
var newfulldt = 0;
switch (index){{
case 0:
newfulldt = dt;
break;
case 1:
newfulldt=dt2;
break;
}}
return newfulldt;

}}
function makedt(x , y, mnth) {{

var dt = new Date(y, mnth - 1).setDate(x);
return new Date(dt).toLocaleDateString();

}}
function moonage(x) {{
var days_since = x - 2451550.061;
var nmoons = days_since % 29.5305881;
if (nmoons < 0) {{ nmoons = nmoons + 29.5305881 }};
return nmoons;
}}
}}
</script>
<script>
window.onload = function(){{
valstoday();
vals();

}}

</script>
<script>
function valstoday(){{
var dt = new Date();
document.getElementById('d').value= dt.getDate();
document.getElementById('m').value= dt.getMonth() + 1;
document.getElementById('y').value= dt.getFullYear();
document.getElementById('y').value= dt.getFullYear();
document.getElementById('hour').value= dt.getHours();
document.getElementById('min').value= dt.getMinutes();
document.getElementById('sec').value= dt.getSeconds();
document.getElementById('tz').value= dt.getTimezoneOffset()/-60;
}}
</script>
</body>
</html>
", lat , lon);
        // Assigning the source loads the page, and its onload runs valstoday then vals, as Refresh
        // also does. Date, time and zone come from the clock, while lat and lon keep their inputs.
        // The zone is getTimezoneOffset()/-60, so an offset of -120 minutes gives 2. Rise and set
        // step from local noon in 0.005 h (18 s) steps over index 0's pre-parallax altitude,
        // giving NaN outside -12..36 h. Meridian passage samples 0–24 h every 0.05 h and takes the
        // highest altitude. Hours of 24 or more lose 24, so 25.5 shows "1 : 30 Next Day".
        wv.Source =hd;
    }
}
