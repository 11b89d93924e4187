// Stand-in for MagiTelemetry.Lib, the telemetry client library (not available here).
namespace MagiTelemetry.Lib
{
    /// <summary>
    /// Telemetry servers, in the order JalvoTor's TelemetryServer casts into.
    /// </summary>
    public enum Server
    {
        Production,
        QA,
        Development,
        Local
    }
}
