/*
 * Checks that queued statistics are written to the sink file named by MAGITELEMETRY_SINK when
 * FlushQueue runs. Each item gives one tab-separated line, in the order the items were added:
 * server, client ID, event name, then Name=value fields.
 */
using System;
using System.IO;
using JalvoTor;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class JalvoTorTests
    {
        [Fact]
        public void FlushQueue_DeliversQueuedStatsToTheServerChosenByOrder()
        {
            string sink = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("MAGITELEMETRY_SINK", sink);
            var telemetry = new JalvoTor.JalvoTor();
            telemetry.Initialize(TelemetryServer.Development);
            telemetry.AddInsertStats(new PluginInsertStats() { PluginName = "Obrevel", ProductCode = "AHU-1" });
            telemetry.AddStatsObject("COMMAND_RUN", new PluginInsertStats() { PluginName = "Dalvivia" });

            telemetry.FlushQueue();

            string[] lines = File.ReadAllLines(sink);
            Assert.Equal(2, lines.Length);
            // AddInsertStats files its item under BELVILIXPLUGIN_INSERT_PRODUCT, while
            // AddStatsObject uses the event name it is given.
            Assert.StartsWith("Development\tYOUR-TELEMETRY-CLIENT-ID\tBELVILIXPLUGIN_INSERT_PRODUCT\t", lines[0]);
            Assert.Contains("\tPluginName=Obrevel\t", lines[0]);
            Assert.Contains("\tProductCode=AHU-1\t", lines[0]);
            Assert.StartsWith("Development\tYOUR-TELEMETRY-CLIENT-ID\tCOMMAND_RUN\tPluginName=Dalvivia", lines[1]);
        }
    }
}
