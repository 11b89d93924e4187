namespace BelviLix.Plugins.Models.Shunt
{
    public enum CalcStatusCodes
    {
        SUCCESS,
        WARNING,
        ERROR
    }

    public enum HandSide
    {
        Left,
        Right
    }

    /// <summary>
    /// A shunt unit as its calculation program returns it, kept with its symbol in the drawing.
    /// </summary>
    public class Shunt
    {
        public string PluginVersion { get; set; }
        public string ProductCode { get; set; }
        public HandSide HandSide { get; set; }
        public CalcStatusCodes CalcStatus { get; set; }
        public string CalcMessage { get; set; }
        public string TechnicalData { get; set; }
        public PrimaryCircuit PrimaryCircuit { get; set; }
        public SecondaryCircuit SecondaryCircuit { get; set; }

        /// <summary>
        /// Swaps a left hand unit to a right hand one, or back.
        /// </summary>
        public void Mirror()
        {
            this.HandSide = (this.HandSide == HandSide.Left) ? HandSide.Right : HandSide.Left;
        }
    }

    /// <summary>
    /// A pipe circuit at the shunt, read from the pipe picked in the drawing.
    /// </summary>
    public class Circuit
    {
        public string PipeHandle { get; set; }
        public string System { get; set; }
        public double Flow { get; set; }
        public double SupplyTemperature { get; set; }
        public double ReturnTemperature { get; set; }
    }

    public class PrimaryCircuit : Circuit
    {
        /// <summary>
        /// The driving pressure at the shunt (kPa), accurate once the circuit is balanced.
        /// </summary>
        public double DrivingPressure { get; set; }
    }

    public class SecondaryCircuit : Circuit
    {
        public double PressureDrop { get; set; }
    }
}
