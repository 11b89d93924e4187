using System.Diagnostics;
using System.IO;

namespace BelviLix.Plugins
{
    /// <summary>
    /// Checks for a newer plug-in with the updater program installed beside it.
    /// </summary>
    public class Updater
    {
        private readonly string updaterPath;
        private readonly string product;
        private readonly string pluginName;
        private readonly string registrySubKey;
        private readonly bool silent;

        public Updater(string updaterPath, string product, string pluginName, string registrySubKey, bool silent)
        {
            this.updaterPath = updaterPath;
            this.product = product;
            this.pluginName = pluginName;
            this.registrySubKey = registrySubKey;
            this.silent = silent;
        }

        /// <summary>
        /// Runs the updater and returns its exit code, above 0 when an update is under way; 0 when
        /// there is no updater.
        /// </summary>
        public int Check()
        {
            if (!File.Exists(this.updaterPath))
            {
                return 0;
            }
            string arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"{3}", this.product, this.pluginName, this.registrySubKey, this.silent ? " /silent" : string.Empty);
            using (Process process = Process.Start(new ProcessStartInfo(this.updaterPath, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
