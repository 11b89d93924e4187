using System.Collections.Generic;
using BelviLix.Plugins.Models.Ventilation;

namespace BelviLix.Plugins.Models.Spaces
{
    /// <summary>
    /// The rooms of a project with the air devices whose instances are placed in them.
    /// </summary>
    public class SpaceProject
    {
        public Spaces SpaceList { get; set; } = new Spaces();
        public List<AirDevice> AirDevices { get; set; } = new List<AirDevice>();
    }

    public class Spaces : List<Space>
    {
    }

    public class Space
    {
        public string Name { get; set; }
        public List<ProductInstance> ProductInstances { get; set; } = new List<ProductInstance>();
    }
}
