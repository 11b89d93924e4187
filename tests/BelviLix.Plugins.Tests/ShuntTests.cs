/*
 * Checks the shunt exchange with the SiemensCM module. GenerateInputXML writes the plug-in version
 * and both circuits into XML that reads back as a Shunt. A Shunt read from the program's output
 * takes its status from CalcStatus, starts on the left hand and changes side on each Mirror.
 */
using System;
using BelviLix.Plugins.Siemens.CM;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.UI;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class ShuntTests
    {
        [Fact]
        public void CalculationInput_CarriesTheVersionAndBothCircuits()
        {
            var primary = new PrimaryCircuit() { PipeHandle = "1A", System = "Heating", Flow = 0.8, SupplyTemperature = 70, ReturnTemperature = 40, DrivingPressure = 35 };
            var secondary = new SecondaryCircuit() { PipeHandle = "2B", System = "Floor", Flow = 0.5, SupplyTemperature = 35, ReturnTemperature = 28, PressureDrop = 20 };

            // All four parts of the version are set, so it comes back as 2.1.0.7. The circuit
            // values asserted below are each specific to one circuit.
            string input = new SiemensCM().GenerateInputXML(new Version(2, 1, 0, 7), primary, secondary);

            Shunt sent = XmlSerializeUtils.DeserializeObject<Shunt>(input);
            Assert.Equal("2.1.0.7", sent.PluginVersion);
            Assert.Equal(35, sent.PrimaryCircuit.DrivingPressure);
            Assert.Equal("1A", sent.PrimaryCircuit.PipeHandle);
            Assert.Equal(20, sent.SecondaryCircuit.PressureDrop);
            Assert.Equal(28, sent.SecondaryCircuit.ReturnTemperature);
        }

        [Fact]
        public void Mirror_SwapsTheHandSide_AndTheStatusReadsFromTheProgramsXml()
        {
            // The XML has no HandSide, so the shunt starts with Left.
            Shunt shunt = XmlSerializeUtils.DeserializeObject<Shunt>("<Shunt><ProductCode>SH-40</ProductCode><CalcStatus>WARNING</CalcStatus></Shunt>");
            Assert.Equal(CalcStatusCodes.WARNING, shunt.CalcStatus);
            Assert.Equal(HandSide.Left, shunt.HandSide);

            // Each Mirror swaps the side, so two calls bring it back to Left.
            shunt.Mirror();
            Assert.Equal(HandSide.Right, shunt.HandSide);
            shunt.Mirror();
            Assert.Equal(HandSide.Left, shunt.HandSide);
        }
    }
}
