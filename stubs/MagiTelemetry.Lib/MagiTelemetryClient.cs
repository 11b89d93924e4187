// Stand-in for MagiTelemetry.Lib, the telemetry client library (not available here).
// Events are queued in memory and Close writes them to a local file: the MAGITELEMETRY_SINK
// environment variable names it, else magitelemetry.log in the temporary folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MagiTelemetry.Lib.Models;

namespace MagiTelemetry.Lib.Classes
{
    public static class MagiTelemetryClient
    {
        private static readonly Queue<TelemetryEvent> queue = new Queue<TelemetryEvent>();
        private static string clientId;
        private static Server server;

        public static void Initialize(string clientId_, Server server_)
        {
            clientId = clientId_;
            server = server_;
        }

        public static void SendEvent(string name, object data)
        {
            TelemetryEvent telemetryEvent = new TelemetryEvent() { Name = name };
            if (data != null)
            {
                foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    telemetryEvent.Fields[field.Name] = Convert.ToString(field.GetValue(data));
                }
            }
            lock (queue)
            {
                queue.Enqueue(telemetryEvent);
            }
        }

        /// <summary>
        /// Writes every queued event as one line to the sink file and empties the queue.
        /// </summary>
        public static void Close()
        {
            string sink = Environment.GetEnvironmentVariable("MAGITELEMETRY_SINK");
            if (string.IsNullOrEmpty(sink))
            {
                sink = Path.Combine(Path.GetTempPath(), "magitelemetry.log");
            }
            lock (queue)
            {
                List<string> lines = new List<string>();
                while (queue.Count > 0)
                {
                    TelemetryEvent telemetryEvent = queue.Dequeue();
                    lines.Add(string.Join("\t", new[] { server.ToString(), clientId, telemetryEvent.Name }
                        .Concat(telemetryEvent.Fields.Select(field => field.Key + "=" + field.Value))));
                }
                File.AppendAllLines(sink, lines);
            }
        }
    }
}
