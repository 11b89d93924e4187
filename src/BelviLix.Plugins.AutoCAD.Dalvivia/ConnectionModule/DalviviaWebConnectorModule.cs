using System;
using System.Collections.Generic;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.UI.Views;
using BelviLix.Plugins.ViewModels;

namespace BelviLix.Plugins.Dalvivia.ConnectionModule
{
    /// <summary>
    /// Exchanges a project with the Dalvivia web configurator: the page opens for the session with
    /// the address of its API, takes the project and returns the dimensioned one.
    /// </summary>
    public class DalviviaWebConnectorModule
    {
        private readonly string pluginName;
        private readonly List<Type> knownTypes;

        public DalviviaWebConnectorModule(string pluginName, List<Type> knownTypes)
        {
            this.pluginName = pluginName;
            this.knownTypes = knownTypes;
        }

        /// <summary>
        /// For insert, ifUserCancelled is true when the page returned no project; for update it is
        /// true when the page returned one, as the update command reads it.
        /// </summary>
        public AhuProject OpenDimensioningSoftware(AhuProject projectIn, CustomerData customerData, ConnectionMode mode, out bool? ifUserCancelled)
        {
            string url = string.Format("{0}?session={1}&mode={2}&api={3}", customerData.WebApplicationUrl, customerData.SessionGuid, mode, Uri.EscapeDataString(customerData.ApiUrl));
            WebConnectorView view = new WebConnectorView(this.pluginName, url, XmlSerializeUtils.SerializeObject(projectIn, this.knownTypes));
            bool completed = (view.ShowDialog() == true) && !string.IsNullOrEmpty(view.Output);
            ifUserCancelled = (mode == ConnectionMode.UpdateFromAutoCAD) ? completed : !completed;
            return completed ? XmlSerializeUtils.DeserializeObject<AhuProject>(view.Output, this.knownTypes) : null;
        }
    }
}
