namespace BelviLix.Plugins.Models.Ventilation
{
    /// <summary>
    /// A product code for one market area; the area "All" holds the code used everywhere.
    /// </summary>
    public class ProductCode
    {
        public string Area { get; set; }
        public string Value { get; set; }
    }
}
