// Opens the map pages from the build output in Chromium and calls their functions as Map.cs
// does; a recording "provider" stands in for HtmlBindedObject, and tiles are answered here.
const { test, before, after } = require("node:test");
const assert = require("node:assert");
const path = require("node:path");
const { chromium } = require("playwright-core");

const output = path.join(__dirname, "..", "src", "bin", "Debug", "net48");
const png = Buffer.from("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==", "base64");
const icon = "data:image/png;base64," + png.toString("base64");
const tiles = "http://tiles.test/{z}/{x}/{y}.png";
// As Map.ConvertToJson writes them.
const triangle = '[{"lat": "56.49", "lng": "84.97" },{"lat": "56.5", "lng": "84.99" },{"lat": "56.48", "lng": "85" }]';
const shapes = ".leaflet-overlay-pane path";
let browser;

before(async () => {
    browser = await chromium.launch({
        executablePath: "/usr/bin/chromium",
        args: ["--no-sandbox", "--disable-gpu", "--disable-background-networking", "--disable-component-update", "--disable-sync", "--no-first-run"],
    });
});

after(() => browser.close());

async function open(file) {
    const page = await browser.newPage();
    const tileRequests = [];
    await page.route(/^https?:/, route => {
        tileRequests.push(route.request().url());
        route.fulfill({ body: png, contentType: "image/png" });
    });
    await page.addInitScript(() => {
        window.calls = [];
        window.provider = new Proxy({}, { get: (target, name) => (...args) => calls.push([name, ...args]) });
    });
    await page.goto("file://" + path.join(output, file));
    page.tileRequests = tileRequests;
    return page;
}

const call = (page, name, ...args) => page.evaluate(([name, args]) => window[name](...args), [name, args]);

/** Calls a function that moves the view and waits until the map has moved. */
async function callAndMove(page, name, ...args) {
    const moved = page.evaluate(() => new Promise(resolve => map.once("moveend", resolve)));
    await call(page, name, ...args);
    await moved;
}

/** Waits for the provider's count-th call of name and returns the arguments of its last one. */
async function called(page, name, count = 1) {
    const handle = await page.waitForFunction(([name, count]) => {
        const found = calls.filter(c => c[0] === name);
        return found.length >= count && found[found.length - 1].slice(1);
    }, [name, count]);
    return handle.jsonValue();
}

async function startOsm() {
    const page = await open("OpenStreetMap.htm");
    await call(page, "Initialize", tiles, "", 56.4977, 84.9744, 14, 22);
    await called(page, "handleOnMapFullRefreshed");
    return page;
}

