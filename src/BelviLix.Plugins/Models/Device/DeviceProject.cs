using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BelviLix.Plugins.Models.Device
{
    /// <summary>
    /// The duct devices exchanged with a manufacturer's selection program.
    /// </summary>
    public class DeviceProject
    {
        public List<BelviLixDevice> Devices { get; set; } = new List<BelviLixDevice>();

        public static List<Type> GetKnownTypes()
        {
            return new List<Type>() { typeof(DeviceProject), typeof(List<BelviLixDevice>) };
        }
    }

    /// <summary>
    /// A device for a duct, such as a silencer, with the duct it is selected for.
    /// </summary>
    public class BelviLixDevice
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ProductCode { get; set; }
        public string System { get; set; }
        public double AirFlow { get; set; }
        public double PressureDrop { get; set; }

        /// <summary>
        /// The handle of the duct the device goes on; empty when none was picked.
        /// </summary>
        public string DuctHandle { get; set; }

        [XmlIgnore, IgnoreDataMember]
        public string Handle { get; set; }

        public static List<Type> GetKnownTypes()
        {
            return new List<Type>() { typeof(BelviLixDevice) };
        }
    }
}
