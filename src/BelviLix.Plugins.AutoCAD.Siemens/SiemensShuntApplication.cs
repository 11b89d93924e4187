/*
 * Sets up a customer-branded shunt-unit plugin for AutoCAD. The constructor sets the connection
 * module, reads the version and title from the assembly, and fills in customer data; later,
 * AutoCAD's Initialize call adds a ribbon panel. Six command methods, each bound to a name
 * constant, forward to inherited shunt operations with a prompt string, and insert, update and
 * recalculate also pass the plugin version. The same constants feed both the command attributes
 * and the ribbon buttons, so each button runs its matching command.
 */
using Autodesk.AutoCAD.Runtime;

using BelviLix.Plugins.AutoCAD.Shunt;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Siemens.CM;
using System;
using System.Collections.Generic;
using Bitmap = System.Drawing.Bitmap;
using BelviLix.Plugins.AutoCAD.Siemens.Properties;

namespace BelviLix.Plugins.AutoCAD.Siemens
{
    public class SiemensShuntApplication : ShuntACADApplication, IExtensionApplication
    {
        private const string AppPluginName = "Siemens BelviLix Plugin for AutoCAD";

        private const string DimensionApp = "proShunt";

        /// <summary>
        /// Each name is used twice, in a CommandMethod attribute and in a ribbon entry, so renaming
        /// it here changes both the typed command and the command the button invokes.
        /// </summary>
        private const string BelviLixPluginCmdInsert = "SIE_INSERT";
        private const string BelviLixPluginCmdCopy = "SIE_COPY";
        private const string BelviLixPluginCmdUpdate = "SIE_UPDATE";

        private const string BelviLixPluginCmdRecalculate = "SIE_RECALC";

        private const string BelviLixPluginCmdMirror = "SIE_MIRROR";

        private const string BelviLixPluginCmdViewData = "SIE_VIEW";

        public SiemensShuntApplication()
            : base(AppPluginName, @"BelviLix.Plugins.AutoCAD.Siemens.dll.log4net")
        {
            // The module is assigned only after the base constructor has finished, through the
            // inherited ShuntConnModule property.
            ShuntConnModule = new SiemensCM();

            PluginVersion = GetAssemblyPluginVersion();
            // AppName must be set before SetCustomerData runs, because that method copies it into
            // CustomerData.ApplicationName; swapping these lines would store the earlier value
            // instead.
            AppName = GetAssemblyTitle();
            SetCustomerData();
        }

        public Version PluginVersion { get; set; }
        public string AppName { get; set; }

        public override void Initialize()
        {
            // Base initialization runs first, then the ribbon panel is built from the button list.
            base.Initialize();
            
            CreateRibbonPanel(CreateRibbonButtonDefinitions());
        }

        /// <summary>
        /// AutoCAD calls this when the extension unloads, and the class adds no cleanup here.
        /// </summary>
        void IExtensionApplication.Terminate()
        {
        }

        //Main Commands
        [CommandMethod(BelviLixPluginCmdInsert, CommandFlags.UsePickSet)]
        public void CommandInsertShunt()
        {
            // With CommandFlags.UsePickSet, objects selected before the command starts are
            // available to it. The version read in the constructor goes to the inherited insert
            // routine.
            CommandInsert(PluginVersion);
        }

        [CommandMethod(BelviLixPluginCmdCopy, CommandFlags.UsePickSet)]
        public void CommandCopyShunt()
        {
            // Copy and mirror receive only a prompt, with no version.
            CommandCopy("Select the shunt unit to be copied");
        }
        
        [CommandMethod(BelviLixPluginCmdUpdate, CommandFlags.UsePickSet)]
        public void CommandUpdateShunt()
        {
            CommandUpdate(PluginVersion, "Select the shunt unit to be updated");
        }

