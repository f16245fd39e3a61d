// Stand-in for the Bing Maps map control script (mapcontrol?key=...&callback=...), with only what
// SunPath and ValueOnMap call. It draws a plain equirectangular world (longitude -180..180 left to
// right, latitude 90..-90 top to bottom) with a 30 degree grid and no tiles, and the pushpins on
// it. The key in the URL is not checked; the callback it names is called once the script has
// loaded, as the real control does.
var Microsoft = window.Microsoft || {};
Microsoft.Maps = (function () {
    function Location(latitude, longitude) {
        this.latitude = latitude;
        this.longitude = longitude;
    }

    function Point(x, y) {
        this.x = x;
        this.y = y;
    }

    function Pushpin(location, options) {
        this.location = location;
        this.options = options || {};
        this.handlers = {};
    }
    Pushpin.prototype.getLocation = function () { return this.location; };

    var Events = {
        addHandler: function (target, name, handler) {
            (target.handlers[name] = target.handlers[name] || []).push(handler);
        }
    };

    function fire(target, name) {
        (target.handlers[name] || []).forEach(function (handler) { handler({ target: target }); });
    }

    function Map(element, options) {
        var width = element.clientWidth || 600, height = width / 2;
        element.innerHTML = '';
        element.style.position = 'relative';
        element.style.height = height + 'px';
        var canvas = document.createElement('canvas');
        canvas.width = width;
        canvas.height = height;
        element.appendChild(canvas);
        var ctx = canvas.getContext('2d');
        ctx.fillStyle = 'lightsteelblue';
        ctx.fillRect(0, 0, width, height);
        ctx.strokeStyle = 'white';
        ctx.fillStyle = 'white';
        ctx.font = '10px Arial';
        for (var lon = -180; lon <= 180; lon += 30) {
            var x = (lon + 180) / 360 * width;
            ctx.beginPath(); ctx.moveTo(x, 0); ctx.lineTo(x, height); ctx.stroke();
            ctx.fillText(lon + '°', x + 2, height - 4);
        }
        for (var lat = -90; lat <= 90; lat += 30) {
            var y = (90 - lat) / 180 * height;
            ctx.beginPath(); ctx.moveTo(0, y); ctx.lineTo(width, y); ctx.stroke();
            ctx.fillText(lat + '°', 2, y - 2);
        }
        this.element = element;
        var map = this;
        this.entities = {
            push: function (entity) { [].concat(entity).forEach(function (pin) { map.place(pin); }); }
        };
    }

    Map.prototype.getCenter = function () { return new Location(0, 0); };

    Map.prototype.toLocation = function (x, y) {
        var width = this.element.clientWidth, height = this.element.clientHeight;
        return new Location(90 - y / height * 180, x / width * 360 - 180);
    };

    // Each pin is an element over the canvas, so it takes clicks, hovering and dragging.
    Map.prototype.place = function (pin) {
        var map = this, dot = document.createElement('div');
        dot.className = 'pushpin';
        dot.title = pin.options.text || '';
        dot.textContent = pin.options.text || '';
        dot.style.cssText = 'position:absolute; min-width:10px; height:10px; border-radius:5px; font:9px Arial; ' +
            'color:white; text-align:center; background:' + (pin.options.color || 'purple') + ';' +
            (pin.options.draggable ? 'cursor:move;' : '');
        function show() {
            dot.style.left = ((pin.location.longitude + 180) / 360 * map.element.clientWidth - 5) + 'px';
            dot.style.top = ((90 - pin.location.latitude) / 180 * map.element.clientHeight - 5) + 'px';
        }
        show();
        this.element.appendChild(dot);
        dot.addEventListener('click', function () { fire(pin, 'click'); });
        dot.addEventListener('mouseover', function () { fire(pin, 'mouseover'); });
        if (!pin.options.draggable) { return; }
        dot.addEventListener('mousedown', function (down) {
            down.preventDefault();
            var box = map.element.getBoundingClientRect();
            function move(e) {
                pin.location = map.toLocation(e.clientX - box.left, e.clientY - box.top);
                show();
            }
            function up(e) {
                move(e);
                document.removeEventListener('mousemove', move);
                document.removeEventListener('mouseup', up);
                fire(pin, 'dragend');
            }
            document.addEventListener('mousemove', move);
            document.addEventListener('mouseup', up);
        });
    };

    return { Map: Map, Location: Location, Pushpin: Pushpin, Point: Point, Events: Events };
})();

(function () {
    var callback = new URL(document.currentScript.src).searchParams.get('callback');
    if (callback) {
        setTimeout(function () { window[callback](); }, 0);
    }
})();
