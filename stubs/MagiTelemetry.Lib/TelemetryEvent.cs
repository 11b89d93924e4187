// Stand-in for MagiTelemetry.Lib, the telemetry client library (not available here).
using System.Collections.Generic;

namespace MagiTelemetry.Lib.Models
{
    /// <summary>
    /// One queued event: its name and the public fields of the data sent with it.
    /// </summary>
    public class TelemetryEvent
    {
        public string Name { get; set; }

        public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>();
    }
}
