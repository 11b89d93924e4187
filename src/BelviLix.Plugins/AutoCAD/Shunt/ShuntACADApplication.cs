using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.UI.Views;
using MagiCom;
using ShuntUnit = BelviLix.Plugins.Models.Shunt.Shunt;

namespace BelviLix.Plugins.AutoCAD.Shunt
{
    /// <summary>
    /// The commands of the shunt plug-ins. A shunt unit is a symbol named SHUNT whose data, under
    /// CustomerData.XRecordApplicationName, is the unit's XML with the handles of the pipes of its
    /// primary and secondary circuits.
    /// </summary>
    public abstract class ShuntACADApplication : AutoCADPluginApplication
    {
        public const string ShuntObjectName = "SHUNT";

        protected ShuntACADApplication(string applicationName, string loggingConfigurationFileName)
            : base(applicationName, loggingConfigurationFileName)
        {
        }

        public ShuntDIMSwConnectionModule ShuntConnModule { get; set; }

        public Version GetAssemblyPluginVersion()
        {
            return GetType().Assembly.GetName().Version;
        }

        /// <summary>
        /// The plug-in assembly's title.
        /// </summary>
        public string GetAssemblyTitle()
        {
            return GetType().Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
        }

        /// <summary>
        /// Reads the circuits from the pipes the user picks, calculates the unit and places it at a
        /// picked point.
        /// </summary>
        public void CommandInsert(Version pluginVersion)
        {
            Run(() =>
            {
                PrimaryCircuit primary = PickCircuit(new PrimaryCircuit(), "Select the pipe of the primary circuit");
                SecondaryCircuit secondary = (primary == null) ? null : PickCircuit(new SecondaryCircuit(), "Select the pipe of the secondary circuit");
                if (secondary == null)
                {
                    return;
                }
                ShuntUnit shunt = this.ShuntConnModule.StartInsertOperation(pluginVersion, this.CustomerData.ApplicationName, primary, secondary);
                if (shunt == null)
                {
                    return;
                }
                PromptPointResult point = this.Editor.GetPoint("Pick the insertion point of the shunt unit");
                if (point.Status == PromptStatus.OK)
                {
                    shunt.PluginVersion = pluginVersion.ToString();
                    WriteShunt(this.Drawing.Add(ShuntObjectName, point.Value), shunt, primary.PipeHandle, secondary.PipeHandle);
                }
            });
        }

        /// <summary>
        /// Places a new symbol with a copy of the unit's data; the copy is not recalculated.
        /// </summary>
        public void CommandCopy(string prompt)
        {
            Run(() =>
            {
                KeyValuePair<DrawingObject, ShuntUnit> selected = SelectShunts(prompt).FirstOrDefault();
                if (selected.Key == null)
                {
                    return;
                }
                PromptPointResult point = this.Editor.GetPoint("Pick the insertion point of the copy");
                if (point.Status == PromptStatus.OK)
                {
                    WriteShunt(this.Drawing.Add(ShuntObjectName, point.Value), selected.Value, selected.Value.PrimaryCircuit.PipeHandle, selected.Value.SecondaryCircuit.PipeHandle);
                }
            });
        }

        /// <summary>
        /// Sends the unit, with its circuits as the drawing now has them and the plug-in version,
        /// for an update.
        /// </summary>
        public void CommandUpdate(Version pluginVersion, string prompt)
        {
            Run(() =>
            {
                KeyValuePair<DrawingObject, ShuntUnit> selected = SelectShunts(prompt).FirstOrDefault();
                if (selected.Key == null)
                {
                    return;
                }
                RefreshCircuits(selected.Value);
                selected.Value.PluginVersion = pluginVersion.ToString();
                ShuntUnit updated = this.ShuntConnModule.StartUpdateOperation(pluginVersion, this.CustomerData.ApplicationName, selected.Value);
                if (updated != null)
                {
                    updated.PluginVersion = pluginVersion.ToString();
                    WriteShunt(selected.Key, updated, selected.Value.PrimaryCircuit.PipeHandle, selected.Value.SecondaryCircuit.PipeHandle);
                }
            });
        }

        /// <summary>
        /// Recalculates the selected units with their circuits as the drawing now has them; each
        /// result is written to the unit it was sent for.
        /// </summary>
        public void CommandRecalculate(Version pluginVersion, string prompt)
        {
            Run(() =>
            {
                List<KeyValuePair<DrawingObject, ShuntUnit>> selected = SelectShunts(prompt);
                if (selected.Count == 0)
                {
                    return;
                }
                List<ShuntUnit> shunts = selected.ConvertAll(symbol => symbol.Value);
                shunts.ForEach(RefreshCircuits);
                int resCode = 0;
                string resMsg = string.Empty;
                List<ShuntUnit> results = this.ShuntConnModule.StartRecalculateOperation(pluginVersion, this.CustomerData.ApplicationName, shunts, ref resCode, ref resMsg);
                for (int i = 0; (results != null) && (i < results.Count); i++)
                {
                    WriteShunt(selected[i].Key, results[i], shunts[i].PrimaryCircuit.PipeHandle, shunts[i].SecondaryCircuit.PipeHandle);
                }
                if (resCode != 0)
                {
                    this.Editor.WriteMessage("\n" + resMsg);
                }
            });
        }

