using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelviLix.Plugins.Models.Ventilation
{
    /// <summary>
    /// An air device product family with its variants, as a selector returns it.
    /// </summary>
    public class AirDevice
    {
        public string ID { get; set; }
        public string Class { get; set; }
        public List<ProductCode> ProductCodes { get; set; } = new List<ProductCode>();
        public List<WebLink> WebLinks { get; set; }
        public AirDeviceDimData AirDeviceDimData { get; set; }
        public List<AirDeviceVariant> Variants { get; set; } = new List<AirDeviceVariant>();

        /// <summary>
        /// The device's product code of the area "All", or an empty string.
        /// </summary>
        public string GetAirDeviceProductCodeAll()
        {
            return GetProductCodeAll(this.ProductCodes);
        }

        /// <summary>
        /// The selected variant's product code of the area "All", or an empty string.
        /// </summary>
        public string GetSelectedVariantProductCodeAll()
        {
            return GetProductCodeAll(this.Variants[GetSelectedVariantIndex()].ProductCodes);
        }

        /// <summary>
        /// The index of the variant with Selected "1", or 0 when none is selected.
        /// </summary>
        public int GetSelectedVariantIndex()
        {
            return Math.Max(0, this.Variants.FindIndex(variant => variant.Selected == "1"));
        }

        private static string GetProductCodeAll(List<ProductCode> productCodes)
        {
            ProductCode code = productCodes.Find(prodCode => string.Equals(prodCode.Area, "All", StringComparison.CurrentCultureIgnoreCase));
            return code?.Value ?? string.Empty;
        }
    }

    /// <summary>
    /// One size or model of an air device.
    /// </summary>
    [XmlInclude(typeof(ClimateBeamVariant))]
    public class AirDeviceVariant
    {
        public string ID { get; set; }
        public string Selected { get; set; }
        public string UserCode { get; set; }
        public float AirFlow { get; set; }
        public float Offset { get; set; }
        public string SystemId { get; set; }
        public List<ProductCode> ProductCodes { get; set; } = new List<ProductCode>();
        public AirDeviceDimData AirDeviceDimData { get; set; }
    }

    /// <summary>
    /// A cooling beam variant: its powers and the pipe systems it joins.
    /// </summary>
    public class ClimateBeamVariant : AirDeviceVariant
    {
        public double CoolingPower { get; set; }
        public double HeatingPower { get; set; }
        public BelviLixProjectSystem CoolingSystem { get; set; }
        public BelviLixProjectSystem CoolingRetSystem { get; set; }
        public BelviLixProjectSystem HeatingSystem { get; set; }
        public BelviLixProjectSystem HeatingRetSystem { get; set; }
    }

    public class WebLink
    {
        public string MarketArea { get; set; }
    }

    /// <summary>
    /// Dimensioning data of a device; Function tells what the device does in the ductwork.
    /// </summary>
    public class AirDeviceDimData
    {
        public int Function { get; set; }
    }
}
