// Stand-in for Welvidor.WPFAPI, a WPF view-model library (not available here): the base class of
// the project's view models, of which nothing is called.
namespace Welvidor.WPFAPI.ViewModels
{
    public abstract class VMBase
    {
    }
}
