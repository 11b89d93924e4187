/*
 * Checks that XML in the form the selector program writes deserializes into an AirDevice. The
 * device should have its ALL-area code and web link, one dimension record per variant and none on
 * the device itself. The variant marked Selected 1 should come back with its fractional airflow.
 */
using BelviLix.Plugins.Models.Ventilation;
using BelviLix.Plugins.UI;
using Xunit;

namespace BelviLix.Plugins.Tests
{
    public class BrinevanOutputTests
    {
        /// <summary>
        /// Selected is text rather than a boolean. V2, with "1", is the chosen variant, and its
        /// function value 110 differs from V1's 10.
        /// </summary>
        private const string SelectorOutput =
            "<AirDevice><ID>F1</ID><Class>dSupplyType</Class>" +
            "<ProductCodes><ProductCode><Area>ALL</Area><Value>BRV-125</Value></ProductCode></ProductCodes>" +
            "<WebLinks><WebLink><MarketArea>ALL</MarketArea></WebLink></WebLinks>" +
            "<Variants>" +
            "<AirDeviceVariant><ID>V1</ID><Selected>0</Selected><AirFlow>20</AirFlow>" +
            "<ProductCodes><ProductCode><Area>ALL</Area><Value>BRV-125-S</Value></ProductCode></ProductCodes>" +
            "<AirDeviceDimData><Function>10</Function></AirDeviceDimData></AirDeviceVariant>" +
            "<AirDeviceVariant><ID>V2</ID><Selected>1</Selected><AirFlow>35.5</AirFlow>" +
            "<ProductCodes><ProductCode><Area>ALL</Area><Value>BRV-125-L</Value></ProductCode></ProductCodes>" +
            "<AirDeviceDimData><Function>110</Function></AirDeviceDimData></AirDeviceVariant>" +
            "</Variants></AirDevice>";

        [Fact]
        public void SelectorOutput_ReadsAsTheAirDeviceTheModuleChecks()
        {
            AirDevice device = XmlSerializeUtils.DeserializeObject<AirDevice>(SelectorOutput);

            Assert.True(device.ProductCodes.Exists(code => code.Area == "ALL"));
            Assert.True(device.WebLinks.Exists(link => link.MarketArea == "ALL"));
            // The dimension data stays null on the device, because the XML has it only inside the
            // variants.
            Assert.Null(device.AirDeviceDimData);
            Assert.Equal(new[] { 10, 110 }, device.Variants.ConvertAll(variant => variant.AirDeviceDimData.Function));
            int index = device.Variants.FindIndex(variant => variant.Selected == "1");
            Assert.Equal(1, index);
            // 35.5 is exact as a float, so a direct equality check is reliable.
            Assert.Equal(35.5f, device.Variants[index].AirFlow);
        }
    }
}
