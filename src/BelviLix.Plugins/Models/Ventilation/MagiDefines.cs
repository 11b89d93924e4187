namespace BelviLix.Plugins.Models.Ventilation
{
    /// <summary>
    /// Definitions shared with the BelviLix host.
    /// </summary>
    public static class MagiDefines
    {
        public enum EWA_SystemType
        {
            SE_UNKNOWN,
            SE_SUPPLY,
            SE_EXTRACT,
            SE_EXHAUST,
            SE_OUTDOOR,
            SE_COOLING_SUPPLY,
            SE_COOLING_RETURN
        }
    }
}
