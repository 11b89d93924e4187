using Autodesk.AutoCAD.Runtime;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.AutoCAD.Shunt;
using BelviLix.Plugins.ELMEVIK.ConnectionModule;
using System;
using System.Collections.Generic;

namespace BelviLix.Plugins.AutoCAD.ELMEVIK
{
    /// <summary>
    /// Class containing entrance methods for BelviLix Shunt ELMEVIK Plugin in AutoCAD.
    /// Main class for the ELMEVIK Shunt plugin.
    /// </summary>
    public class ELMEVIKShuntApplication : ShuntACADApplication, IExtensionApplication
    {
        /// <summary>
        /// Used both as the base application name and as the XRecord application name for customer
        /// data, so it is more than a display string.
        /// </summary>
        private const string AppPluginName = "ELMEVIK BelviLix Plugin for AutoCAD";
        private const string DimensionApp = "Shuntopac";
        private const string Customer = "ELMEVIK";
        /// <summary>
        /// These names are used in the CommandMethod attributes and in the ribbon definitions
        /// alike; keeping them as constants keeps the typed command and the button in step.
        /// </summary>
        private const string BelviLixPluginCmdInsert = "ELMEVIK_INSERT";
        private const string BelviLixPluginCmdCopy = "ELMEVIK_COPY";
        private const string BelviLixPluginCmdUpdate = "ELMEVIK_UPDATE";
        private const string BelviLixPluginCmdRecalculate = "ELMEVIK_RECALC";
        private const string BelviLixPluginCmdViewData = "ELMEVIK_VIEW";

        /// <summary>
        /// ELMEVIK Shunt constructor
        /// </summary>
        public ELMEVIKShuntApplication() : base(AppPluginName, "BelviLix.Plugins.AutoCAD.ELMEVIK.dll.log4net")
        {
            //Set Connection module
            ShuntConnModule = new TTMCM();

            // Read in the constructor, before Initialize runs, so every command handler below can
            // pass the same version to the base command methods without reading the assembly
            // again.
            PluginVersion = GetAssemblyPluginVersion();
            AppName = GetAssemblyTitle();

            //Shunt customer specific information for main dialog 
            CustomerData = CustomerData.CreateCustomerData(Customer, AppPluginName);
            // The XRecord application name is set to the plug-in name, so shunt data stored in
            // drawings is keyed by this constant; changing AppPluginName changes that key for
            // drawings saved afterwards.
            CustomerData.XRecordApplicationName = AppPluginName;
            // Logo and ApplicationName are assigned after CreateCustomerData returns, so they
            // replace whatever that factory set for these fields.
            CustomerData.Logo = Properties.Resources.customerLogo;
            CustomerData.ApplicationName = AppName;
        }

        /// <summary>
        /// Plugin version
        /// </summary>
        public Version PluginVersion { get; set; }

        /// <summary>
        /// Application name
        /// </summary>
        public string AppName { get; set; }

        #region "Extension application methods"
        /// <summary>
        /// The OnLoad function runs when our plug-in is first loaded into AutoCAD's process by the NETLOAD function or if your plugin was setup to
        /// automatically load on startup, when the DLL is loaded by the host application.
        /// This function initializes the ribbon tabs
        /// </summary>
        public override void Initialize()
        {
            // The base initialization must run first; the ribbon panel is built after it, so
            // anything the base sets up is already in place when the buttons are created.
            base.Initialize();
            // Each button is tied to one of the command name constants, so a renamed constant
            // changes both the registered command and the button that calls it.
            CreateRibbonPanel(CreateRibbonButtonDefinitions());
        }

        /// <summary>
        /// Plugin unload method. Called when AutoCAD unloads the plugin.
        /// </summary>
        void IExtensionApplication.Terminate()
        {
        }

        /// <summary>
        /// Command method to insert new shunt symbol to the project
        /// </summary>
        [CommandMethod(BelviLixPluginCmdInsert, CommandFlags.UsePickSet)]
        public void CommandInsertShunt()
        {
            // Insert and update pass the plug-in version to the base, while copy and view pass
            // only the prompt text.
            CommandInsert(PluginVersion);
        }

