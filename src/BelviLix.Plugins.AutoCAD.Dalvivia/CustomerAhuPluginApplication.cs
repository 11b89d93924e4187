/*
 * Adds the customer-specific AutoCAD plugin that sends air handling unit (AHU) data from a drawing
 * to an external dimensioning program and brings the sized units back into the drawing. The
 * constructor fills the shared CustomerData with branding, colours, registry locations and URLs,
 * then creates the web connector that later commands depend on. The insert and update commands
 * follow the same path: an updater check, then a project built from the drawing, then the
 * connector, then a base-class step that places or updates the returned units. Each entry point
 * catches every exception and reports it instead of letting it reach AutoCAD.
 */
using BelviLix.Plugins;
using Autodesk.AutoCAD.Runtime;
using BelviLix.Plugins.AutoCAD;
using BelviLix.Plugins.AutoCAD.BL.Utils;
using BelviLix.Plugins.Dalvivia.ConnectionModule;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.ViewModels;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.UI.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using BelviLix.Plugins.AutoCAD.BL;
using Exception = System.Exception;

namespace DalviTor.ACADApplication
{
    public class CustomerAhuPluginApplication : AutoCADAhuPluginApplication, IExtensionApplication
    {
        /// <summary>
        /// These strings are the names typed at the AutoCAD prompt; the CommandMethod attributes
        /// below bind them to the public command methods.
        /// </summary>
        public const string ACAD_Command_Insert_AHU = "DALVIVIA_INSERT";
        public const string ACAD_Command_Update_AHU = "DALVIVIA_UPDATE";
        public const string ACAD_Command_ViewData = "DALVIVIA_VIEW";

        private const string CustomerName = "Dalvivia";
        private const string AhuDimensioningSoftwareName = "Dalvivia";
        private const string PluginLoggingConfigurationFileName = "BelviLix.Plugins.AutoCAD.Dalvivia.dll.log4net";
        private const string PluginNamePostfix = " BelviLix plugin for AutoCAD";
        private const string ThisPluginName = CustomerName + PluginNamePostfix;
        private const string PluginsRegistrySubKey = "Dalvivia";

        /// <summary>
        /// Created at the end of the constructor and used by both the insert and update paths to
        /// open the dimensioning software.
        /// </summary>
        private DalviviaWebConnectorModule connectorModule;
        /// <summary>
        /// Collects the types reported by AhuProject and BelviLixAhu; the combined list is handed
        /// to the connector module when it is built.
        /// </summary>
        private List<Type> knownTypes = new List<Type>();

        private BelviLix.Plugins.Updater updater = new BelviLix.Plugins.Updater(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\PluginUpdater.exe", "mcaca", "Dalvivia BelviLix plugin for AutoCAD", "Dalvivia", false);

        public CustomerAhuPluginApplication()
            : base(ThisPluginName, PluginLoggingConfigurationFileName)
        {
            // A failure at any step is passed to ShowException rather than thrown, and the steps
            // after the failing one are skipped.
            try
            {
                this.CustomerData = CustomerData.CreateCustomerData(CustomerName, ThisPluginName, "DalviTor", "DalviTorData", "DalviviaWebMagi.cuix");
                this.CustomerData.RegistryFolder = string.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}", CustomerName);

                this.CustomerData.Logo = BelviLix.Plugins.AutoCAD.Dalvivia.Properties.Resources.logo;
                this.knownTypes = AhuProject.GetKnownTypes();
                this.knownTypes.AddRange(BelviLixAhu.GetKnownTypes());

                // Each arrow image name carries the same RGB triplet as the matching system colour
                // set just below, so the images and colours agree for supply, outdoor, exhaust and
                // extract.
                this.CustomerData.ArrowRightSupply = "arrow_right_RGB_200_18_19.png";
                this.CustomerData.ArrowRightOutdoor = "arrow_right_RGB_0_170_230.png";
                this.CustomerData.ArrowRightExhaust = "arrow_right_RGB_230_120_0.png";
                this.CustomerData.ArrowRightExtract = "arrow_right_RGB_245_212_0.png";

                this.CustomerData.SupplySystemColor = Color.FromRgb(200, 18, 19);
                this.CustomerData.OutdoorSystemColor = Color.FromRgb(0, 170, 230);
                this.CustomerData.ExhaustSystemColor = Color.FromRgb(230, 120, 0);
                this.CustomerData.ExtractSystemColor = Color.FromRgb(245, 212, 0);

                // RegistryFolder above is a full hive path, while this key is relative to the hive
                // and holds the configurator and API URL value names set next.
                this.CustomerData.PluginRegistryKey = string.Format("SOFTWARE\\{0}\\BelviLix plugin", CustomerName);
                this.CustomerData.ConfiguratorWebAppUrlRegValue = "ConfiguratorUrl";
                this.CustomerData.ConfiguratorApiUrlRegValue = "ApiUrl";
                this.CustomerData.XMLDownloadUrl = string.Empty;

                // The URLs come from CustomerData lookups that take these literal addresses as
                // arguments.
                this.CustomerData.WebApplicationUrl = this.CustomerData.GetConfiguratorUrl("http://select.configurator.example/");
                this.CustomerData.ApiUrl = this.CustomerData.GetApiUrl("http://select.configurator.example/Api/");

                // A new session id is made for each plugin instance; UpdateAhu puts this value
                // back after the base update call.
                this.CustomerData.SessionGuid = System.Guid.NewGuid();
                this.connectorModule = new DalviviaWebConnectorModule(ThisPluginName, this.knownTypes);
            }
            catch (Exception ex)
            {
                this.ShowException(ex, ThisPluginName);
            }
        }

