using System.Linq;
using System.Windows;
using BelviLix.Plugins.Models.AHU;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// Lists the units to install, and their supply and extract systems when asked; OK closes with
    /// true, Cancel with false.
    /// </summary>
    public partial class InstallView : Window
    {
        public InstallView(AhuProject project, bool showSystems)
        {
            InitializeComponent();
            UnitList.ItemsSource = project.Ahus;
            SystemList.Visibility = showSystems ? Visibility.Visible : Visibility.Collapsed;
            SystemList.ItemsSource = project.Ahus.SelectMany(ahu => new[]
            {
                new { Unit = ahu.Name, System = DuctData.Supply, AirFlow = ahu.Properties.GetPropertyValue<double>(PluginAhu.AirFlowSupply), PressureDrop = ahu.Properties.GetPropertyValue<double>(PluginAhu.PressureDropSupply) },
                new { Unit = ahu.Name, System = DuctData.Extract, AirFlow = ahu.Properties.GetPropertyValue<double>(PluginAhu.AirFlowExtract), PressureDrop = ahu.Properties.GetPropertyValue<double>(PluginAhu.PressureDropExtract) }
            }).ToList();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
