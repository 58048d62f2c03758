using System;

namespace FleetCommon
{
    /// <summary>
    /// A point on the map, also the args of the map's point events.
    /// </summary>
    public class LocationData : EventArgs
    {
        public double Latitude { get; }
        public double Longitude { get; }

        public LocationData(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}
