using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BelviLix.Plugins.Models.AHU
{
    /// <summary>
    /// An air handling unit or unit component placed in the drawing.
    /// </summary>
    public class BaseBelviLixAhu
    {
        /// <summary>
        /// The handle of the unit's object in the drawing; empty until the unit is placed.
        /// </summary>
        [XmlIgnore, IgnoreDataMember]
        public string Handle { get; set; }
    }

    /// <summary>
    /// A unit of the BelviLix host with the ducts connected to it.
    /// </summary>
    public class BelviLixAhu : BaseBelviLixAhu
    {
        [XmlIgnore, IgnoreDataMember]
        public List<DuctData> Ducts { get; set; } = new List<DuctData>();

        public static List<Type> GetKnownTypes()
        {
            return new List<Type>() { typeof(PluginAhu), typeof(AhuProperties), typeof(AhuProperty) };
        }

        public bool IsConnectedToDucts()
        {
            return this.Ducts.Count > 0;
        }

        /// <summary>
        /// True when every connected duct is balanced, so its airflow and pressure drop are final.
        /// </summary>
        public bool IsCalculated()
        {
            return this.Ducts.All(duct => duct.Balanced);
        }

        /// <summary>
        /// The total airflow of the connected ducts of a system, in l/s.
        /// </summary>
        public double GetAirFlow(string system)
        {
            return this.Ducts.Where(duct => duct.System == system).Sum(duct => duct.AirFlow);
        }

        /// <summary>
        /// The largest pressure drop among the connected ducts of a system, in Pa.
        /// </summary>
        public double GetPressureDrop(string system)
        {
            return this.Ducts.Where(duct => duct.System == system).Select(duct => duct.PressureDrop).DefaultIfEmpty(0.0).Max();
        }
    }

    /// <summary>
    /// A manufacturer's unit with the data its dimensioning program gave it.
    /// </summary>
    public class PluginAhu : BelviLixAhu
    {
        public const string AirFlowSupply = "AirFlowSupply_ls";
        public const string PressureDropSupply = "PressureDropSupply_Pa";
        public const string AirFlowExtract = "AirFlowExtract_ls";
        public const string PressureDropExtract = "PressureDropExtract_Pa";

        public string ID { get; set; }
        public string Name { get; set; }
        public string ParentID { get; set; }
        public AhuProperties Properties { get; set; } = new AhuProperties();

        [XmlIgnore, IgnoreDataMember]
        public CustomerData CustomerData { get; set; }

        /// <summary>
        /// Stores the connected ducts' current airflows and pressure drops as the unit's own.
        /// </summary>
        public void UpdateFromDucts()
        {
            this.Properties.SetPropertyValue(AirFlowSupply, GetAirFlow(DuctData.Supply));
            this.Properties.SetPropertyValue(PressureDropSupply, GetPressureDrop(DuctData.Supply));
            this.Properties.SetPropertyValue(AirFlowExtract, GetAirFlow(DuctData.Extract));
            this.Properties.SetPropertyValue(PressureDropExtract, GetPressureDrop(DuctData.Extract));
        }

        /// <summary>
        /// One warning for each stored airflow or pressure drop that differs from the connected
        /// ducts' current one.
        /// </summary>
        public List<string> Validate(CustomerData customerData)
        {
            List<string> warnings = new List<string>();
            AddWarning(warnings, "supply airflow", "l/s", this.Properties.GetPropertyValue<double>(AirFlowSupply), GetAirFlow(DuctData.Supply));
            AddWarning(warnings, "supply pressure drop", "Pa", this.Properties.GetPropertyValue<double>(PressureDropSupply), GetPressureDrop(DuctData.Supply));
            AddWarning(warnings, "extract airflow", "l/s", this.Properties.GetPropertyValue<double>(AirFlowExtract), GetAirFlow(DuctData.Extract));
            AddWarning(warnings, "extract pressure drop", "Pa", this.Properties.GetPropertyValue<double>(PressureDropExtract), GetPressureDrop(DuctData.Extract));
            return warnings;
        }

        private void AddWarning(List<string> warnings, string quantity, string unit, double stored, double current)
        {
            if (Math.Abs(stored - current) > 0.001)
            {
                warnings.Add(string.Format(CultureInfo.InvariantCulture, "{0}: the {1} of the unit is {2} {3}, the ductwork's is {4} {3}.", this.Name, quantity, stored, unit, current));
            }
        }
    }

    public class AhuProperty
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The unit's data as text, read back in the type asked for.
    /// </summary>
    public class AhuProperties : List<AhuProperty>
    {
        /// <summary>
        /// The value converted to T, or T's default when the key is missing or empty.
        /// </summary>
        public T GetPropertyValue<T>(string key)
        {
            AhuProperty property = Find(item => item.Key == key);
            if (property == null || string.IsNullOrEmpty(property.Value))
            {
                return default(T);
            }
            return (T)Convert.ChangeType(property.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetPropertyValue(string key, object value)
        {
            AhuProperty property = Find(item => item.Key == key);
            if (property == null)
            {
                property = new AhuProperty() { Key = key };
                Add(property);
            }
            property.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A duct connected to a unit, as the BelviLix host reports it.
    /// </summary>
    public class DuctData
    {
        public const string Supply = "Supply";
        public const string Extract = "Extract";

        public string Handle { get; set; }
        public string System { get; set; }
        public double AirFlow { get; set; }
        public double PressureDrop { get; set; }
        public bool Balanced { get; set; }
    }
}
