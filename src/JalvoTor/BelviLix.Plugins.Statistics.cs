/*
 * Wraps a static telemetry client behind a COM-visible interface so native plugin hosts can send
 * usage events. Callers choose a server through Initialize, then send events, then call
 * FlushQueue, which closes the client. The class holds no state of its own, so every call goes
 * straight to the shared client.
 */
using MagiTelemetry.Lib;
using MagiTelemetry.Lib.Classes;
using MagiTelemetry.Lib.Models;
using System;
using System.Runtime.InteropServices;

namespace JalvoTor {

    /// <summary>
    /// Initialize casts these to the library's server enum by integer value, so Production is 0 and
    /// Local is 3; reordering them changes which server is chosen.
    /// </summary>
    public enum TelemetryServer
    {
        Production,
        QA,
        Development,
        Local
    };

    [ComVisible(true)]
    public interface IJalvoTor
    {
        void Initialize(TelemetryServer server);

        void AddStatsObject(String statsID, object stats);

        void AddInsertStats(PluginInsertStats stats);

        void FlushQueue();
    }

    /// <summary>
    /// Each field is marshalled as a BSTR, the string form COM callers pass.
    /// </summary>
    [ComVisible(true)]
    public struct PluginInsertStats
    {
        [MarshalAs(UnmanagedType.BStr)]
        public String PluginName;

        [MarshalAs(UnmanagedType.BStr)]
        public String PluginVersion;

        [MarshalAs(UnmanagedType.BStr)]
        public String ManufacturerName;

        [MarshalAs(UnmanagedType.BStr)]
        public String ProductCode;

        [MarshalAs(UnmanagedType.BStr)]
        public string VariantCode;

        [MarshalAs(UnmanagedType.BStr)]
        public String Platform;

        [MarshalAs(UnmanagedType.BStr)]
        public String PlatformVersion;

        [MarshalAs(UnmanagedType.BStr)]
        public String CountryCode;
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class JalvoTor : IJalvoTor
    {
        public JalvoTor()
        {
        }
        private const string BELVILIX_PLUGINS_INSERT_EVENT = "BELVILIXPLUGIN_INSERT_PRODUCT";
        private const string BELVILIX_PLUGINS_STATS_CLIENT_ID = "YOUR-TELEMETRY-CLIENT-ID";

        public void Initialize(TelemetryServer server)
        {
            MagiTelemetry.Lib.Server enumServer = (MagiTelemetry.Lib.Server)server;
            MagiTelemetryClient.Initialize(BELVILIX_PLUGINS_STATS_CLIENT_ID, enumServer);
        }

        public void AddInsertStats(PluginInsertStats stats)
        {
            // Always uses the fixed insert event name, while AddStatsObject takes its event name
            // from the caller.
            MagiTelemetryClient.SendEvent(BELVILIX_PLUGINS_INSERT_EVENT, stats);
        }

        public void AddStatsObject(String statsID, object stats)
        {
            MagiTelemetryClient.SendEvent(statsID, stats);
        }
       
        public void FlushQueue()
        {
            MagiTelemetryClient.Close();
        }
       
    }
}
