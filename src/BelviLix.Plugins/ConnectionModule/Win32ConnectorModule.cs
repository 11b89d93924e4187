using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;
using BelviLix.Plugins.UI;
using BelviLix.Plugins.ViewModels;

namespace BelviLix.Plugins.ConnectionModule
{
    /// <summary>
    /// Exchanges a project with a Windows dimensioning program through an XML file: the project is
    /// written to the file, the program is started on it and waited for, and the project it wrote
    /// back to the same file is read.
    /// </summary>
    public abstract class Win32ConnectorModule
    {
        private readonly string dimensioningProgramName;
        private readonly List<Type> knownTypes;

        protected Win32ConnectorModule(string dimensioningProgramName, List<Type> knownTypes)
        {
            this.dimensioningProgramName = dimensioningProgramName;
            this.knownTypes = knownTypes;
        }

        protected abstract string GetArgumentsForDimensioningProgram(AhuProject projectIn, ConnectionMode mode, string xmlFileName);

        /// <summary>
        /// retVal is true once the program has run; the result is null when it wrote no project back.
        /// </summary>
        protected AhuProject OpenDimensioningSoftware(AhuProject projectIn, CustomerData customerData, ConnectionMode mode, out bool? retVal, string programToOpen)
        {
            retVal = false;
            if (!File.Exists(programToOpen))
            {
                throw new ApplicationException(this.dimensioningProgramName + " is not installed: " + programToOpen + " was not found.");
            }

            string folder = Path.Combine(Path.GetTempPath(), customerData.DataFolder);
            Directory.CreateDirectory(folder);
            string xmlFileName = Path.Combine(folder, customerData.SessionGuid + ".xml");
            File.WriteAllText(xmlFileName, XmlSerializeUtils.SerializeObject(projectIn, this.knownTypes), Encoding.Unicode);
            DateTime written = File.GetLastWriteTimeUtc(xmlFileName);

            ProcessStartInfo startInfo = new ProcessStartInfo(programToOpen, "\"" + GetArgumentsForDimensioningProgram(projectIn, mode, xmlFileName) + "\"") { UseShellExecute = false };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
            retVal = true;

            if (!File.Exists(xmlFileName) || File.GetLastWriteTimeUtc(xmlFileName) == written)
            {
                return null;
            }
            return XmlSerializeUtils.DeserializeObject<AhuProject>(File.ReadAllText(xmlFileName), this.knownTypes);
        }
    }
}