        /// <summary>
        /// Command method to copy existing shunt symbol
        /// </summary>
        [CommandMethod(BelviLixPluginCmdCopy, CommandFlags.UsePickSet)]
        public void CommandCopyShunt()
        {
            // A copied unit is not calculated here; the ribbon tooltip points the user to the
            // recalculate command for that.
            CommandCopy("Select the shunt unit to be copied");
        }

        /// <summary>
        /// Command method to update shunt calculation parameters.
        ///  Before starting the update operation the primary circuit should be balanced in BelviLix in order to get the accurate driving pressure at the shunt unit.
        /// </summary>
        [CommandMethod(BelviLixPluginCmdUpdate, CommandFlags.UsePickSet)]
        public void CommandUpdateShunt()
        {
            // The primary circuit should be balanced before this runs, because the driving
            // pressure at the shunt unit comes from that circuit; without balancing, the result is
            // not accurate.
            CommandUpdate(PluginVersion, "Select the shunt unit to be updated");
        }

        /// <summary>
        /// Command method to recalculate selected shunt calculations parameters
        /// </summary>
        [CommandMethod(BelviLixPluginCmdRecalculate, CommandFlags.UsePickSet)]
        public void CommandRecalculateShunt()
        {
            // The prompt asks for several units and ENTER, because recalculate works on a
            // multi-selection, unlike the single-unit prompts of the other commands.
            CommandRecalculate(PluginVersion, "Select the shunt unit(s) for recalculation and press ENTER");
        }

        /// <summary>
        /// Command method to view selected shunt technical data from Shuntopac
        /// </summary>
        [CommandMethod(BelviLixPluginCmdViewData, CommandFlags.UsePickSet)]
        public void CommandViewShunt()
        {
            CommandView("Select the shunt unit to view technical data");
        }
        #endregion

        /// <summary>
        /// Method to list ribbon commands with data for user interface
        /// ELMEVIK logo added customer specified to ribbon tab
        /// </summary>
        /// <returns>List of ribbon commands</returns>
        private List<RibbonCommandData> CreateRibbonButtonDefinitions()
        {
            // The same ribbon logo bitmap is shared by all five button definitions.
            var logo = Properties.Resources.customerLogoRibbon;
            return new List<RibbonCommandData>
            {
                new RibbonCommandData(BelviLixPluginCmdInsert,
                            "Insert shunt unit",
                            "Insert a new shunt unit to BelviLix project\r\nwith ELMEVIK calculation program.",
                            "Command inserts a new shunt unit",
                            Properties.Resources.insert_shunt_unit_32,
                            Properties.Resources.insert_shunt_unit_16,
                            logo),
                new RibbonCommandData(BelviLixPluginCmdCopy,
                            "Copy shunt unit",
                            "Copy selected shunt unit to BelviLix project.\r\nCalculation for the copied shunt unit can be\r\nexecuted with recalculate command.",
                            "Command copies a shunt unit",
                            Properties.Resources.copy_shunt_unit_32,
                            Properties.Resources.copy_shunt_unit_16,
                            logo),
                new RibbonCommandData(BelviLixPluginCmdUpdate,
                            "Update shunt unit",
                            "Update selected shunt unit to BelviLix project\r\nwith ELMEVIK calculation program.\r\nBefore starting the update operation,\r\nthe primary circuit should be balanced\r\nin BelviLix in order to get the accurate\r\ndriving pressure at the shunt unit.",
                            "Command updates a shunt unit",
                            Properties.Resources.update_shunt_unit_32,
                            Properties.Resources.update_shunt_unit_16,
                            logo),
                new RibbonCommandData(BelviLixPluginCmdRecalculate,
                            "Recalculate shunt units",
                            "Recalculate selected shunt units to BelviLix\r\nproject with ELMEVIK calculation program.\r\nConvenient way to update the shunt units\r\ncalculations once the primary circuit is completed.",
                            "Command recalculates shunt units",
                            Properties.Resources.recalculate_shunt_units_32,
                            Properties.Resources.recalculate_shunt_units_16,
                            logo),
                new RibbonCommandData(BelviLixPluginCmdViewData,
                            "View technical data",
                            "View technical data from selected shunt unit\r\nin BelviLix project.",
                            "Command shows a shunt technical data",
                            Properties.Resources.view_shunt_tecnical_data_32,
                            Properties.Resources.view_shunt_tecnical_data_16,
                            logo)
            };
        }
    }
}
