using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.UI;
using MagiCom;

namespace BelviLix.Plugins.AutoCAD.BL
{
    /// <summary>
    /// The units and ducts of the drawing: a unit is an object named AHU whose "Ducts" data lists
    /// the handles of its connected ducts, and a manufacturer's unit keeps its data under the
    /// customer's name.
    /// </summary>
    public static class BelviLixMgr
    {
        public const string AhuObjectName = "AHU";
        public const string ConnectedDuctsKey = "Ducts";

        private static Document ActiveDocument
        {
            get { return Application.DocumentManager.MdiActiveDocument; }
        }

        /// <summary>
        /// Asks for the ducts of the unit and stores their airflows and pressure drops in it; Esc
        /// throws an ApplicationException.
        /// </summary>
        public static void GetAirFlowsAndPressureDrops(string prompt, PluginAhu ahu, CustomerData customerData)
        {
            PromptSelectionResult selection = ActiveDocument.Editor.GetSelection(prompt);
            if (selection.Status != PromptStatus.OK)
            {
                throw new ApplicationException("Command cancelled.");
            }
            ahu.Ducts = ReadDucts(selection.Handles, true);
            ahu.UpdateFromDucts();
        }

        /// <summary>
        /// Asks for units and reads them with their connected ducts: a manufacturer's unit as a
        /// PluginAhu, any other BelviLix unit as a BelviLixAhu when onlyCustomerUnits is false.
        /// Outdoor and exhaust ducts are kept only when separateInletAndOutlet is true. Null on Esc.
        /// </summary>
        public static List<BaseBelviLixAhu> SelectBelviLixAhuOrComponent(string prompt, bool onlyCustomerUnits, CustomerData customerData, bool singleSelection, bool separateInletAndOutlet)
        {
            PromptSelectionResult selection = ActiveDocument.Editor.GetSelection(prompt);
            if (selection.Status != PromptStatus.OK)
            {
                return null;
            }
            List<BaseBelviLixAhu> ahus = new List<BaseBelviLixAhu>();
            foreach (string handle in selection.Handles)
            {
                DrawingObject unit = ActiveDocument.Drawing.Find(handle);
                if (unit == null || unit.Name != AhuObjectName)
                {
                    continue;
                }
                string data;
                BelviLixAhu ahu;
                if (unit.Data.TryGetValue(customerData.Customer, out data))
                {
                    ahu = XmlSerializeUtils.DeserializeObject<PluginAhu>(data);
                }
                else if (!onlyCustomerUnits)
                {
                    ahu = new BelviLixAhu();
                }
                else
                {
                    continue;
                }
                ahu.Handle = unit.Handle;
                string ducts;
                if (unit.Data.TryGetValue(ConnectedDuctsKey, out ducts))
                {
                    ahu.Ducts = ReadDucts(ducts.Split(','), separateInletAndOutlet);
                }
                ahus.Add(ahu);
                if (singleSelection)
                {
                    break;
                }
            }
            return ahus;
        }

        /// <summary>
        /// Places a unit at the point with its data.
        /// </summary>
        public static void InsertAhu(Point3d position, PluginAhu ahu, CustomerData customerData)
        {
            DrawingObject unit = ActiveDocument.Drawing.Add(AhuObjectName, position);
            ahu.Handle = unit.Handle;
            WriteAhu(ahu, customerData);
        }

        /// <summary>
        /// Replaces the data stored with the placed unit of the same handle.
        /// </summary>
        public static void WriteAhu(PluginAhu ahu, CustomerData customerData)
        {
            ActiveDocument.Drawing.Find(ahu.Handle).Data[customerData.Customer] = XmlSerializeUtils.SerializeObject<PluginAhu>(ahu);
        }

        private static List<DuctData> ReadDucts(IEnumerable<string> handles, bool withInletAndOutlet)
        {
            return handles.Select(handle => Duct.FromObject(ActiveDocument.Drawing.Find(handle.Trim())))
                .Where(duct => duct != null && (withInletAndOutlet || duct.System == DuctData.Supply || duct.System == DuctData.Extract))
                .Select(duct => new DuctData() { Handle = duct.Handle, System = duct.System, AirFlow = duct.AirFlow, PressureDrop = duct.PressureDrop, Balanced = duct.Balanced })
                .ToList();
        }
    }
}
