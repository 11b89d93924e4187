using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Autodesk.AutoCAD.EditorInput;
using BelviLix.Plugins.AutoCAD.BL;
using BelviLix.Plugins.AutoCAD.BL.Utils;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.UI.Views;
using BelviLix.Plugins.ViewModels;

namespace BelviLix.Plugins.AutoCAD
{
    /// <summary>
    /// The commands of the air handling unit plug-ins: insert, import, validate, update and view.
    /// </summary>
    public abstract class AutoCADAhuPluginApplication : AutoCADPluginApplication
    {
        /// <summary>
        /// The BelviLix version that first reports duct airflows and pressure drops.
        /// </summary>
        public const int BelviLixVersionWithDuctData = 20130400;

        protected AutoCADAhuPluginApplication(string pluginName, string loggingConfigurationFileName)
            : base(pluginName, loggingConfigurationFileName)
        {
        }

        /// <summary>
        /// Builds the ribbon panel from CustomerData.Commands.
        /// </summary>
        public void UpdateRibbon()
        {
            CreateRibbonPanel(this.CustomerData.Commands);
        }

        /// <summary>
        /// A one-unit project to send to the dimensioning program, with the airflows and pressure
        /// drops of the ducts the user selects when BelviLix is loaded; Esc leaves them out.
        /// validateSystems tells whether duct data was gathered.
        /// </summary>
        public virtual AhuProject CommandInsertAhu(ref bool validateSystems, CustomerData customerData)
        {
            validateSystems = false;
            AhuProject projectSkeleton = new AhuProject();
            PluginAhu ahu = new PluginAhu();
            projectSkeleton.Ahus.Add(ahu);
            if (MagiComUtils.GetMagiComUtilsInstance().IsBelviLixLoaded(BelviLixVersionWithDuctData))
            {
                try
                {
                    BelviLixMgr.GetAirFlowsAndPressureDrops("Select all ductworks for air handling unit and hit enter or continue without data by pressing Esc button", ahu, customerData);
                    validateSystems = true;
                }
                catch (ApplicationException)
                {
                }
            }
            return projectSkeleton;
        }

        /// <summary>
        /// Reads a project file with the known types and offers its units for installing.
        /// </summary>
        public void CommandImportAhu(CustomerData customerData, List<Type> knownTypes)
        {
            PromptFileNameResult file = this.Editor.GetFileNameForOpen("Select the " + customerData.Customer + " air handling unit file (XML)");
            if (file.Status != PromptStatus.OK)
            {
                return;
            }
            AhuProject project = XmlSerializeUtils.DeserializeObject<AhuProject>(File.ReadAllText(file.StringResult), knownTypes);
            if ((project.Ahus != null) && (project.Ahus.Count > 0))
            {
                ShowInstallDialog(false, customerData, project);
            }
        }

        /// <summary>
        /// Compares the selected units with their ducts; the units are returned for updating when
        /// the user chooses Update in the warnings window.
        /// </summary>
        public virtual List<BaseBelviLixAhu> CommandValidateAhu(CustomerData customerData, bool separateInletAndOutlet = false)
        {
            if (!MagiComUtils.GetMagiComUtilsInstance().IsBelviLixLoaded(BelviLixVersionWithDuctData))
            {
                MessageBox.Show("Validate air handling unit feature is available only if BelviLix for AutoCAD is loaded.", customerData.GetApplicationNameVersion());
                return null;
            }
            List<BaseBelviLixAhu> ahus = BelviLixMgr.SelectBelviLixAhuOrComponent("Select " + customerData.Customer + " air handling unit", true, customerData, false, separateInletAndOutlet);
            if (ahus == null)
            {
                return null;
            }
            ahus.RemoveAll(ahu => !IsOnBalancedDucts((BelviLixAhu)ahu));
            if (ahus.Count == 0)
            {
                MessageBox.Show("No " + customerData.Customer + " air handling unit connected to balanced ducts was selected.", customerData.GetApplicationNameVersion());
                return null;
            }
            AhuProject project = new AhuProject();
            project.Ahus.AddRange(ahus.Cast<PluginAhu>());
            bool? update = ValidateAhu(project, customerData);
            if (update == null)
            {
                MessageBox.Show("Selected air handling unit matches to the requirements of the ductworks.", customerData.GetApplicationNameVersion());
            }
            return (update == true) ? ahus : null;
        }

