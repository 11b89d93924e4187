using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;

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
        public Guid SessionGuid { get; set; }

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

        public string GetApplicationNameVersion()
        {
            return string.Format("{0} {1}.{2}.{3}", this.ApplicationName, this.Version.Major, this.Version.Minor, this.Version.Build);
        }
    }
}
