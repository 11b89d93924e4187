// Stand-in for the BelviLix host (an HVAC design program inside AutoCAD that is not available
// here): its version, and its ducts and pipes in the drawing. A duct is a drawing object named
// DUCT with the data System, AirFlow (l/s), PressureDrop (Pa) and Balanced; a pipe of a shunt
// circuit is a PIPE with System, Flow (l/s), SupplyTemperature and ReturnTemperature (C) and
// Pressure (kPa: the driving pressure on a primary circuit, the pressure drop on a secondary one).
using System;
using System.Globalization;
using Autodesk.AutoCAD.DatabaseServices;

namespace MagiCom
{
    public static class MagiApplication
    {
        /// <summary>
        /// The loaded BelviLix version as yyyymmdd (such as 20130400), or 0 when BelviLix is not
        /// loaded; the BELVILIX_VERSION environment variable sets it.
        /// </summary>
        public static int Version { get; } = ReadVersion();

        private static int ReadVersion()
        {
            int version;
            return int.TryParse(Environment.GetEnvironmentVariable("BELVILIX_VERSION"), out version) ? version : 0;
        }
    }

    public class Duct
    {
        public string Handle { get; set; }
        public string System { get; set; }
        public double AirFlow { get; set; }
        public double PressureDrop { get; set; }
        public bool Balanced { get; set; }

        /// <summary>
        /// The duct the drawing object is, or null when it is no duct.
        /// </summary>
        public static Duct FromObject(DrawingObject drawingObject)
        {
            if (drawingObject == null || drawingObject.Name != "DUCT")
            {
                return null;
            }
            return new Duct()
            {
                Handle = drawingObject.Handle,
                System = Read(drawingObject, "System"),
                AirFlow = ReadNumber(drawingObject, "AirFlow"),
                PressureDrop = ReadNumber(drawingObject, "PressureDrop"),
                Balanced = string.Equals(Read(drawingObject, "Balanced"), "true", StringComparison.OrdinalIgnoreCase)
            };
        }

        internal static string Read(DrawingObject drawingObject, string key)
        {
            string value;
            return drawingObject.Data.TryGetValue(key, out value) ? value : null;
        }

        internal static double ReadNumber(DrawingObject drawingObject, string key)
        {
            return double.Parse(Read(drawingObject, key) ?? "0", CultureInfo.InvariantCulture);
        }
    }

    public class Pipe
    {
        public string System { get; set; }
        public double Flow { get; set; }
        public double SupplyTemperature { get; set; }
        public double ReturnTemperature { get; set; }
        public double Pressure { get; set; }

        /// <summary>
        /// The pipe the drawing object is, or null when it is no pipe.
        /// </summary>
        public static Pipe FromObject(DrawingObject drawingObject)
        {
            if (drawingObject == null || drawingObject.Name != "PIPE")
            {
                return null;
            }
            return new Pipe()
            {
                System = Duct.Read(drawingObject, "System"),
                Flow = Duct.ReadNumber(drawingObject, "Flow"),
                SupplyTemperature = Duct.ReadNumber(drawingObject, "SupplyTemperature"),
                ReturnTemperature = Duct.ReadNumber(drawingObject, "ReturnTemperature"),
                Pressure = Duct.ReadNumber(drawingObject, "Pressure")
            };
        }
    }
}
