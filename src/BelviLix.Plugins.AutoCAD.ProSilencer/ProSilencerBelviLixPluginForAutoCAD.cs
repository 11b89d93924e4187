/*
 * Adds an AutoCAD command that passes a device project to an external dimensioning application and
 * inserts the devices that come back into the drawing. The constructor fills the shared
 * CustomerData with names, a registry folder, URLs and a new session GUID, and builds the updater
 * and the connector module. It catches and shows any exception instead of throwing it. Each time
 * the command runs, it checks the updater, gets a project from the base class, opens the connector
 * in IFC mode and installs every returned device.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Interop;

using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using BelviLix.Plugins;
using BelviLix.Plugins.AutoCAD;
using BelviLix.Plugins.ViewModels;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.Device;
using BelviLix.Plugins.UI.Models;
using BelviLix.Plugins.UI.ViewModels;
using System.Windows.Forms;
using BelviLix.Plugins.Zenrilix.ConnectionModule;
using System.Collections.Generic;

namespace ProSilencerBelviLixPluginForAutoCAD
{
    public class ProSilencerBelviLixPluginForAutoCAD : AutoCADDevicePluginApplication, IExtensionApplication
    {
        #region Constants

        /// <summary>
        /// Command name typed in AutoCAD; the CommandMethod attribute on CommandInsertDevice binds
        /// the method to this name.
        /// </summary>
        public const string ACADCommandInsertDevice = "PROSILENCER_INSERT";

        private const string CustomerName = "Zenrilix";

        private const string AhuDimensioningSoftwareName = "ProSilencer";

        private const string PluginLoggingConfigurationFileName = "BelviLix.Plugins.AutoCAD.ProSilencer.dll.log4net";

        private const string PluginNamePostfix = " BelviLix plugin for AutoCAD";

        /// <summary>
        /// Joined at compile time from the software name and the postfix, and used as the plugin
        /// name for the base class, updater, customer data and connector.
        /// </summary>
        private const string ThisPluginName = AhuDimensioningSoftwareName + PluginNamePostfix;

        private const string PluginsRegistrySubKey = AhuDimensioningSoftwareName;

        #endregion // End Constants
        #region Fields

        private ProSilencerWebConnectorModule connectorModule;

        /// <summary>
        /// Collected in the constructor and passed to the connector module together with the plugin
        /// name.
        /// </summary>
        private List<Type> knownTypes;

        private Updater updater;

        public ProSilencerBelviLixPluginForAutoCAD()
            : base(ThisPluginName, PluginLoggingConfigurationFileName)
        {
            // Set before the try block, so the field is a non-null list even if the try block
            // fails early.
            knownTypes = new List<Type>();
            this.updater = new Updater(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\PluginUpdater.exe", "mcaca", ThisPluginName, "ProSilencer", false);
            try
            {
                CustomerData = CustomerData.CreateCustomerData(
                                        CustomerName,
                                        ThisPluginName,
                                        "ProSilencerBelviLixPlugin",
                                        "ProSilencerBelviLixPluginData",
                                        String.Empty);

                CustomerData.RegistryFolder = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Zenrilix";

                // Replaces the empty list with the project's types, then appends the device types
                // to it.
                knownTypes = DeviceProject.GetKnownTypes();
                knownTypes.AddRange(BelviLixDevice.GetKnownTypes());

                CustomerData.XMLDownloadUrl = "http://silencer.example/Silencer/TempFiles/";
                CustomerData.WebApplicationUrl = "http://silencer.example/Silencer/PluginACad.aspx";
                string strURLWeb = String.Empty;
                // A registry value overrides the default URL only when ReadString returns true;
                // otherwise the default stays.
                if (Registry.ReadString(CustomerData.RegistryFolder + "\\" + "ProSilencer", "XMLDownloadUrl", out strURLWeb))
                {
                    CustomerData.XMLDownloadUrl = strURLWeb;
                }
                if (Registry.ReadString(CustomerData.RegistryFolder + "\\" + "ProSilencer", "WebApplicationUrl", out strURLWeb))
                {
                    CustomerData.WebApplicationUrl = strURLWeb;
                }
                // Built from the final WebApplicationUrl, so a registry override also moves the
                // logout page: the last path segment "PluginACad.aspx" becomes "Logout.aspx".
                CustomerData.LogOutAddress = CustomerData.WebApplicationUrl.Replace("PluginACad.aspx", "Logout.aspx");
                // A new GUID is created for each plugin instance, not for each command run.
                CustomerData.SessionGuid = Guid.NewGuid();

                connectorModule = new ProSilencerWebConnectorModule(ThisPluginName, knownTypes);
            }
            catch (System.Exception exception)
            {
                ShowException(exception, ThisPluginName);
            }
        }
        #endregion // End Fields

        #region Commands

        /// <summary>
        /// AutoCAD command for inserting a particular type of devices to drawing with user selection.
        /// </summary>
        [CommandMethod(ACADCommandInsertDevice)]
        public void CommandInsertDevice()
        {
            try
            {
                // Any positive result from the updater check ends the command before anything is
                // inserted.
                if (updater.Check() > 0) return;
                bool wasSelected = false;
                DeviceProject projectIn = base.CommandInsertDevice(ref wasSelected, CustomerData);
                // Passed by ref and starts as true; the connector can set it to false or null to
                // signal that the window was not confirmed.
                bool? windowResult = true;

                DeviceProject returnValue = connectorModule.OpenDimensioningSoftware(projectIn, CustomerData, ConnectionMode.IFC, ref windowResult);
                // Stops quietly when the window result is null or false, or when no project or no
                // devices come back.
                if (!windowResult.HasValue || !windowResult.Value || returnValue == null || returnValue.Devices == null || returnValue.Devices.Count == 0)
                {
                    return;
                }

                //Get updated device data.
                foreach (BelviLixDevice device in returnValue.Devices)
                {
                    // Each returned device is inserted into the drawing through the base class.
                    InstallProduct(device);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are shown with the application name and version instead of passing up to
                // AutoCAD.
                ShowException(ex, CustomerData.GetApplicationNameVersion());
            }
        }

        #endregion
    }
}
