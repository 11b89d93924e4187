/*
 * Launches an external dimensioning program for an air handling unit project and builds its
 * command-line arguments. The public entry point reads the install folder from the registry and
 * passes the executable path to a base-class overload. The base class is expected to call the
 * argument builder, which reads airflow and pressure-drop values from the project's first unit.
 * The host flag set at construction picks the first argument token.
 */
using BelviLix.Plugins.ConnectionModule;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BelviLix.Plugins.Obrevel.ConnectionModule
{
    public class ObrevelCADConnectorModule : Win32ConnectorModule
    {
        /// <summary>
        /// Set once in the constructor; selects "revitplugin" over "acadplugin" as the leading
        /// argument.
        /// </summary>
        private bool revit;
        public ObrevelCADConnectorModule(string dimensioningProgramName, List<Type> knownTypes, bool revitApplication)
            : base("ObrevelCAD", knownTypes)
        {
            revit = revitApplication;
        }

        public virtual AhuProject OpenDimensioningSoftware(AhuProject projectIn, CustomerData customerData, BelviLix.Plugins.ViewModels.ConnectionMode mode, out bool? retVal)
        {
            string installedVersionFolder;

            // The stored folder is used as a bare prefix, with no separator inserted before the
            // executable name.
            BelviLix.Plugins.UI.Models.Registry.ReadString(customerData.RegistryFolder + "\\Any Version", "LastInstalledVersionFolder", out installedVersionFolder);
            string programToOpen = installedVersionFolder + "DnWin.exe";

            return OpenDimensioningSoftware(projectIn, customerData, mode, out retVal, programToOpen);
        }

        protected override string GetArgumentsForDimensioningProgram(AhuProject projectIn, BelviLix.Plugins.ViewModels.ConnectionMode mode, string xmlFileName)
        {
            string file = string.Empty;
            string arguments = string.Empty;
            string supplyAirflow = string.Empty;
            string supplyPressure = string.Empty;
            string extractAirflow = string.Empty;
            string extractPressure = string.Empty;
            char sep = '|';

            // Stays a fresh default unit when the project has no units, so the ID and ParentID
            // read later come from that default.
            PluginAhu ahu = new PluginAhu();


            // let's send only first ahu. 
            if (projectIn.Ahus.Count > 0)
            {
                ahu = projectIn.Ahus[0];
                // The values come from the same unit as product_code and ahu_id.
                FillIfHaveNoZeroValue(ref supplyAirflow, ahu, "AirFlowSupply_ls");
                FillIfHaveNoZeroValue(ref supplyPressure, ahu, "PressureDropSupply_Pa");
                FillIfHaveNoZeroValue(ref extractAirflow, ahu, "AirFlowExtract_ls");
                FillIfHaveNoZeroValue(ref extractPressure, ahu, "PressureDropExtract_Pa");
            }

            // Arguments are one string of key=value pairs joined by '|', after a leading host
            // token.
            arguments += revit ? "revitplugin" : "acadplugin";


            arguments += sep + "version=" + Assembly.GetCallingAssembly().GetName().Version;

            arguments += sep + "operation_type=";
            // Any mode other than NewProduct, Modify included, is sent as "open".
            arguments += (mode == ViewModels.ConnectionMode.NewProduct) ? "new" : "open";
            if (mode == ViewModels.ConnectionMode.Modify)
            {
                // Only Modify fills project_file and adds product_code; in other modes
                // project_file stays empty and product_code is left out.
                file = ahu.ParentID;
                arguments += sep + "product_code=" + ahu.Name;
            }
            arguments += sep + "supply_airflow=" + supplyAirflow;
            arguments += sep + "supply_pressure_drop=" + supplyPressure;
            arguments += sep + "extract_airflow=" + extractAirflow;
            arguments += sep + "extract_pressure_drop=" + extractPressure;
            arguments += sep + "xml_file=" + xmlFileName;
            arguments += sep + "project_file=" + file;
            arguments += sep + "ahu_id=" + ahu.ID;
            return arguments;

        }

        private void FillIfHaveNoZeroValue(ref string value, PluginAhu ahu, string propertyKey)
        {
            // Values within 0.001 of zero count as unset and leave the argument empty.
            if (Math.Abs(ahu.Properties.GetPropertyValue<double>(propertyKey)) > 0.001)
            {
                // The value is read as a double for the test and as a string for the argument. For
                // example, 0.0005 leaves the argument empty, while 250 passes the property's
                // string form.
                value = ahu.Properties.GetPropertyValue<string>(propertyKey);
            }
        }


    }
}
