// Functions of OpenStreetMap.htm and Google_Map.htm. Map.cs calls them by name; the page answers
// through the object that Map registers as "provider".
var map, tiles, creating, drawing, editing = [];
var layers = { marker: {}, point: {}, zone: {}, track: {} };
var bound = window.CefSharp ? CefSharp.BindObjectAsync("provider") : Promise.resolve();

function send(name, ...args) {
    bound.then(() => provider[name](...args));
}

function createMap(tileLayer) {
    map = L.map("map");
    tiles = tileLayer.on("load", () => send("handleOnMapFullRefreshed")).addTo(map);
    map.on("click", onClick).on("dblclick", onDoubleClick);
    document.addEventListener("keydown", e => {
        if (e.key === "Escape" && drawing)
            send("stopDrawMode");
    });
}

function Initialize(address, attribution, lat, lng, zoom, maxZoom) {
    createMap(L.tileLayer(address, { attribution: attribution, maxZoom: maxZoom }));
    SetCenterAndZoom(lat, lng, zoom);
}

function ReInitialize(address) {
    tiles.setUrl(address);
}

function SetCenterAndZoom(lat, lng, zoom) {
    map.setView([lat, lng], zoom);
}

function GetMapParameters() {
    var center = map.getCenter();
    send("saveMapParameters", center.lat, center.lng, map.getZoom());
}

/** Coordinates as Map.ConvertToJson writes them, the numbers as strings. */
function toLatLngs(coords) {
    return coords ? JSON.parse(coords).map(p => [parseFloat(p.lat), parseFloat(p.lng)]) : [];
}

/** Text of shapes as Map.ConvertShapeToLocationList reads it, the shapes joined by '|'. */
function toText(polygons) {
    return polygons.map(polygon => "[" + polygon.getLatLngs()[0].map(p => "{lat: " + p.lat + ", lng: " + p.lng + "}").join(",") + "]").join("|");
}

function image(url, width, height) {
    return L.icon({ iconUrl: url, iconSize: [width, height] });
}

/** Shows layer under kind and id, in place of the one shown there before. */
function put(kind, id, layer) {
    clear(kind, id);
    layers[kind][id] = layer.addTo(map);
}

function clear(kind, id) {
    if (layers[kind][id])
        layers[kind][id].remove();
    delete layers[kind][id];
}

function AddMarker(id, name, lat, lng, description) {
    put("marker", id, L.marker([lat, lng], { title: name }).bindPopup(description));
}

function RemoveMarker(id) {
    clear("marker", id);
}

function CenterMap(lat, lng) {
    map.panTo([lat, lng]);
}

function ShowPoint(id, imageUrl, name, width, height, lat, lng) {
    put("point", id, L.marker([lat, lng], { title: name, icon: image(imageUrl, width, height) }));
}

function ClearPoint(id) {
    clear("point", id);
}

function BeginCreatePoint(id, name, icon, width, height, lat, lng) {
    EndCreatePoint();
    creating = L.marker([lat, lng], { title: name, icon: image(icon, width, height), draggable: true })
        .on("dragend", placePoint).addTo(map);
}

function placePoint() {
    var p = creating.getLatLng();
    send("setMapPointCoordinates", p.lat, p.lng);
}

function EndCreatePoint() {
    if (creating)
        creating.remove();
    creating = null;
}

/** With no coords, the polygon already under id only takes the new color. */
function ShowZone(id, coords, color) {
    if (coords)
        put("zone", id, L.polygon(toLatLngs(coords), { color: color }));
    else if (layers.zone[id])
        layers.zone[id].setStyle({ color: color });
}

function ClearZone(id) {
    clear("zone", id);
}

function ShowArea(coords) {
    map.fitBounds(toLatLngs(coords));
}

function BeginCreateZone(color) {
    drawing = { color: color, shapes: [], shape: null };
    map.doubleClickZoom.disable();
}

function onClick(e) {
    if (creating) {
        creating.setLatLng(e.latlng);
        placePoint();
    }
    if (!drawing)
        return;
    if (!drawing.shape)
        drawing.shapes.push(drawing.shape = L.polygon([], { color: drawing.color }).addTo(map));
    var points = drawing.shape.getLatLngs()[0];
    // The second click of a double-click falls on the point the first one added.
    if (!points.length || !points[points.length - 1].equals(e.latlng))
        drawing.shape.addLatLng(e.latlng);
}

function onDoubleClick() {
    if (!drawing || !drawing.shape)
        return;
    drawing.shape = null;
    send("saveShapes", toText(drawing.shapes));
}

function EndCreateZone() {
    if (!drawing)
        return "";
    var text = toText(drawing.shapes);
    drawing.shapes.forEach(shape => shape.remove());
    drawing = null;
    map.doubleClickZoom.enable();
    return text;
}

function BeginEditZone(id, coords, color) {
    ShowZone(id, coords, color);
    var polygon = layers.zone[id], points = polygon.getLatLngs()[0];
    polygon.handles = points.map((p, i) => L.marker(p, { draggable: true }).on("drag", e => {
        points[i] = e.latlng;
        polygon.setLatLngs(points);
    }).addTo(map));
    editing.push(polygon);
}

function EndEditZone() {
    var text = toText(editing);
    editing.forEach(polygon => polygon.handles.forEach(handle => handle.remove()));
    editing = [];
    return text;
}

function ShowTrack(coords, color) {
    put("track", 0, L.polyline(toLatLngs(coords), { color: color }));
}

function RemoveTrack() {
    clear("track", 0);
}