        [CommandMethod(ACAD_Command_Insert_AHU, CommandFlags.Session)]
        public void CommandInsertAhu()
        {
            try
            {
                // Any positive result from the updater check ends the command before the drawing
                // or the connector is touched.
                if (updater.Check() > 0)
                    return;

                bool validateSystems = false;
                // Runs the override below, which builds a one-unit skeleton and sets
                // validateSystems to true only when duct data was gathered.
                AhuProject projectIn = base.CommandInsertAhu(ref validateSystems, this.CustomerData);
                bool? ifUserCancelled;
                AhuProject projectOut = this.connectorModule.OpenDimensioningSoftware(projectIn, this.CustomerData, ConnectionMode.DimensioningFromAutoCAD, out ifUserCancelled);
                // A null or false cancel flag counts as not cancelled; the install dialog opens
                // only if the connector also returned at least one unit.
                if (((ifUserCancelled == null) || (ifUserCancelled == false)) && (projectOut != null) && (projectOut.Ahus != null) && (projectOut.Ahus.Count > 0))
                {
                    this.ShowInstallDialog(validateSystems, this.CustomerData, projectOut, InstallViewMode.Add);
                }
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        [CommandMethod(ACAD_Command_Update_AHU, CommandFlags.Session)]
        public void CommandUpdateAhu()
        {
            try
            {
                if (updater.Check() > 0)
                    return;

                this.UpdateAhu();
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        [CommandMethod(ACAD_Command_ViewData)]
        public void CommandViewData()
        {
            try
            {
                if (updater.Check() > 0)
                    return;

                // Viewing needs no connector call, so the base class handles it with the shared
                // CustomerData.
                base.CommandViewAhu(this.CustomerData);
            }
            catch (Exception ex)
            {
                this.ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        /// <summary>
        /// Passing null lets the base update call choose which units to update; the insert and
        /// update commands call it with no argument.
        /// </summary>
        private void UpdateAhu(List<BaseBelviLixAhu> ahusToUpdate = null)
        {
            // Whatever the base update call does to SessionGuid, the value from before the call is
            // restored, so the connector keeps the session id made in the constructor.
            var tempSessionGuid = this.CustomerData.SessionGuid;
            AhuProject projectIn = base.CommandUpdateAhu(ahusToUpdate, this.CustomerData, false);
            this.CustomerData.SessionGuid = tempSessionGuid;
            if (projectIn != null && projectIn.Ahus.Count > 0)
            {
                // Only an explicit false stops here; a null or true result goes on to the
                // connector.
                bool? isValidAhu = this.ValidateAhu(projectIn, this.CustomerData);
                if (isValidAhu == false)
                {
                    return;//this is only for cancelled user.
                }

                bool? ifUserCancelled;
                AhuProject projectOut = this.connectorModule.OpenDimensioningSoftware(projectIn, this.CustomerData, ConnectionMode.UpdateFromAutoCAD, out ifUserCancelled);
                if ((ifUserCancelled == true) && (projectOut != null) && (projectOut.Ahus != null) && (projectOut.Ahus.Count > 0))
                {
                    //remove other ahus except the one needs to be updated
                    if (projectIn != null && projectIn.Ahus.Count > 0)
                    {
                        // Keeps only units whose ID matches the first input unit; for example, if
                        // the output holds units A and B and the input's first unit is A, only A
                        // is passed on.
                        projectOut.Ahus.RemoveAll(c => c.ID != projectIn.Ahus[0].ID);
                    }
                    base.CommandUpdateAhuPost(projectIn, projectOut, this.CustomerData);
                }
            }
        }

        public override AhuProject CommandInsertAhu(ref bool validateSystems, CustomerData customerData)
        {
            // Starts as false so the flag stays false on every path where duct data is not
            // gathered or an exception escapes.
            validateSystems = false;
            AhuProject projectSkeleton = new AhuProject();
            PluginAhu ahu = new PluginAhu();
            ahu.CustomerData = customerData;
            projectSkeleton.Ahus.Add(ahu);
            // Duct airflows and pressure drops are gathered only when the BelviLix host is loaded
            // at the required level; otherwise the skeleton goes out with no duct data.
            if (MagiComUtils.GetMagiComUtilsInstance().IsBelviLixLoaded(BelviLixVersionWithDuctData))
            {
                // Any exception from the duct selection leaves the method before validateSystems
                // is set, so the public command's catch reports it and the connector is never
                // opened.
                try
                {
                    BelviLixMgr.GetAirFlowsAndPressureDrops("Select all ductworks for air handling unit and hit enter or continue without data by pressing Esc button", projectSkeleton.Ahus[0], customerData);
                }
                catch (BelviLix.Plugins.ApplicationException exc)
                {
                    throw exc;//Intentionally trowing this exception to outside for avoiding open dimensioning software.(user is clicking escape button to cancel the command.)
                }
                // Reached only after the duct data was gathered without an exception.
                validateSystems = true;
            }
            return projectSkeleton;
        }

        /// <summary>
        /// Every path returns null; the outcome is shown to the user through message boxes or the
        /// warning dialog, not returned to the caller.
        /// </summary>
        public override List<BaseBelviLixAhu> CommandValidateAhu(CustomerData customerData, bool separateInletAndOutlet = false)
        {
            List<BaseBelviLixAhu> ahusInDrawing;
            if (MagiComUtils.GetMagiComUtilsInstance().IsBelviLixLoaded(BelviLixVersionWithDuctData))
            {
                ahusInDrawing = BelviLixMgr.SelectBelviLixAhuOrComponent("Select " + customerData.Customer + " air handling unit", true, customerData, false, separateInletAndOutlet);

                if ((ahusInDrawing == null) || (ahusInDrawing.Count == 0))
                {
                    MessageBox.Show("There is not found any " + customerData.Customer + " part. Validate command will be cancelled.", customerData.GetApplicationNameVersion());
                    return null;
                }

                // Every selected item must be a BelviLixAhu for these casts; the checks run in
                // order, and the first failing unit stops the command with its message.
                if (ahusInDrawing.Find(ahu => !((BelviLixAhu)ahu).IsConnectedToDucts()) != null)
                {
                    MessageBox.Show("The selected air handling unit is not connected to ducts. Please connect the air handling unit to ducts. Validate command will be cancelled.", customerData.GetApplicationNameVersion());
                    return null;
                }

                if (ahusInDrawing.Find(ahu => !((BelviLixAhu)ahu).IsCalculated()) != null)
                {
                    MessageBox.Show("The selected air handling unit is not calculated. Please balance ductwork before running this feature. Validate command will be cancelled.", customerData.GetApplicationNameVersion());
                    return null;
                }
                else
                {
                    List<string> warningTexts = new List<string>();
                    // Each unit must also be a PluginAhu; its warnings are collected into one list
                    // across all selected units.
                    ahusInDrawing.ForEach(a => warningTexts.AddRange(((PluginAhu)a).Validate(customerData)));
                    if (warningTexts.Count > 0)
                    {
                        // The warnings are joined with a blank line between them and shown in a
                        // modal dialog that only has a close button.
                        Window view = new WarningView()
                        {
                            DataContext = string.Join("\n\n", warningTexts.ToArray()),
                            UpdateButton = { Visibility = Visibility.Collapsed },//Because data is not available.
                            CancelButton = { Content = "Close" },//rename cancel button to close.
                        };
                        view.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("Selected air handling unit matches to the requirements of the ductworks.", customerData.GetApplicationNameVersion());
                    }
                }
            }
            else
            {
                MessageBox.Show("Validate air handling unit feature is not supported. It's available only if BelviLix for AutoCAD is loaded.", customerData.GetApplicationNameVersion());
            }

            return null;
        }
    }
}
