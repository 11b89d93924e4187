using System;
using System.Collections.Generic;
using System.Windows;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.UI.Views;

namespace BelviLix.Plugins.Siemens.CM
{
    /// <summary>
    /// Connection module of the proShunt web calculation program: each unit goes through the
    /// shared web-view window, where the page takes the shunt XML and returns the calculated unit.
    /// </summary>
    public class SiemensCM : ShuntDIMSwConnectionModule
    {
        private const string ProShuntUrl = "https://proshunt.example/";

        public override Shunt StartInsertOperation(Version pluginVersion, string applicationName, PrimaryCircuit primCircuit, SecondaryCircuit secCircuit)
        {
            return Calculate(pluginVersion, applicationName, "INS", GenerateInputXML(pluginVersion, primCircuit, secCircuit));
        }

        public override Shunt StartUpdateOperation(Version pluginVersion, string applicationName, Shunt belvilixShunt)
        {
            return Calculate(pluginVersion, applicationName, "UPD", XmlSerializeUtils.SerializeObject<Shunt>(belvilixShunt));
        }

        /// <summary>
        /// Stops at the first unit that is not calculated: the units before it are returned, and
        /// resCode and resMsg tell which one stopped it.
        /// </summary>
        public override List<Shunt> StartRecalculateOperation(Version pluginVersion, string applicationName, List<Shunt> belvilixShuntList, ref int resCode, ref string resMsg)
        {
            List<Shunt> recalculatedShuntList = new List<Shunt>();
            foreach (Shunt belvilixShunt in belvilixShuntList)
            {
                Shunt recalculatedShunt = Calculate(pluginVersion, applicationName, "RECALC", XmlSerializeUtils.SerializeObject<Shunt>(belvilixShunt));
                if (recalculatedShunt == null)
                {
                    resCode = 1;
                    resMsg = string.Format("Shunt unit {0} of {1} was not recalculated.", recalculatedShuntList.Count + 1, belvilixShuntList.Count);
                    break;
                }
                recalculatedShuntList.Add(recalculatedShunt);
            }
            return recalculatedShuntList;
        }

        /// <summary>
        /// The unit the page returns when its status is SUCCESS or WARNING; null when the window
        /// is closed without one or the unit is not valid.
        /// </summary>
        private Shunt Calculate(Version pluginVersion, string applicationName, string mode, string inputXML)
        {
            WebConnectorView view = new WebConnectorView(applicationName + " " + pluginVersion.ToString(3), ProShuntUrl + "?mode=" + mode, inputXML);
            if ((view.ShowDialog() != true) || string.IsNullOrEmpty(view.Output))
            {
                return null;
            }
            Shunt shunt = XmlSerializeUtils.DeserializeObject<Shunt>(view.Output);
            if ((shunt.CalcStatus == CalcStatusCodes.SUCCESS) || (shunt.CalcStatus == CalcStatusCodes.WARNING))
            {
                return shunt;
            }
            MessageBox.Show(shunt.CalcMessage ?? "Shunt data not valid.", applicationName, MessageBoxButton.OK, MessageBoxImage.Hand);
            return null;
        }
    }
}
