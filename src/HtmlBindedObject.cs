/*
 * Exposes callbacks to the page's script under the name "provider", which Map.Init registers. Each
 * callback passes its arguments unchanged to the matching Raise method of the Map it was given.
 * That Map then raises a .NET event or saves the map settings.
 */
namespace OpenStreetMap
{
    /// <summary>
    /// Класс для привязки на основной форме для совместной работы с html-файлом
    /// </summary>
    public class HtmlBindedObject
    {
        private Map _map;

        public HtmlBindedObject(Map map)
        {
            _map = map;
        }

        public void SaveMapParameters(double latitude, double longitude, int zoom)
        {
            _map.RaiseSaveMapParameters(latitude, longitude, zoom);
        }

        public void HandleOnMapFullRefreshed()
        {
            _map.RaiseMapIsLoaded();
        }

        public void SetMapPointCoordinates(double latitude, double longitude)
        {
            _map.RaiseSetMapPointCoordinates(latitude, longitude);
        }

        public void SaveShapes(string shapes)
        {
            _map.RaiseSaveShapes(shapes);
        }

        public void StopDrawMode()
        {
            _map.RaiseStopDrawModeEvent();
        }
    }
}