test("OpenStreetMap.htm starts on the tile address, reports loaded, saves its view and switches tiles", async () => {
    const page = await startOsm();
    assert.ok(page.tileRequests.length > 0 && page.tileRequests.every(url => /^http:\/\/tiles\.test\/14\/\d+\/\d+\.png$/.test(url)));
    await call(page, "GetMapParameters");
    assert.deepStrictEqual(await called(page, "saveMapParameters"), [56.4977, 84.9744, 14]);
    await call(page, "ReInitialize", "http://other.test/{z}/{x}/{y}.png");
    await called(page, "handleOnMapFullRefreshed", 2);
    assert.match(page.tileRequests[page.tileRequests.length - 1], /^http:\/\/other\.test\//);
});

test("Google_Map.htm starts with Google's tiles at the view it is given and saves it", async () => {
    const page = await open("Google_Map.htm");
    await call(page, "SetCenterAndZoom", 56.4977, 84.9744, 12);
    await called(page, "handleOnMapFullRefreshed");
    assert.ok(page.tileRequests.every(url => /^https:\/\/mt[0-3]\.google\.com\/vt\/lyrs=m&x=\d+&y=\d+&z=12$/.test(url)));
    await call(page, "GetMapParameters");
    assert.deepStrictEqual(await called(page, "saveMapParameters"), [56.4977, 84.9744, 12]);
});

test("markers, image points and the track are shown, replaced by id and removed", async () => {
    const page = await startOsm();
    await call(page, "AddMarker", "1", "Truck", 56.4977, 84.9744, "old");
    await call(page, "AddMarker", "1", "Truck", 56.4977, 84.9744, "On the way");
    await page.click('[title="Truck"]');
    assert.strictEqual(await page.textContent(".leaflet-popup-content"), "On the way");
    await call(page, "ShowPoint", "p", icon, "Depot", 24, 32, 56.49, 84.97);
    const point = page.locator('img[title="Depot"]');
    assert.deepStrictEqual([await point.getAttribute("src"), (await point.boundingBox()).width], [icon, 24]);
    await callAndMove(page, "CenterMap", 56.49, 84.97);
    const center = await page.evaluate(() => map.getCenter());
    assert.ok(Math.abs(center.lat - 56.49) < 1e-4 && Math.abs(center.lng - 84.97) < 1e-4);
    await call(page, "ShowTrack", triangle, "green");
    await call(page, "ShowTrack", triangle, "blue");
    assert.deepStrictEqual(await page.$$eval(shapes, paths => paths.map(p => p.getAttribute("stroke"))), ["blue"]);
    await call(page, "RemoveMarker", "1");
    await call(page, "ClearPoint", "p");
    await call(page, "RemoveTrack");
    assert.strictEqual(await page.locator(".leaflet-marker-icon, " + shapes).count(), 0);
});

test("zones are replaced by id, re-coloured with empty coords and cleared", async () => {
    const page = await startOsm();
    await call(page, "ShowZone", "7 (0)", triangle, "red");
    await call(page, "ShowZone", "7 (0)", triangle, "red");
    await call(page, "ShowZone", "7 (0)", "", "blue");
    assert.deepStrictEqual(await page.$$eval(shapes, paths => paths.map(p => p.getAttribute("stroke"))), ["blue"]);
    await callAndMove(page, "ShowArea", triangle);
    await call(page, "GetMapParameters");
    const [lat, lng] = await called(page, "saveMapParameters");
    assert.ok(Math.abs(lat - 56.49) < 0.01 && Math.abs(lng - 84.985) < 0.01, `${lat} ${lng}`);
    await call(page, "ClearZone", "7 (0)");
    assert.strictEqual(await page.locator(shapes).count(), 0);
});

const shapeText = /^\[\{lat: -?\d+(\.\d+)?, lng: -?\d+(\.\d+)?\}(,\{lat: -?\d+(\.\d+)?, lng: -?\d+(\.\d+)?\}){2}\]$/;

test("creating a zone: clicks add points, a double-click closes the shape and saves all shapes, Escape stops", async () => {
    const page = await startOsm();
    await call(page, "BeginCreateZone", "red");
    for (const [x, y] of [[100, 100], [300, 100]])
        await page.mouse.click(x, y);
    await page.mouse.dblclick(200, 300);
    const first = (await called(page, "saveShapes"))[0];
    assert.match(first, shapeText);
    for (const [x, y] of [[400, 100], [500, 100]])
        await page.mouse.click(x, y);
    await page.mouse.dblclick(450, 300);
    const [both] = await called(page, "saveShapes", 2);
    const [again, second] = both.split("|");
    assert.strictEqual(again, first);
    assert.match(second, shapeText);
    await page.keyboard.press("Escape");
    await called(page, "stopDrawMode");
    assert.strictEqual(await page.evaluate(() => map.getZoom()), 14);
    assert.strictEqual(await call(page, "EndCreateZone"), both);
    assert.strictEqual(await page.locator(shapes).count(), 0);
});

test("editing a zone: a dragged handle moves its point, EndEditZone returns the shapes and keeps them", async () => {
    const page = await startOsm();
    await call(page, "BeginEditZone", "7 (0)", triangle, "red");
    await call(page, "BeginEditZone", "7 (1)", '[{"lat": "56.47", "lng": "84.95" },{"lat": "56.46", "lng": "84.96" }]', "red");
    const handle = (await page.locator(".leaflet-marker-icon").first().boundingBox());
    const [x, y] = [handle.x + handle.width / 2, handle.y + handle.height - 2];
    await page.mouse.move(x, y);
    await page.mouse.down();
    await page.mouse.move(x + 50, y + 30, { steps: 5 });
    await page.mouse.up();
    const moved = await page.evaluate(() => layers.zone["7 (0)"].getLatLngs()[0][0]);
    assert.ok(moved.lat < 56.49 && moved.lng > 84.97);
    assert.strictEqual(await call(page, "EndEditZone"),
        `[{lat: ${moved.lat}, lng: ${moved.lng}},{lat: 56.5, lng: 84.99},{lat: 56.48, lng: 85}]|[{lat: 56.47, lng: 84.95},{lat: 56.46, lng: 84.96}]`);
    assert.deepStrictEqual([await page.locator(".leaflet-marker-icon").count(), await page.locator(shapes).count()], [0, 2]);
});

test("creating a point: a click or a drop places it and reports where, EndCreatePoint removes it", async () => {
    const page = await startOsm();
    await call(page, "BeginCreatePoint", "p", "Depot", icon, 20, 20, 56.4977, 84.9744);
    await page.mouse.click(100, 200);
    const clicked = await page.evaluate(() => map.containerPointToLatLng([100, 200]));
    assert.deepStrictEqual(await called(page, "setMapPointCoordinates"), [clicked.lat, clicked.lng]);
    await page.dragAndDrop('img[title="Depot"]', "#map", { targetPosition: { x: 300, y: 250 } });
    const [lat, lng] = await called(page, "setMapPointCoordinates", 2);
    assert.ok(lat < clicked.lat && lng > clicked.lng);
    await call(page, "EndCreatePoint");
    assert.strictEqual(await page.locator('img[title="Depot"]').count(), 0);
});