        /// <summary>
        /// Swaps the unit from left hand to right hand, or back.
        /// </summary>
        public void CommandMirror(string prompt)
        {
            Run(() =>
            {
                KeyValuePair<DrawingObject, ShuntUnit> selected = SelectShunts(prompt).FirstOrDefault();
                if (selected.Key != null)
                {
                    selected.Value.Mirror();
                    WriteShunt(selected.Key, selected.Value, selected.Value.PrimaryCircuit.PipeHandle, selected.Value.SecondaryCircuit.PipeHandle);
                }
            });
        }

        public void CommandView(string prompt)
        {
            Run(() =>
            {
                KeyValuePair<DrawingObject, ShuntUnit> selected = SelectShunts(prompt).FirstOrDefault();
                if (selected.Key != null)
                {
                    new ShuntDataView() { Title = this.CustomerData.GetApplicationNameVersion(), DataContext = selected.Value }.ShowDialog();
                }
            });
        }

        private void Run(Action command)
        {
            try
            {
                command();
            }
            catch (Exception ex)
            {
                ShowException(ex, this.CustomerData.GetApplicationNameVersion());
            }
        }

        /// <summary>
        /// The circuit of the picked pipe, or null on Esc or when no pipe is picked.
        /// </summary>
        private T PickCircuit<T>(T circuit, string prompt) where T : Circuit
        {
            PromptSelectionResult selection = this.Editor.GetSelection(prompt);
            if (selection.Status != PromptStatus.OK)
            {
                return null;
            }
            circuit.PipeHandle = selection.Handles[0];
            if (!ReadPipe(circuit))
            {
                this.Editor.WriteMessage("\nThe selected object is not a pipe.");
                return null;
            }
            return circuit;
        }

        private void RefreshCircuits(ShuntUnit shunt)
        {
            ReadPipe(shunt.PrimaryCircuit);
            ReadPipe(shunt.SecondaryCircuit);
        }

        /// <summary>
        /// Takes the circuit's values from its pipe in the drawing; false when there is no pipe.
        /// </summary>
        private bool ReadPipe(Circuit circuit)
        {
            Pipe pipe = Pipe.FromObject(this.Drawing.Find(circuit.PipeHandle));
            if (pipe == null)
            {
                return false;
            }
            circuit.System = pipe.System;
            circuit.Flow = pipe.Flow;
            circuit.SupplyTemperature = pipe.SupplyTemperature;
            circuit.ReturnTemperature = pipe.ReturnTemperature;
            if (circuit is PrimaryCircuit)
            {
                ((PrimaryCircuit)circuit).DrivingPressure = pipe.Pressure;
            }
            else
            {
                ((SecondaryCircuit)circuit).PressureDrop = pipe.Pressure;
            }
            return true;
        }

        private List<KeyValuePair<DrawingObject, ShuntUnit>> SelectShunts(string prompt)
        {
            List<KeyValuePair<DrawingObject, ShuntUnit>> shunts = new List<KeyValuePair<DrawingObject, ShuntUnit>>();
            PromptSelectionResult selection = this.Editor.GetSelection(prompt);
            foreach (string handle in (selection.Status == PromptStatus.OK) ? selection.Handles : new List<string>())
            {
                DrawingObject symbol = this.Drawing.Find(handle);
                string data = null;
                if ((symbol != null) && symbol.Data.TryGetValue(this.CustomerData.XRecordApplicationName, out data))
                {
                    shunts.Add(new KeyValuePair<DrawingObject, ShuntUnit>(symbol, XmlSerializeUtils.DeserializeObject<ShuntUnit>(data)));
                }
            }
            if (shunts.Count == 0)
            {
                this.Editor.WriteMessage("\nNo " + this.CustomerData.Customer + " shunt unit was selected.");
            }
            return shunts;
        }

        /// <summary>
        /// Stores the unit with the symbol, keeping the pipes of its circuits, and the
        /// manufacturer's id when it has one.
        /// </summary>
        private void WriteShunt(DrawingObject symbol, ShuntUnit shunt, string primaryPipe, string secondaryPipe)
        {
            shunt.PrimaryCircuit = shunt.PrimaryCircuit ?? new PrimaryCircuit();
            shunt.PrimaryCircuit.PipeHandle = primaryPipe;
            shunt.SecondaryCircuit = shunt.SecondaryCircuit ?? new SecondaryCircuit();
            shunt.SecondaryCircuit.PipeHandle = secondaryPipe;
            symbol.Data[this.CustomerData.XRecordApplicationName] = XmlSerializeUtils.SerializeObject<ShuntUnit>(shunt);
            if (!string.IsNullOrEmpty(this.CustomerData.ManufacturerId))
            {
                symbol.Data["ManufacturerId"] = this.CustomerData.ManufacturerId;
            }
        }
    }
}
