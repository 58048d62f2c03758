using System;
using System.Collections.Generic;
using System.Windows;
using FleetCommon;
using FleetCommon.Map;

namespace MapWindow
{
    /// <summary>
    /// Example host: a window with the map control, doing the host's part and no more.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // An OpenStreetMap tile template, or "GoogleMap" for Google's map.
            var address = args.Length > 0 ? args[0] : "https://tile.openstreetmap.org/{z}/{x}/{y}.png";
            MapInterface map = new OpenStreetMap.Map();
            var window = new Window { Title = "Map", Width = 1024, Height = 768, Content = map.Init(address) };
            var shown = false;
            // The map raises these with no null check, so each one has a handler.
            map.MapLoadedEvent += (sender, e) =>
            {
                if (shown)
                    return;
                shown = true;
                map.ShowZone("1", "[{lat: 56.49, lng: 84.96},{lat: 56.5, lng: 84.98},{lat: 56.49, lng: 84.99}]|[{lat: 56.5, lng: 84.95},{lat: 56.51, lng: 84.96},{lat: 56.5, lng: 84.97}]", "red");
                map.AddMarker("1", "Truck 1", 56.4977, 84.9744, "On the way");
                map.ShowTrack(new List<LocationData> { new LocationData(56.49, 84.95), new LocationData(56.495, 84.97), new LocationData(56.4977, 84.9744) }, "blue");
            };
            map.MapPointCoordinates += (sender, e) => window.Dispatcher.Invoke(() => window.Title = $"Map: {e.Latitude}, {e.Longitude}");
            map.SaveShapes += (sender, shapes) => window.Dispatcher.Invoke(() => window.Title = "Map: " + shapes);
            map.StopDrawModeEvent += (sender, e) => map.EndEditZone();
            // Dispose saves the view for the next start.
            window.Closing += (sender, e) => map.Dispose();
            new Application().Run(window);
        }
    }
}
