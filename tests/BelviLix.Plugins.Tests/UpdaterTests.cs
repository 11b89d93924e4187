/*
 * Checks that Updater.Check returns 0 when the updater file does not exist, and otherwise the exit
 * code of the updater it runs.
 */
using System;
using System.IO;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void Check_ReturnsTheUpdatersExitCode_OrZeroWithoutUpdater()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string updater = Path.Combine(folder, "PluginUpdater.exe");

            Assert.Equal(0, new Updater(updater, "mcaca", "Dalvivia BelviLix plugin for AutoCAD", "Dalvivia", false).Check());

            // The script exits 3 only when its first and third arguments are mcaca and Dalvivia,
            // so a 3 proves the order of the arguments; any other call exits 1.
            File.WriteAllText(updater, "#!/bin/sh\n[ \"$1 $3\" = \"mcaca Dalvivia\" ] && exit 3\nexit 1\n");
            System.Diagnostics.Process.Start("chmod", "+x " + updater).WaitForExit();

            Assert.Equal(3, new Updater(updater, "mcaca", "Dalvivia BelviLix plugin for AutoCAD", "Dalvivia", false).Check());
        }
    }
}
