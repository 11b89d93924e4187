/*
 * Declares a class that holds no state and whose constructor does nothing.
 */
namespace BelviLix.Plugins.Models.Ventilation
{
    public class ADpCurves
    {
        public ADpCurves()
        {

        }
    }
}
