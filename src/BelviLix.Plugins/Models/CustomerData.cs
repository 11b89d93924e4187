using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using Color = System.Windows.Media.Color;
using BelviLix.Plugins.UI.Models;

namespace BelviLix.Plugins.Models
{
    /// <summary>
    /// What a plug-in tells the shared code about its manufacturer: names, addresses, the session
    /// and the ribbon commands.
    /// </summary>
    public class CustomerData
    {
        public string Customer { get; set; }
        public string ApplicationName { get; set; }
        public string ModuleName { get; set; }
        public string DataFolder { get; set; }
        public string MenuFile { get; set; }
        public Version Version { get; set; }
        public string RegistryFolder { get; set; }
        public Bitmap Logo { get; set; }
        public List<CommandData> Commands { get; } = new List<CommandData>();
        public string XMLDownloadUrl { get; set; }
        public string WebApplicationUrl { get; set; }
        public string LogOutAddress { get; set; }
        public Guid SessionGuid { get; set; }
        public string ApiUrl { get; set; }

        /// <summary>
        /// The name a shunt plug-in keeps its units' data under, and the manufacturer's id.
        /// </summary>
        public string XRecordApplicationName { get; set; }
        public string ManufacturerId { get; set; }

        /// <summary>
        /// The key under HKEY_LOCAL_MACHINE whose values may replace the configurator addresses.
        /// </summary>
        public string PluginRegistryKey { get; set; }
        public string ConfiguratorWebAppUrlRegValue { get; set; }
        public string ConfiguratorApiUrlRegValue { get; set; }

        /// <summary>
        /// The install dialog's arrow images, files beside the plug-in, and colours of the systems.
        /// </summary>
        public string ArrowRightSupply { get; set; }
        public string ArrowRightOutdoor { get; set; }
        public string ArrowRightExhaust { get; set; }
        public string ArrowRightExtract { get; set; }
        public Color SupplySystemColor { get; set; }
        public Color OutdoorSystemColor { get; set; }
        public Color ExhaustSystemColor { get; set; }
        public Color ExtractSystemColor { get; set; }

        /// <summary>
        /// The version is the calling plug-in's assembly version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CustomerData CreateCustomerData(string customer, string applicationName, string moduleName = "", string dataFolder = "", string menuFile = "")
        {
            return new CustomerData()
            {
                Customer = customer,
                ApplicationName = applicationName,
                ModuleName = moduleName,
                DataFolder = dataFolder,
                MenuFile = menuFile,
                Version = Assembly.GetCallingAssembly().GetName().Version
            };
        }

        public string GetConfiguratorUrl(string defaultUrl)
        {
            return ReadPluginRegistryValue(this.ConfiguratorWebAppUrlRegValue, defaultUrl);
        }

        public string GetApiUrl(string defaultUrl)
        {
            return ReadPluginRegistryValue(this.ConfiguratorApiUrlRegValue, defaultUrl);
        }

        private string ReadPluginRegistryValue(string valueName, string defaultValue)
        {
            string value;
            return Registry.ReadString("HKEY_LOCAL_MACHINE\\" + this.PluginRegistryKey, valueName, out value) ? value : defaultValue;
        }

        public string GetApplicationNameVersion()
        {
            return string.Format("{0} {1}.{2}.{3}", this.ApplicationName, this.Version.Major, this.Version.Minor, this.Version.Build);
        }
    }
}
