using BelviLix.Plugins.Models.Ventilation;

namespace BelviLix.Plugins
{
    /// <summary>
    /// Base of the connection modules that select an air device in a manufacturer's dimensioning
    /// software and hand it back for insertion; null means nothing is inserted.
    /// </summary>
    public abstract class VentilationDIMSwConnectionModule
    {
        public abstract AirDevice StartInsertOperation(string pluginVersion, string applicationName);
    }
}
