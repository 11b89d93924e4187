/*
 * Checks the Obrevel connection module and the PluginAhu unit model. ArgumentsProbe subclasses the
 * module only to reach its protected argument builder. The tests show the pipe-separated argument
 * string for a new unit and for a modified one, built from the first unit only. They also check
 * that a unit warns about each airflow and pressure drop that differs from its connected ducts,
 * and that the registry helper reads a string value.
 */
using System;
using System.Collections.Generic;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.Obrevel.ConnectionModule;
using BelviLix.Plugins.ViewModels;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class ObrevelTests
    {
        private class ArgumentsProbe : ObrevelCADConnectorModule
        {
            public ArgumentsProbe()
                : base("ObrevelCAD", new List<Type>(), false)
            {
            }

            public string Arguments(AhuProject project, ConnectionMode mode)
            {
                return GetArgumentsForDimensioningProgram(project, mode, "unit.xml");
            }
        }

        /// <summary>
        /// The name and parent ID are built from the id, so the asserts can tell which unit gave a
        /// value. The extract pressure drop is left unset.
        /// </summary>
        private static PluginAhu Unit(string id, string supplyAirflow, string extractAirflow)
        {
            var ahu = new PluginAhu() { ID = id, Name = "AHU-" + id, ParentID = "project-" + id };
            ahu.Properties.SetPropertyValue(PluginAhu.AirFlowSupply, supplyAirflow);
            ahu.Properties.SetPropertyValue(PluginAhu.PressureDropSupply, "120");
            ahu.Properties.SetPropertyValue(PluginAhu.AirFlowExtract, extractAirflow);
            return ahu;
        }

        [Fact]
        public void Insert_SendsANewOperation_AndUpdateSendsTheUnitsProductAndProjectFile()
        {
            var project = new AhuProject();
            project.Ahus.Add(Unit("7", "250.5", "0"));
            string version = typeof(ObrevelCADConnectorModule).Assembly.GetName().Version.ToString();

            // NewProduct sends operation_type=new, with no product_code and an empty project_file.
            // The extract fields are empty because an extract airflow of 0 is sent as nothing and
            // the extract pressure drop is unset.
            Assert.Equal("acadplugin|version=" + version + "|operation_type=new|supply_airflow=250.5|supply_pressure_drop=120|extract_airflow=|extract_pressure_drop=|xml_file=unit.xml|project_file=|ahu_id=7",
                new ArgumentsProbe().Arguments(project, ConnectionMode.NewProduct));
            // Modify sends operation_type=open, adding the unit's name as product_code and its
            // parent ID as project_file.
            Assert.Equal("acadplugin|version=" + version + "|operation_type=open|product_code=AHU-7|supply_airflow=250.5|supply_pressure_drop=120|extract_airflow=|extract_pressure_drop=|xml_file=unit.xml|project_file=project-7|ahu_id=7",
                new ArgumentsProbe().Arguments(project, ConnectionMode.Modify));
        }

        [Fact]
        public void Arguments_TakeTheFirstUnitsIdentityAndValues()
        {
            var project = new AhuProject();
            // Every value of the second unit differs from the first, so any value taken from it
            // would show. An extract airflow of 0.0001 is sent empty, just as 0 is.
            project.Ahus.Add(Unit("1", "100", "0.0001"));
            project.Ahus.Add(Unit("2", "200", "90"));

            string arguments = new ArgumentsProbe().Arguments(project, ConnectionMode.Modify);

            Assert.Contains("|product_code=AHU-1|supply_airflow=100|", arguments);
            Assert.Contains("|extract_airflow=|", arguments);
            Assert.EndsWith("|project_file=project-1|ahu_id=1", arguments);
        }

        [Fact]
        public void Validate_WarnsOfEachValueThatDiffersFromTheConnectedDucts()
        {
            // The supply ducts total 150 + 100 = 250 l/s, the unit's supply airflow, and together
            // with the outdoor duct they draw no warning. With no extract duct yet, the unit's
            // extract values of 0 are not questioned.
            PluginAhu ahu = Unit("1", "250", "0");
            ahu.Properties.SetPropertyValue(PluginAhu.PressureDropExtract, "0");
            ahu.Ducts.Add(new DuctData() { System = DuctData.Supply, AirFlow = 150, PressureDrop = 120, Balanced = true });
            ahu.Ducts.Add(new DuctData() { System = DuctData.Supply, AirFlow = 100, PressureDrop = 80, Balanced = true });
            ahu.Ducts.Add(new DuctData() { System = "Outdoor", AirFlow = 250, PressureDrop = 30, Balanced = true });
            Assert.True(ahu.IsConnectedToDucts() && ahu.IsCalculated());
            Assert.Empty(ahu.Validate(null));

            // One unbalanced duct makes the unit not calculated. Both extract values now differ: 0
            // against 240 l/s, and 0 against 95 Pa.
            ahu.Ducts.Add(new DuctData() { System = DuctData.Extract, AirFlow = 240, PressureDrop = 95, Balanced = false });

            Assert.False(ahu.IsCalculated());
            Assert.Equal(new[]
            {
                "AHU-1: the extract airflow of the unit is 0 l/s, the ductwork's is 240 l/s.",
                "AHU-1: the extract pressure drop of the unit is 0 Pa, the ductwork's is 95 Pa."
            }, ahu.Validate(null));
            Assert.False(new PluginAhu().IsConnectedToDucts());
        }

        [Fact]
        public void Registry_ReadsAStringValue_OrReportsItMissing()
        {
            // The test writes this key under HKEY_CURRENT_USER itself, so the read does not depend
            // on any installed program.
            const string Key = "HKEY_CURRENT_USER\\Software\\BelviLixTests\\ObrevelCAD\\Any Version";
            Microsoft.Win32.Registry.SetValue(Key, "LastInstalledVersionFolder", "/opt/ObrevelCAD/");

            Assert.True(BelviLix.Plugins.UI.Models.Registry.ReadString(Key, "LastInstalledVersionFolder", out string folder));
            Assert.Equal("/opt/ObrevelCAD/", folder);
            // A missing value returns false and sets the out string to empty, not null.
            Assert.False(BelviLix.Plugins.UI.Models.Registry.ReadString(Key, "Missing", out string missing));
            Assert.Equal(string.Empty, missing);
        }
    }
}
