using System;
using System.Collections.Generic;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.UI;

namespace BelviLix.Plugins
{
    /// <summary>
    /// Base of the connection modules that calculate shunt units in a manufacturer's program; a
    /// null result means nothing is changed.
    /// </summary>
    public abstract class ShuntDIMSwConnectionModule
    {
        public abstract Shunt StartInsertOperation(Version pluginVersion, string applicationName, PrimaryCircuit primCircuit, SecondaryCircuit secCircuit);

        public abstract Shunt StartUpdateOperation(Version pluginVersion, string applicationName, Shunt belvilixShunt);

        public abstract List<Shunt> StartRecalculateOperation(Version pluginVersion, string applicationName, List<Shunt> belvilixShuntList, ref int resCode, ref string resMsg);

        /// <summary>
        /// The input of a new unit: a shunt XML with the two circuits and the plug-in version.
        /// </summary>
        public string GenerateInputXML(Version pluginVersion, PrimaryCircuit primCircuit, SecondaryCircuit secCircuit)
        {
            Shunt input = new Shunt() { PluginVersion = pluginVersion.ToString(), PrimaryCircuit = primCircuit, SecondaryCircuit = secCircuit };
            return XmlSerializeUtils.SerializeObject<Shunt>(input);
        }
    }
}