        [CommandMethod(BelviLixPluginCmdRecalculate, CommandFlags.UsePickSet)]
        public void CommandRecalculateShunt()
        {
            // This is the only prompt that asks for several units, ended with ENTER, so the
            // inherited routine works on a multi-selection.
            CommandRecalculate(PluginVersion, "Select the shunt unit(s) for recalculation and press ENTER");
        }

        [CommandMethod(BelviLixPluginCmdMirror, CommandFlags.UsePickSet)]
        public void CommandMirrorShunt()
        {
            CommandMirror("Select the shunt unit to be mirrored");
        }
        
        [CommandMethod(BelviLixPluginCmdViewData, CommandFlags.UsePickSet)]
        public void CommandViewShunt()
        {
            CommandView("Select the shunt unit to view technical data");
        }
        
        private List<RibbonCommandData> CreateRibbonButtonDefinitions()
        {
            // The logo bitmap is read once and passed as the last image of every button.
            Bitmap img = Resources.customerLogoRibbon;
            
            // List order sets button order. Each entry holds the command name, label, tooltip
            // text, short description, a 32 and a 16 icon resource, and the shared logo.
            return new List<RibbonCommandData>
            {
                new RibbonCommandData(BelviLixPluginCmdInsert, "Insert shunt unit",
                    "Insert a new shunt unit to BelviLix project\r\nwith proShunt calculation program.",
                    "Command inserts a new shunt unit", Resources.insert_shunt_unit_32, Resources.insert_shunt_unit_16, img),
                new RibbonCommandData(BelviLixPluginCmdCopy, "Copy shunt unit",
                    "Copy selected shunt unit to BelviLix project.\r\nCalculation for the copied shunt unit can be\r\nexecuted with recalculate command.",
                    "Command copies a shunt unit", Resources.copy_shunt_unit_32, Resources.copy_shunt_unit_16, img),
                new RibbonCommandData(BelviLixPluginCmdUpdate, "Update shunt unit",
                    "Update selected shunt unit to BelviLix project\r\nwith proShunt calculation program.\r\nBefore starting the update operation,\r\nthe primary circuit should be balanced\r\nin BelviLix in order to get the accurate\r\ndriving pressure at the shunt unit.",
                    "Command updates a shunt unit", Resources.update_shunt_unit_32, Resources.update_shunt_unit_16, img),
                new RibbonCommandData(BelviLixPluginCmdRecalculate, "Recalculate shunt units",
                    "Recalculate selected shunt units to BelviLix\r\nproject with proShunt web service calculation program.\r\nConvenient way to update the shunt units\r\ncalculations once the primary circuit is completed.",
                    "Command recalculates shunt units", Resources.recalculate_shunt_units_32, Resources.recalculate_shunt_units_16, img),
                new RibbonCommandData(BelviLixPluginCmdMirror, "Mirror shunt unit",
                    "Mirror selected shunt unit to BelviLix project from left hand version to right hand version or vice versa.",
                    "Command mirrors a shunt unit", Resources.mirror_shunt_unit_32, Resources.mirror_shunt_unit_16, img),
                new RibbonCommandData(BelviLixPluginCmdViewData, "View technical data",
                    "View technical data from selected shunt unit\r\nin BelviLix project.",
                    "Command shows a shunt technical data", Resources.view_shunt_tecnical_data_32, Resources.view_shunt_tecnical_data_16, img)
            };
        }

        private void SetCustomerData()
        {
            // The same plugin name given to the base constructor is passed here and reused below
            // as the XRecord application name.
            CustomerData = CustomerData.CreateCustomerData("Siemens", AppPluginName);
            // A fixed identifier string that is stored with the customer data.
            CustomerData.ManufacturerId = "f0129975-f1ef-4d57-a75e-f2a2904d1036";
            CustomerData.ModuleName = "Siemens";
            CustomerData.XRecordApplicationName = AppPluginName;
            CustomerData.Logo = Resources.customerLogo;
            // This depends on the constructor having already set AppName from the assembly title.
            CustomerData.ApplicationName = AppName;
        }

    }
}
