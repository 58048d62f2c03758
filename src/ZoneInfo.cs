namespace OpenStreetMap
{
    /// <summary>
    /// Информация о фигуре зоны, отображаемой на карте
    /// </summary>
    public class ZoneInfo
    {
        /// <summary>
        /// Name of one shape on the page, built as "&lt;db id&gt; (&lt;index&gt;)", e.g. "7 (0)".
        /// </summary>
        public string ZoneId { get; }

        /// <summary>
        /// JSON array of lat/lng objects as produced by ConvertToJson.
        /// </summary>
        public string Coords { get; set; }

        public ZoneInfo(string zoneId)
        {
            ZoneId = zoneId;
        }
    }
}
