/*
 * Registers an AutoCAD extension that adds five air handling unit commands and sends each one to
 * the matching base-class workflow. The constructor fills CustomerData with command definitions,
 * icons, server addresses and a session id. It then collects the known types and builds the
 * connector module from them. Insert and Update hand a project to the dimensioning software
 * through the connector and go on only if it reports a new process and returns at least one unit.
 * Validate feeds the units it flags into the same update path. Every command catches exceptions
 * and shows them to the user.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using BelviLix.Plugins.AutoCAD;
using BelviLix.Plugins.AutoCAD.Obrevel.Properties;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Obrevel.ConnectionModule;
using BelviLix.Plugins.ViewModels;

namespace BrataTo.ACADApplication
{
	/// <summary>
	/// The base class provides the shared command workflows and CustomerData. IExtensionApplication
	/// lets AutoCAD load this class as the plugin entry point.
	/// </summary>
	public class CustomerAhuPluginApplication : AutoCADAhuPluginApplication, IExtensionApplication
	{
		/// <summary>
		/// Each of these names appears twice: in a CommandMethod attribute and in a CommandData
		/// entry. Both must use the same string so that a ribbon button calls the registered
		/// command.
		/// </summary>
		public const string ACAD_Command_Insert_AHU = "SYSP_INSERT";
		public const string ACAD_Command_Import_AHU = "SYSP_IMPORT";
		public const string ACAD_Command_Validate_AHU = "SYSP_VALIDATE";
		public const string ACAD_Command_Update_AHU = "SYSP_UPDATE";
		public const string ACAD_Command_ViewData = "SYSP_VIEW";

        private const string CustomerName = "Obrevel";
        private const string AhuDimensioningSoftwareName = "ObrevelCAD";

        private const string loggingConfigurationFileName = "BelviLix.Plugins.AutoCAD.Obrevel.dll.log4net";
        private const string pluginNamePostfix = " BelviLix plugin for AutoCAD";

        private const string pluginName = "Obrevel" + pluginNamePostfix;

        private ObrevelCADConnectorModule connectorModule;
        /// <summary>
        /// Starts as an empty list so the field is never null if the constructor fails before the
        /// list is built.
        /// </summary>
        private List<Type> knownTypes = new List<Type>();

		public CustomerAhuPluginApplication()
			: base(pluginName, loggingConfigurationFileName)
		{
			// An exception here is only shown to the user, and construction still completes. Any
			// field that should have been set after the failing step keeps its default value.
			try
			{
                this.CustomerData = CustomerData.CreateCustomerData(CustomerName, pluginName, "BrataTo", "BrataToData", string.Empty);
                this.CustomerData.RegistryFolder = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\ObreVel\\ObrevelCAD";
                this.CustomerData.Logo = Resources.logo;

                //Inserting air handling units from dimensioning software
                this.CustomerData.Commands.Add(new CommandData(ACAD_Command_Insert_AHU, AhuDimensioningSoftwareName, "Insert ObrevelCAD AHU", string.Empty, "Insert ObrevelCAD air handling unit from Obrevel's dimensioning software", Resources.Insert32x32, Resources.Insert16x16, Resources.logo, true));
                this.CustomerData.Commands.Add(new CommandData(ACAD_Command_Import_AHU, AhuDimensioningSoftwareName, "Import ObrevelCAD AHU", string.Empty, "Import ObrevelCAD air handling unit from file", Resources.Import32x32, Resources.Import16x16, Resources.logo, true));
                this.CustomerData.Commands.Add(new CommandData(ACAD_Command_Validate_AHU, AhuDimensioningSoftwareName, "Validate ObrevelCAD AHU", string.Empty, "Validate ObrevelCAD air handling unit with current dimensioning point", Resources.Validate32x32, Resources.Validate16x16, Resources.logo, true));
                this.CustomerData.Commands.Add(new CommandData(ACAD_Command_Update_AHU, AhuDimensioningSoftwareName, "Update ObrevelCAD AHU", string.Empty, "Update ObrevelCAD air handling unit from Obrevel's dimensioning software", Resources.Update32x32, Resources.Update16x16, Resources.logo, true));
                this.CustomerData.Commands.Add(new CommandData(ACAD_Command_ViewData, AhuDimensioningSoftwareName, "View ObrevelCAD AHU", string.Empty, "View ObrevelCAD air handling unit data", Resources.View32x32, Resources.View16x16, Resources.logo, true));

                this.UpdateRibbon();

                // AhuProject's known types come first and BelviLixAhu's are appended, so the list
                // covers both project and unit types for the connector.
                knownTypes = AhuProject.GetKnownTypes();
                knownTypes.AddRange(BelviLixAhu.GetKnownTypes());

                // These first addresses are assigned unconditionally. The flag checks below may
                // replace them.
                this.CustomerData.XMLDownloadUrl = "https://ahu-portal.example/Tempfiles/BelviLixSessions/";
                this.CustomerData.WebApplicationUrl = "https://ahu-portal.example/TabDialogs/ProjectInformation.aspx";


                bool testMode = false; // Set to true for a local development server
                bool live = true;

                // With testMode false and live true, the else-if branch runs, so both addresses
                // set just above are overwritten.
                if (testMode)
                {
                    // localhost
                    this.CustomerData.XMLDownloadUrl = "http://localhost:53726/Tempfiles/BelviLixSessions/";
                    this.CustomerData.WebApplicationUrl = "http://localhost:53726/TabDialogs/ProjectInformation.aspx";
                }
                else if (live)                
                {                                                           
                    // Test
                    this.CustomerData.XMLDownloadUrl = "https://plugin-test.example/Tempfiles/BelviLixSessions/";
                    this.CustomerData.WebApplicationUrl = "https://plugin-test.example/TabDialogs/ProjectInformation.aspx";
                }

                // A new Guid is created for each plugin instance, so every AutoCAD session that
                // loads the plugin gets its own session id.
                this.CustomerData.SessionGuid = Guid.NewGuid();

                // Must run after knownTypes is filled, because the connector receives that list
                // when it is built.
                this.connectorModule = new ObrevelCADConnectorModule(PluginName, this.knownTypes, false);
			}
            catch (Exception ex)
            {
                this.ShowException(ex, pluginName);
            }

		}

        /// <summary>
        /// Session runs the command in the application context rather than a single document.
        /// NoBlockEditor blocks the command while the block editor is open.
        /// </summary>
        [CommandMethod(CustomerAhuPluginApplication.ACAD_Command_Insert_AHU, CommandFlags.Session | CommandFlags.NoBlockEditor)]
		public void CommandInsertAhu()
		{			
			try
			{
                bool validateSystems = false;
                // The base method reports through validateSystems whether duct data was gathered.
                // That flag is passed on unchanged to the install dialog.
                var project = this.CommandInsertAhu(ref validateSystems, this.CustomerData);

                //Open task bar and load AHUs
                bool? newExeProcess;
                // newExeProcess is a nullable out value. Only an explicit true, together with a
                // project holding at least one unit, lets the install dialog open.
                var newProject = connectorModule.OpenDimensioningSoftware(project, this.CustomerData, ConnectionMode.NewProduct, out newExeProcess);
                // For example, if newExeProcess is true but the returned project has zero units,
                // the command ends silently without a dialog.
                if ((newExeProcess == null) || (newExeProcess == false) || (newProject == null) || (newProject.Ahus == null) ||  (newProject.Ahus.Count == 0))
                {
                    return;
                }

                ShowInstallDialog(validateSystems, this.CustomerData, newProject);
			}
			catch (Exception ex)
			{
                // Command errors use the application name and version as the caption. The
                // constructor uses the plugin name instead.
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
			}

		}

        [CommandMethod(CustomerAhuPluginApplication.ACAD_Command_Import_AHU, CommandFlags.Session | CommandFlags.NoBlockEditor)]
        public void CommandImportAhu()
        {
            try
            {
                this.CommandImportAhu(this.CustomerData, this.knownTypes);
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        [CommandMethod(CustomerAhuPluginApplication.ACAD_Command_Validate_AHU, CommandFlags.Session | CommandFlags.NoBlockEditor)]
        public void CommandValidateAhu()
        {
            List<BaseBelviLixAhu> ahusToUpdate = null;
            try
            {
                // Returns the units that need updating, or null or an empty list when none do.
                // Only a non-empty result triggers the update flow.
                ahusToUpdate = this.CommandValidateAhu(this.CustomerData, false);

                if ((ahusToUpdate != null) && (ahusToUpdate.Count > 0))
                {                    
                    // Passes the flagged units so the update works on them instead of on a new
                    // selection.
                    this.UpdateAhu(ahusToUpdate);
                }
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        [CommandMethod(CustomerAhuPluginApplication.ACAD_Command_Update_AHU, CommandFlags.Session | CommandFlags.NoBlockEditor)]
        public void CommandUpdateAhu()
        {
            try
            {
                // Calls UpdateAhu with no argument, so the base CommandUpdateAhu receives null for
                // the unit list.
                this.UpdateAhu();
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        /// <summary>
        /// Unlike the other four commands, this one is registered with default command flags.
        /// </summary>
        [CommandMethod(CustomerAhuPluginApplication.ACAD_Command_ViewData)]
        public void CommandViewData()
        {
            try
            {
                this.CommandViewAhu(this.CustomerData);
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        /// <summary>
        /// Shared by the Update and Validate commands. The list is null for a plain update and
        /// holds the validated units when called from Validate.
        /// </summary>
        private void UpdateAhu(List<BaseBelviLixAhu> ahusToUpdate = null)
        {

            AhuProject project = this.CommandUpdateAhu(ahusToUpdate, this.CustomerData);
            // Stops without contacting the dimensioning software when the base step returns no
            // project or a project with no units.
            if ((project != null) && (project.Ahus.Count > 0))
            {

                //Open task bar and load AHUs
                bool? newExeProcess;
                // Modify mode opens the existing units in the dimensioning software. The result is
                // checked the same way as for Insert before the post-update step.
                var newProject = connectorModule.OpenDimensioningSoftware(project, this.CustomerData, ConnectionMode.Modify, out newExeProcess);
                if ((newExeProcess == null) || (newExeProcess == false) || (newProject == null) || (newProject.Ahus == null) || (newProject.Ahus.Count == 0))
                {
                    return;
                }

                // Receives both the original project and the edited one returned by the
                // dimensioning software, so the base class can relate old units to new ones.
                this.CommandUpdateAhuPost(project, newProject, this.CustomerData);
            }


        }



    }
}
