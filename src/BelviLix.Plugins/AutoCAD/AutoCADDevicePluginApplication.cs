using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.Device;
using BelviLix.Plugins.UI;
using MagiCom;

namespace BelviLix.Plugins.AutoCAD
{
    /// <summary>
    /// The commands of the duct device plug-ins. A placed device is an object named DEVICE whose
    /// data, under the customer's name, is the device's XML.
    /// </summary>
    public abstract class AutoCADDevicePluginApplication : AutoCADPluginApplication
    {
        public const string DeviceObjectName = "DEVICE";

        protected AutoCADDevicePluginApplication(string pluginName, string loggingConfigurationFileName)
            : base(pluginName, loggingConfigurationFileName)
        {
        }

        /// <summary>
        /// A one-device project to send to the selection program, with the system, airflow and
        /// pressure drop of the duct the user may pick; wasSelected tells whether one was picked.
        /// </summary>
        public DeviceProject CommandInsertDevice(ref bool wasSelected, CustomerData customerData)
        {
            BelviLixDevice device = new BelviLixDevice();
            PromptSelectionResult selection = this.Editor.GetSelection("Select the duct for the " + customerData.Customer + " device or press Esc to continue without");
            Duct duct = (selection.Status == PromptStatus.OK) ? selection.Handles.ConvertAll(handle => Duct.FromObject(this.Drawing.Find(handle))).Find(found => found != null) : null;
            wasSelected = duct != null;
            if (wasSelected)
            {
                device.DuctHandle = duct.Handle;
                device.System = duct.System;
                device.AirFlow = duct.AirFlow;
                device.PressureDrop = duct.PressureDrop;
            }
            DeviceProject project = new DeviceProject();
            project.Devices.Add(device);
            return project;
        }

        /// <summary>
        /// Places the device at a point the user picks, with its data.
        /// </summary>
        public void InstallProduct(BelviLixDevice device)
        {
            PromptPointResult point = this.Editor.GetPoint("Pick the insertion point of " + device.Name);
            if (point.Status != PromptStatus.OK)
            {
                return;
            }
            DrawingObject placed = this.Drawing.Add(DeviceObjectName, point.Value);
            device.Handle = placed.Handle;
            placed.Data[this.CustomerData.Customer] = XmlSerializeUtils.SerializeObject<BelviLixDevice>(device);
        }
    }
}
