using System;
using System.Collections.Generic;

namespace BelviLix.Plugins.Models.AHU
{
    /// <summary>
    /// The air handling units exchanged with a dimensioning program.
    /// </summary>
    public class AhuProject
    {
        public List<PluginAhu> Ahus { get; set; } = new List<PluginAhu>();

        public static List<Type> GetKnownTypes()
        {
            return new List<Type>() { typeof(AhuProject), typeof(List<PluginAhu>) };
        }
    }
}
