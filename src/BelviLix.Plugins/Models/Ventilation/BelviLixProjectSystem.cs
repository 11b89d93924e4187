namespace BelviLix.Plugins.Models.Ventilation
{
    /// <summary>
    /// One system of the BelviLix project, as offered to the user for a product.
    /// </summary>
    public class BelviLixProjectSystem
    {
        public BelviLixProjectSystem()
        {
        }

        public BelviLixProjectSystem(string id, string name, MagiDefines.EWA_SystemType systemTypeID, string description)
        {
            this.ID = id;
            this.Name = name;
            this.SystemTypeID = systemTypeID;
            this.Description = description;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public MagiDefines.EWA_SystemType SystemTypeID { get; set; }
        public string Description { get; set; }
    }
}
