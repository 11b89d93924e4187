using System;
using System.Collections.Generic;
using System.Net;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.Device;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.UI.Views;
using BelviLix.Plugins.ViewModels;

namespace BelviLix.Plugins.Zenrilix.ConnectionModule
{
    /// <summary>
    /// Selects devices in the ProSilencer web application: the page opens for the session and mode
    /// with the project, and the selection is then downloaded from XMLDownloadUrl plus the session
    /// GUID. The session is logged out when the window closes.
    /// </summary>
    public class ProSilencerWebConnectorModule
    {
        private readonly string pluginName;
        private readonly List<Type> knownTypes;

        public ProSilencerWebConnectorModule(string pluginName, List<Type> knownTypes)
        {
            this.pluginName = pluginName;
            this.knownTypes = knownTypes;
        }

        /// <summary>
        /// windowResult is the window's result; the selection is downloaded only when it is true.
        /// </summary>
        public DeviceProject OpenDimensioningSoftware(DeviceProject projectIn, CustomerData customerData, ConnectionMode mode, ref bool? windowResult)
        {
            string url = string.Format("{0}?session={1}&mode={2}", customerData.WebApplicationUrl, customerData.SessionGuid, mode);
            WebConnectorView view = new WebConnectorView(this.pluginName, url, XmlSerializeUtils.SerializeObject(projectIn, this.knownTypes));
            windowResult = view.ShowDialog();
            using (WebClient client = new WebClient())
            {
                try
                {
                    if (windowResult == true)
                    {
                        return XmlSerializeUtils.DeserializeObject<DeviceProject>(client.DownloadString(customerData.XMLDownloadUrl + customerData.SessionGuid), this.knownTypes);
                    }
                    return null;
                }
                finally
                {
                    client.DownloadString(customerData.LogOutAddress + "?session=" + customerData.SessionGuid);
                }
            }
        }
    }
}
