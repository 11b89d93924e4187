/*
 * Checks that a downloaded device selection, data-contract XML in the Device models namespace,
 * reads back with the known types of DeviceProject and BelviLixDevice put together.
 */
using System.Collections.Generic;
using System;
using BelviLix.Plugins.Models.Device;
using BelviLix.Plugins.UI;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class DeviceProjectTests
    {
        [Fact]
        public void DownloadedSelection_ReadsWithThePluginsKnownTypes()
        {
            List<Type> knownTypes = DeviceProject.GetKnownTypes();
            // The device's known types are appended to the project's list, and the combined list
            // goes to the deserializer.
            knownTypes.AddRange(BelviLixDevice.GetKnownTypes());
            // The first device's elements are in alphabetical order, the order a data-contract
            // serializer reads by default. The second device has only an ID and a name, so members
            // that are left out are accepted.
            string selection =
                "<DeviceProject xmlns=\"http://schemas.datacontract.org/2004/07/BelviLix.Plugins.Models.Device\"><Devices>" +
                "<BelviLixDevice><AirFlow>320</AirFlow><DuctHandle>4F</DuctHandle><ID>S-1</ID><Name>Silencer 1</Name><ProductCode>PSL-250-900</ProductCode><System>Supply</System></BelviLixDevice>" +
                "<BelviLixDevice><ID>S-2</ID><Name>Silencer 2</Name></BelviLixDevice>" +
                "</Devices></DeviceProject>";

            DeviceProject project = XmlSerializeUtils.DeserializeObject<DeviceProject>(selection, knownTypes);

            Assert.Equal(new[] { "Silencer 1", "Silencer 2" }, project.Devices.ConvertAll(device => device.Name));
            Assert.Equal(320, project.Devices[0].AirFlow);
            Assert.Equal("4F", project.Devices[0].DuctHandle);
            Assert.Equal("PSL-250-900", project.Devices[0].ProductCode);
        }
    }
}