        /// <summary>
        /// Shows the warnings of the units connected to balanced ducts: true when the user chooses
        /// Update, and those units then take the ducts' current airflows and pressure drops; false
        /// on Cancel, null when there is no warning.
        /// </summary>
        public bool? ValidateAhu(AhuProject project, CustomerData customerData)
        {
            List<PluginAhu> ahusOnDucts = project.Ahus.Where(IsOnBalancedDucts).ToList();
            List<string> warnings = ahusOnDucts.SelectMany(ahu => ahu.Validate(customerData)).ToList();
            if (warnings.Count == 0)
            {
                return null;
            }
            WarningView view = new WarningView() { Title = customerData.GetApplicationNameVersion(), DataContext = string.Join("\n\n", warnings) };
            if (view.ShowDialog() != true)
            {
                return false;
            }
            ahusOnDucts.ForEach(ahu => ahu.UpdateFromDucts());
            return true;
        }

        /// <summary>
        /// The units to send for updating: the ones given, else the one the user selects, which is
        /// validated first when validate is true. Null when there is nothing to update.
        /// </summary>
        public AhuProject CommandUpdateAhu(List<BaseBelviLixAhu> ahusToUpdate, CustomerData customerData, bool validate = true)
        {
            List<BaseBelviLixAhu> ahus = ahusToUpdate ?? BelviLixMgr.SelectBelviLixAhuOrComponent("Select " + customerData.Customer + " air handling unit to update", true, customerData, true, false);
            if (ahus == null)
            {
                return null;
            }
            AhuProject project = new AhuProject();
            project.Ahus.AddRange(ahus.OfType<PluginAhu>());
            if (project.Ahus.Count == 0)
            {
                MessageBox.Show("There is not found any " + customerData.Customer + " air handling unit.", customerData.GetApplicationNameVersion());
                return null;
            }
            if ((ahusToUpdate == null) && validate && (ValidateAhu(project, customerData) == false))
            {
                return null;
            }
            return project;
        }

        /// <summary>
        /// Only a unit connected to balanced ducts can be compared with them or take their values.
        /// </summary>
        private static bool IsOnBalancedDucts(BelviLixAhu ahu)
        {
            return ahu.IsConnectedToDucts() && ahu.IsCalculated();
        }

        /// <summary>
        /// Writes each returned unit's data to the placed unit with the same ID.
        /// </summary>
        public void CommandUpdateAhuPost(AhuProject projectIn, AhuProject projectOut, CustomerData customerData)
        {
            foreach (PluginAhu updated in projectOut.Ahus)
            {
                PluginAhu placed = projectIn.Ahus.Find(ahu => ahu.ID == updated.ID);
                if (placed == null)
                {
                    this.Log.Warn("No placed unit has the ID " + updated.ID + ".");
                    continue;
                }
                updated.Handle = placed.Handle;
                BelviLixMgr.WriteAhu(updated, customerData);
                this.Editor.WriteMessage("\n" + updated.Name + " updated.");
            }
        }

        public void CommandViewAhu(CustomerData customerData)
        {
            List<BaseBelviLixAhu> ahus = BelviLixMgr.SelectBelviLixAhuOrComponent("Select " + customerData.Customer + " air handling unit to view", true, customerData, true, false);
            PluginAhu ahu = ahus?.OfType<PluginAhu>().FirstOrDefault();
            if (ahu != null)
            {
                new AhuDataView() { Title = customerData.GetApplicationNameVersion(), DataContext = ahu }.ShowDialog();
            }
        }

        /// <summary>
        /// Lists the units; on OK each is placed at a point the user picks, with its data. The
        /// units' systems are shown, in the customer's colours, when validateSystems is true.
        /// </summary>
        public void ShowInstallDialog(bool validateSystems, CustomerData customerData, AhuProject project, InstallViewMode mode = InstallViewMode.Add)
        {
            InstallView view = new InstallView(project, validateSystems, customerData, this.PluginFolder) { Title = customerData.GetApplicationNameVersion() + " - " + mode };
            if (view.ShowDialog() != true)
            {
                return;
            }
            foreach (PluginAhu ahu in project.Ahus)
            {
                PromptPointResult point = this.Editor.GetPoint("Pick the insertion point of " + ahu.Name);
                if (point.Status != PromptStatus.OK)
                {
                    return;
                }
                BelviLixMgr.InsertAhu(point.Value, ahu, customerData);
            }
        }
    }
}
