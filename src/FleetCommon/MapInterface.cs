/*
 * Contract between a map control and its host: the host places the control that Init returns, adds
 * shapes once MapLoadedEvent fires, reacts to point, shape and drawing events, and calls Dispose
 * when its window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace FleetCommon.Map
{
    /// <summary>
    /// Contract of a map control: the host places the control that Init returns, subscribes the
    /// events and calls the methods.
    /// </summary>
    public interface MapInterface : IDisposable
    {
        /// <summary>
        /// The example host adds its first zone, marker and track on the first raise only and
        /// ignores later raises.
        /// </summary>
        event EventHandler MapLoadedEvent;
        event EventHandler<LocationData> MapPointCoordinates;
        event EventHandler<string> SaveShapes;
        /// <summary>
        /// The example host answers this event by calling EndEditZone.
        /// </summary>
        event EventHandler StopDrawModeEvent;
        bool IsMapLoaded { get; }

        Control Init(string mapAddress);
        void ReInit(string mapAddress);
        void InvokeScript(string scriptName, object[] args);
        void AddMarker(string id, string name, double latitude, double longitude, string descripton);
        void RemoveMarker(string id);
        void CenterMap(double latitude, double longitude);
        void ShowPoint(string pointId, string name, string imageUrl, int imageWidth, int imageHeight, double latitude, double longitude);
        void ClearPoint(string pointId);
        void BeginCreatePoint(string pointId, string name, string icon, int width, int height, double latitude, double longitude);
        void EndCreatePoint();
        /// <summary>
        /// As the example host passes it, zonesCoords holds one or more polygons joined by '|',
        /// each a list of {lat, lng} points.
        /// </summary>
        void ShowZone(string zonesId, string zonesCoords, string color);
        void ClearZone(string zonesId);
        void ShowArea(List<LocationData> coordsList);
        void BeginEditZone(string zonesId, string zonesCoords, string color);
        string EndEditZone();
        void ShowTrack(List<LocationData> coordList, string color);
        void RemoveTrack();
    }
}
