/*
 * Hosts a map page in an embedded Chromium browser and drives it by calling named script functions
 * with arguments. Init creates the browser and binds a HtmlBindedObject so the page can call back.
 * Once the browser is initialized it loads a local Google or OpenStreetMap page, chosen by the
 * address, and when loading ends it passes that page a stored or default center and zoom. Zone
 * shapes arrive as '|'-separated strings; they are parsed into LocationData lists, re-sent as JSON
 * and cached per shape in _zones. Page callbacks return through the Raise methods, which set
 * IsMapLoaded, save settings or raise events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CefSharp;
using CefSharp.Wpf;
using FleetCommon;
using FleetCommon.Map;
using Newtonsoft.Json.Linq;

namespace OpenStreetMap
{
    /// <summary>
    /// Базовый класс для работы с картографическими данными
    /// </summary>
    public class Map : MapInterface
    {
        /// <summary>
        /// Process-wide flag so that Cef.Initialize runs only in the first Init of any Map
        /// instance; it is set before the call, so a failing Initialize is not attempted again.
        /// </summary>
        public static bool IsCefInitialized;

        public event EventHandler MapLoadedEvent;
        public event EventHandler<LocationData> MapPointCoordinates;
        public event EventHandler<string> SaveShapes;
        public event EventHandler StopDrawModeEvent;
        /// <summary>
        /// Becomes true only when the page calls back through RaiseMapIsLoaded; several drawing
        /// methods do nothing until then.
        /// </summary>
        public bool IsMapLoaded { get; private set; }

        private ChromiumWebBrowser _chromiumWebBrowser;
        private HtmlBindedObject _htmlBindedObject;
        private string _mapAddress;
        private string _settingsFolder;
        private double _initLatitude;
        private double _initLongitude;
        private int _initZoom;
        /// <summary>
        /// Each list holds one ZoneInfo per shape, with ids built as "&lt;zone id&gt;
        /// (&lt;index&gt;)", so a zone "7" with three shapes uses "7 (0)", "7 (1)" and "7 (2)".
        /// </summary>
        private Dictionary<string, List<ZoneInfo>> _zones; // ключ - id зоны из DB, значение - набор фигур для этой зоны
        /// <summary>
        /// Id of the zone under edit; ShowZone skips this id so the shape being edited is not
        /// redrawn from outside. Init and EndEditZone reset it to empty.
        /// </summary>
        private string _editingZonesId;
        /// <summary>
        /// Non-empty only between a BeginEditZone that opens a new zone and the next EndEditZone,
        /// which uses it to pick the create path and to cache the finished shape.
        /// </summary>
        private string _creatingZoneId;
        private string _creatingZoneColor;

        /// <summary>
        /// Compared with the map address to pick the Google page, script calls and settings file;
        /// any other address takes the OpenStreetMap path.
        /// </summary>
        public string GOOGLE_MAP = "GoogleMap";

        public Map()
        {
            IsMapLoaded = false;
            _zones = new Dictionary<string, List<ZoneInfo>>();
        }

        /// <summary>
        /// Creates the browser that every other method uses, so it must run first; the returned
        /// control is that browser, for the caller to place in its UI. The default center and zoom
        /// set here are used when no settings file exists.
        /// </summary>
        public Control Init(string mapAddress)
        {
            _mapAddress = mapAddress;
            _initLatitude = 56.4977;
            _initLongitude = 84.9744;
            _initZoom = 14;
            _settingsFolder = Path.Combine(HDD.AppFolder, "Console\\MapSettings");
            if (!IsCefInitialized)
            {
                IsCefInitialized = true;
                var settings = new CefSettings();
                settings.UserAgent = "PoC Platform";
                Cef.Initialize(settings);
            }
            _htmlBindedObject = new HtmlBindedObject(this);
            _chromiumWebBrowser = new ChromiumWebBrowser();
            _chromiumWebBrowser.IsBrowserInitializedChanged += WebBrowser_IsBrowserInitializedChanged;
            _chromiumWebBrowser.LoadingStateChanged += WebBrowser_LoadingStateChanged;
            // Bound before any page is loaded, so the page's script can reach HtmlBindedObject's
            // methods from its first run.
            _chromiumWebBrowser.JavascriptObjectRepository.Register("provider", _htmlBindedObject, true);
            _editingZonesId = string.Empty;
            var bind = _chromiumWebBrowser.JavascriptObjectRepository.IsBound("provider");
            Log.Write(LogLevel.Debug, LogType.Console, this, $"Init Map: Address = {mapAddress} ; IsBound = {bind}");
            return _chromiumWebBrowser;
        }

        /// <summary>
        /// Changes the stored address and asks the already loaded page to re-initialize with it; no
        /// other HTML page is loaded. Later settings saves and reads use the file for the new
        /// address.
        /// </summary>
        public void ReInit(string mapAddress)
        {
            _mapAddress = mapAddress;
            _chromiumWebBrowser.ExecuteScriptAsync("ReInitialize", _mapAddress);
        }

        /// <summary>
        /// Blocks the calling thread until the page's GetMapParameters script returns, and discards
        /// its result.
        /// </summary>
        public void Dispose()
        {
            Await("GetMapParameters");
        }

        /// <summary>
        /// Runs any page function without waiting for it; calls are ignored until the page has
        /// reported that it is loaded.
        /// </summary>
        public void InvokeScript(string scriptName, object[] args)
        {
            if (!IsMapLoaded)
                return;
            _chromiumWebBrowser.EvaluateScriptAsync(scriptName, args);
        }

        /// <summary>
        /// Unlike CenterMap or ShowPoint, this sends the call even before IsMapLoaded is set.
        /// </summary>
        public void AddMarker(string id, string name, double latitude, double longitude, string descripton)
        {
            _chromiumWebBrowser.EvaluateScriptAsync("AddMarker", id, name, latitude, longitude, descripton);
        }

        public void RemoveMarker(string id)
        {
            _chromiumWebBrowser.EvaluateScriptAsync("RemoveMarker", id);
        }

        public void CenterMap(double latitude, double longitude)
        {
            if (!IsMapLoaded)
                return;
            _chromiumWebBrowser.EvaluateScriptAsync("CenterMap", latitude, longitude);
        }

        public void ShowPoint(string pointId, string name, string imageUrl, int imageWidth, int imageHeight, double latitude, double longitude)
        {
            if (!IsMapLoaded)
                return;
            // The icon file is encoded as PNG in base64 and passed to the page as a data URL; a
            // missing file or an empty encoding leaves the map unchanged.
            string base64Image;
            using (var bitmap = GetPoiBitmapFromFile(imageUrl, imageWidth, imageHeight))
            {
                if (bitmap == null)
                    return;
                base64Image = GetBase64ImageFromBitmap(bitmap);
            }
            if (string.IsNullOrEmpty(base64Image))
                return;
            _chromiumWebBrowser.EvaluateScriptAsync("ShowPoint", pointId, HtmlImageFromBase64(base64Image), name, imageWidth, imageHeight, latitude, longitude);
        }

        public void ClearPoint(string pointId)
        {
            if (!IsMapLoaded)
                return;
            _chromiumWebBrowser.EvaluateScriptAsync("ClearPoint", pointId);
        }

        /// <summary>
        /// Being async void, it returns to the caller at the first await, and the caller cannot
        /// wait for completion.
        /// </summary>
        public async void BeginCreatePoint(string pointId, string name, string icon, int width, int height, double latitude, double longitude)
        {
            await _chromiumWebBrowser.EvaluateScriptAsync("BeginCreatePoint", pointId, name, icon, width, height, latitude, longitude);
        }

        public void EndCreatePoint()
        {
            _chromiumWebBrowser.EvaluateScriptAsync("EndCreatePoint");
        }
        /// <summary>
        /// Показывает фигуру на карте
        /// </summary>
        /// <param name="zonesId">Id зоны из DB, для которого демонстрируется оболочка зоны</param>
        /// <param name="zonesCoords">Координаты оболочки, разделенные символом '|'</param>
        /// <param name="color">Цвет, которым рисуется фигура</param>
        public void ShowZone(string zonesId, string zonesCoords, string color)
        {
            // Skipped while this zone is being edited, so a redraw request does not overwrite the
            // shape under edit.
            if (zonesId == _editingZonesId)
                return;

            // With no coordinates, every cached shape id is re-sent with empty coordinates and the
            // given color; a zone that was never cached is ignored.
            if (string.IsNullOrWhiteSpace(zonesCoords))
            {
                if (!_zones.ContainsKey(zonesId))
                    return;
                foreach (var zoneInfo in _zones[zonesId])
                {
                    _chromiumWebBrowser.EvaluateScriptAsync("ShowZone", zoneInfo.ZoneId, "", color);
                }
            }
            else
            {
                var shapes = zonesCoords.Split('|');
                List<ZoneInfo> zones;
                if (_zones.ContainsKey(zonesId))
                {
                    zones = _zones[zonesId];
                    // Shapes beyond the new count are cleared from the page and dropped from the
                    // cache, last first: with 3 cached shapes and 2 in the string, only "7 (2)" is
                    // removed.
                    if (zones.Count > shapes.Length)
                    {
                        while (zones.Count > shapes.Length)
                        {
                            var zoneInfo = zones[zones.Count - 1];
                            _chromiumWebBrowser.EvaluateScriptAsync("ClearZone", zoneInfo.ZoneId);
                            zones.Remove(zoneInfo);
                        }
                    }
                }
                else
                {
                    zones = new List<ZoneInfo>();
                    _zones.Add(zonesId, zones);
                }
                // Ids come from each part's position in the string, so part 1 of zone "7" is
                // always "7 (1)". An id already cached keeps its ZoneInfo and stored Coords, new
                // ids are added, and every shape is sent to the page again.
                var number = 0;
                foreach (string shape in shapes)
                {
                    var list = ConvertShapeToLocationList(shape);
                    var jsonCoords = ConvertToJson(list);
                    var zoneId = string.Format("{0} ({1})", zonesId, number);
                    if (!zones.Any(z => z.ZoneId == zoneId))
                        zones.Add(new ZoneInfo(zoneId) { Coords = jsonCoords});
                    _chromiumWebBrowser.EvaluateScriptAsync("ShowZone", zoneId, jsonCoords, color);
                    number++;
                }
            }
        }

        /// <summary>
        /// Удаляет фигуру с карты
        /// </summary>
        /// <param name="zonesId">Id зоны из DB</param>
        public void ClearZone(string zonesId)
        {
            // The finally block removes the cache entry even if sending a clear call throws, so a
            // later ShowZone for this id starts from an empty list.
            if (!_zones.ContainsKey(zonesId))
                return;
            try
            {
                foreach (var zoneInfo in _zones[zonesId])
                {
                    _chromiumWebBrowser.EvaluateScriptAsync("ClearZone", zoneInfo.ZoneId);
                }
            }
            finally
            {
                _zones.Remove(zonesId);
            }
        }

        /// <summary>
        /// Изменяет границы карты так, чтобы указанное множество точек попало в пределы карты
        /// </summary>
        /// <param name="coordsList">точки, необходимые для нахождения в пределах карты</param>
        public void ShowArea(List<LocationData> coordsList)
        {
            // The page receives ConvertToJson output; an empty list arrives as an empty string.
            var jsonCoords = ConvertToJson(coordsList);
            _chromiumWebBrowser.EvaluateScriptAsync("ShowArea", jsonCoords);
        }

        /// <summary>
        /// Открывает новую или начинает редактировать существующую зону
        /// </summary>
        /// <param name="zonesId">Id зоны из DB</param>
        /// <param name="zonesCoords">
        /// Если строка зоны пуста, то будет открыта новая зона; 
        /// в противном случае, будет начато изменение фигуры</param>
        /// <param name="color">Цвет, которым будет рисоваться фигура</param>
        public void BeginEditZone(string zonesId, string zonesCoords, string color)
        {
            // Text without any '{' cannot hold a shape, so a new zone is opened instead; the id
            // and color are kept for EndEditZone to draw and cache the finished shape.
            if (string.IsNullOrWhiteSpace(zonesCoords) || !zonesCoords.Contains('{'))
            {
                _creatingZoneId = zonesId;
                _creatingZoneColor = color;
                _chromiumWebBrowser.EvaluateScriptAsync("BeginCreateZone", color);
            }
            else
            {
                _editingZonesId = zonesId;
                var pointList = new List<LocationData>();
                var shapes = zonesCoords.Split('|');
                // A cached zone reuses its stored shape ids, pairing the i-th cached id with the
                // i-th part of the string. An uncached zone gets ids built as in ShowZone, but
                // nothing is added to _zones here.
                if (_zones.ContainsKey(zonesId))
                {
                    var number = 0;
                    // Cached shapes beyond the string's parts are not edited.
                    foreach (var zoneInfo in _zones[zonesId].Take(shapes.Length))
                    {
                        var list = ConvertShapeToLocationList(shapes[number]);
                        pointList.AddRange(list);
                        var jsonCoords = ConvertToJson(list);
                        _chromiumWebBrowser.EvaluateScriptAsync("BeginEditZone", zoneInfo.ZoneId, jsonCoords, color);
                        number++;
                    }
                }
                else
                {
                    var number = 0;
                    foreach (var shape in shapes)
                    {
                        var list = ConvertShapeToLocationList(shape);
                        pointList.AddRange(list);
                        var jsonCoords = ConvertToJson(list);
                        var zoneId = string.Format("{0} ({1})", zonesId, number);
                        _chromiumWebBrowser.EvaluateScriptAsync("BeginEditZone", zoneId, jsonCoords, color);
                        number++;
                    }
                }
            // The map is fitted to all parsed points only when there are at least two.
            if (pointList.Count > 1)
                ShowArea(pointList);
            }
        }

        /// <summary>
        /// Прекращает начатые изменения или создание фигуры и возвращает координаты фигуры
        /// </summary>
        public string EndEditZone()
        {
            // The mode is read from _creatingZoneId to call the page's EndCreateZone or
            // EndEditZone, and the result is awaited synchronously. A result that is not a string
            // becomes null.
            var isCreatingMode = !string.IsNullOrWhiteSpace(_creatingZoneId);
            var zonesCoords = Await(isCreatingMode ? "EndCreateZone": "EndEditZone") as string;
            // A newly created zone is drawn and cached through ShowZone before the ids are
            // cleared; an edited zone's text is only returned, not re-cached.
            if (isCreatingMode)
                ShowZone(_creatingZoneId, zonesCoords, _creatingZoneColor);
            _editingZonesId = _creatingZoneId = string.Empty;
            return zonesCoords;
        }

        /// <summary>
        /// Отображает ломаную линию на карте
        /// </summary>
        /// <param name="coordList">Множество точек, через которые будет проходить ломаная линия</param>
        /// <param name="color">Цвет ломаной линии</param>
        public void ShowTrack(List<LocationData> coordList, string color)
        {
            // An empty list is sent to the page as an empty string.
            var jsonCoords = ConvertToJson(coordList);
            _chromiumWebBrowser.EvaluateScriptAsync("ShowTrack", jsonCoords, color);
        }

        /// <summary>
        /// Удаляет ломаную линию с карты
        /// </summary>
        public void RemoveTrack()
        {
            _chromiumWebBrowser.EvaluateScriptAsync("RemoveTrack");
        }

        /// <summary>
        /// Returns null when the file does not exist. A file ending in .ico is converted through
        /// Icon, and any other file is loaded by Bitmap.FromFile and cast to Bitmap; the caller
        /// disposes the result.
        /// </summary>
        private Bitmap GetPoiBitmapFromFile(string filePath, int imageWidth = 0, int imageHeight = 0)
        {
            if (!File.Exists(filePath))
                return null;

            Bitmap bitmap;
            if (filePath.ToLower().EndsWith(".ico"))
                using (var icon = new Icon(filePath))
                    bitmap = icon.ToBitmap();
            else
                bitmap = (Bitmap)Bitmap.FromFile(filePath);
            imageWidth = bitmap.Width;
            imageHeight = bitmap.Height;
            return (imageWidth != bitmap.Width) || (imageHeight != bitmap.Height) ? new Bitmap(bitmap, new System.Drawing.Size(imageWidth, imageHeight)) : bitmap;
        }

        /// <summary>
        /// Saves the bitmap as PNG into memory and returns those bytes as base64 text.
        /// </summary>
        private string GetBase64ImageFromBitmap(Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png);
                return Convert.ToBase64String(memory.ToArray());
            }
        }

        private string HtmlImageFromBase64(string base64Image)
        {
            return "data:image/jpeg;base64," + base64Image;
        }

        /// <summary>
        /// Parses text such as [{lat: 56.5, lng: 84.9},{...}] by stripping "}]" and splitting items
        /// on "},{". Indexes are found in a comma-free copy but applied to the original item. This
        /// lines up when a single comma precedes "lng:": in "[{lat: 56.5, lng: 84.9" the copy has
        /// lat at 2 and lng at 12, giving " 56.5" (start 6, length 5) and " 84.9" (from 17). Items
        /// without lat before lng, or that fail to parse, are skipped; blank input yields an empty
        /// list.
        /// </summary>
        private List<LocationData> ConvertShapeToLocationList(string shape)
        {
            var coordsList = new List<LocationData>();
            if (string.IsNullOrWhiteSpace(shape))
                return coordsList;

            var objStrings = shape.Replace("}]", "").Split(new string[] { "},{" }, StringSplitOptions.None);
            foreach(var objString in objStrings)
            {
                var line = objString.Replace(",", "");
                var latIndex = line.IndexOf("lat:");
                var lngIndex = line.IndexOf("lng:");
                if (latIndex < 0 || lngIndex <= latIndex)
                    continue;
                double lat, lng;
                if (double.TryParse(objString.Substring(latIndex + 4, lngIndex - latIndex - 5), NumberStyles.Number, CultureInfo.InvariantCulture, out lat)
                    && double.TryParse(objString.Substring(lngIndex + 5), NumberStyles.Number, CultureInfo.InvariantCulture, out lng))
                {
                    coordsList.Add(new LocationData(lat, lng));
                }
            }
            return coordsList;
        }

        /// <summary>
        /// Builds an array of objects with quoted values; one point gives [{"lat": "56.5", "lng":
        /// "84.9" }]. An empty list returns an empty string rather than "[]".
        /// </summary>
        private string ConvertToJson(List<LocationData> coordsList)
        {
            if (coordsList.Count == 0)
                return string.Empty;

            var json = new StringBuilder();
            json.Append("[");
            for (var i = 0; i < coordsList.Count; i++)
            {
                json.Append("{");
                // Values are written as JSON strings with a decimal point, whatever the culture.
                json.Append($"\"lat\": \"{coordsList[i].Latitude.ToString(CultureInfo.InvariantCulture)}\", ");
                json.Append($"\"lng\": \"{coordsList[i].Longitude.ToString(CultureInfo.InvariantCulture)}\" ");
                json.Append("},");
            }
            // The list is non-empty here, so there is always a trailing comma after the last
            // object to drop.
            json.Length -= 1;
            json.Append("]");
            return json.ToString();
        }

        /// <summary>
        /// Once the browser reports it is initialized, loads Google_Map.htm for the Google address
        /// or OpenStreetMap.htm otherwise, both from this assembly's folder; errors are shown in a
        /// message box.
        /// </summary>
        private void WebBrowser_IsBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_chromiumWebBrowser.IsBrowserInitialized)
            {
                try
                {
                    var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (_mapAddress == GOOGLE_MAP)
                    {
                        var file = Path.Combine(dir, "Google_Map.htm");
                        _chromiumWebBrowser.Load(file);
                    }
                    else
                    {
                        var file = Path.Combine(dir, "OpenStreetMap.htm");
                        _chromiumWebBrowser.Load(file);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs on every loading-state change, but only a finished load that has a document or can
        /// reload initializes the map. Values read from the settings file overwrite the Init
        /// defaults and stay for later loads. The Google page receives only center and zoom, while
        /// the other page also gets the address; errors are logged, not thrown.
        /// </summary>
        private void WebBrowser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            try
            {
                if (!e.IsLoading && (e.Browser.HasDocument || e.CanReload))
                {
                    var settingsPath = Path.Combine(_settingsFolder, GetSettingsFileName());
                    if (File.Exists(settingsPath))
                    {
                        var jsonSettings = JObject.Parse(File.ReadAllText(settingsPath));
                        _initLongitude = CommonUtils.GetVal<double>(jsonSettings, "Lng");
                        _initLatitude = CommonUtils.GetVal<double>(jsonSettings, "Lat");
                        _initZoom = CommonUtils.GetVal<int>(jsonSettings, "Zoom");
                    }
                    if (_mapAddress == GOOGLE_MAP)
                        _chromiumWebBrowser.ExecuteScriptAsync("SetCenterAndZoom", _initLatitude, _initLongitude, _initZoom);
                    else
                        _chromiumWebBrowser.ExecuteScriptAsync("Initialize", _mapAddress, "", _initLatitude, _initLongitude, _initZoom, 22);
                }
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, LogType.Console, this, "Load OSM Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Must match the name SaveMapParameters writes, so that saved settings are read back on
        /// the next load.
        /// </summary>
        private string GetSettingsFileName()
        {
            if (_mapAddress == GOOGLE_MAP)
                return "GoogleSettings.json";
            
            return "OsmSettings.json";
        }

        /// <summary>
        /// Starts the script and blocks the calling thread until it completes, then returns the
        /// value the script produced.
        /// </summary>
        private object Await(string scriptName, params object[] args)
        {
            var task = _chromiumWebBrowser.EvaluateScriptAsync(scriptName, args);
            task.Wait();
            return task.Result.Result;
        }

        /// <summary>
        /// Called from the page through HtmlBindedObject; the save runs through the Dispatcher of
        /// the current thread.
        /// </summary>
        public void RaiseSaveMapParameters(double latitude, double longitude, int zoom)
        {
            Dispatcher.CurrentDispatcher.Invoke(() => SaveMapParameters(latitude, longitude, zoom));
        }

        /// <summary>
        /// Writes Lat, Lng and Zoom as JSON to the file that WebBrowser_LoadingStateChanged reads,
        /// replacing any earlier file through FileMode.Create. The writer and stream are closed in
        /// the finally block even when writing fails.
        /// </summary>
        private void SaveMapParameters(double latitude, double longitude, int zoom)
        {
            Log.Write(LogLevel.Debug, LogType.Console, this, $"Init Save OSM Parameters: Latitude = {latitude} ; Longitude = {longitude} ; Zoom = {zoom}");
            var jsonSettings = new JObject();
            CommonUtils.SetVal(jsonSettings, "Lat", latitude);
            CommonUtils.SetVal(jsonSettings, "Lng", longitude);
            CommonUtils.SetVal(jsonSettings, "Zoom", zoom);
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            try
            {
                fileStream = HDD.CreateCommonFile(Path.Combine(_settingsFolder, _mapAddress == GOOGLE_MAP ? "GoogleSettings.json" : "OsmSettings.json"), FileMode.Create, FileShare.None, 4096);
                streamWriter = new StreamWriter(fileStream);
                streamWriter.Write(jsonSettings.ToString());
            }
            finally
            {
                if(streamWriter != null)
                    streamWriter.Close();
                if (fileStream != null)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// IsMapLoaded is set before MapLoadedEvent is raised, so handlers can already call methods
        /// that check it.
        /// </summary>
        public void RaiseMapIsLoaded()
        {
            IsMapLoaded = true;
            MapLoadedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Wraps the page's coordinates in LocationData for MapPointCoordinates subscribers.
        /// </summary>
        public void RaiseSetMapPointCoordinates(double latitude, double longitude)
        {
            MapPointCoordinates(this, new LocationData(latitude, longitude));
        }

        /// <summary>
        /// Passes the shape text from the page unchanged to SaveShapes subscribers.
        /// </summary>
        public void RaiseSaveShapes(string shapes)
        {
            SaveShapes(this, shapes);
        }

        public void RaiseStopDrawModeEvent()
        {
            StopDrawModeEvent(this, new EventArgs());
        }
    }
}
