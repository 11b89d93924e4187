using System.Collections.Generic;

namespace BelviLix.Plugins.Models.Ventilation
{
    /// <summary>
    /// A package of exhaust and outdoor air devices, with an optional roof inlet.
    /// </summary>
    public class AirDevicePackage
    {
        public List<AirDevice> Devices { get; set; } = new List<AirDevice>();
        public RoofInlet Inlet { get; set; }
        public string UserCode { get; set; }
        public int HeightLevel { get; set; }
        public double ExhaustAirflow { get; set; }
        public double OutdoorAirflow { get; set; }
        public string ExhaustSystemID { get; set; }
        public string OutdoorSystemID { get; set; }

        public bool IncludesExhaustDevice
        {
            get { return this.Devices.Exists(device => device.Class == "dExhaustType"); }
        }

        public bool IncludesOutdoorDevice
        {
            get { return this.Devices.Exists(device => device.Class == "dOutdoorType"); }
        }

        public bool IncludesRoofInlet
        {
            get { return this.Inlet != null; }
        }
    }

    /// <summary>
    /// The roof inlet of a package and its chosen variant.
    /// </summary>
    public class RoofInlet
    {
        public AirDeviceVariant Variant { get; set; }
    }
}
