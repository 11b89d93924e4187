/*
 * Fills a dialog with two lists from one AHU project: the units themselves, and four system rows
 * per unit built by SystemRow. Each row carries the unit's name, a brush in the customer's colour
 * and an optional arrow image. Only the supply and extract rows also carry the airflow and
 * pressure drop, read as strings from the unit's properties. The system list is still filled when
 * it is hidden, so only its visibility depends on showSystems.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.AHU;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// Lists the units to install, and their systems with the customer's colours and arrows when
    /// asked; OK closes with true, Cancel with false.
    /// </summary>
    public partial class InstallView : Window
    {
        private readonly string pluginFolder;

        public InstallView(AhuProject project, bool showSystems, CustomerData customerData, string pluginFolder)
        {
            // Must be set before SystemRow runs below, because arrow files are resolved against
            // this folder.
            this.pluginFolder = pluginFolder;
            InitializeComponent();
            UnitList.ItemsSource = project.Ahus;
            SystemList.Visibility = showSystems ? Visibility.Visible : Visibility.Collapsed;
            // Rows come in unit order, four per unit in the order supply, extract, outdoor,
            // exhaust; two units give eight rows.
            SystemList.ItemsSource = project.Ahus.SelectMany(ahu => new[]
            {
                SystemRow(ahu, DuctData.Supply, customerData.SupplySystemColor, customerData.ArrowRightSupply, PluginAhu.AirFlowSupply, PluginAhu.PressureDropSupply),
                SystemRow(ahu, DuctData.Extract, customerData.ExtractSystemColor, customerData.ArrowRightExtract, PluginAhu.AirFlowExtract, PluginAhu.PressureDropExtract),
                SystemRow(ahu, "Outdoor", customerData.OutdoorSystemColor, customerData.ArrowRightOutdoor, null, null),
                SystemRow(ahu, "Exhaust", customerData.ExhaustSystemColor, customerData.ArrowRightExhaust, null, null)
            }).ToList();
        }

        /// <summary>
        /// One system of a unit; the arrow is an image file in the plug-in's folder, left out when
        /// missing.
        /// </summary>
        private object SystemRow(PluginAhu ahu, string system, Color color, string arrow, string airFlowKey, string pressureDropKey)
        {
            // A null arrow becomes an empty name, so Path.Combine does not throw. The
            // IsNullOrEmpty test below then leaves the row without an image.
            string arrowFile = Path.Combine(this.pluginFolder, arrow ?? string.Empty);
            // The XAML bindings must use these property names. For outdoor and exhaust, the null
            // keys give empty texts rather than a property lookup.
            return new
            {
                Unit = ahu.Name,
                System = system,
                Brush = new SolidColorBrush(color),
                Arrow = (!string.IsNullOrEmpty(arrow) && File.Exists(arrowFile)) ? new BitmapImage(new Uri(arrowFile)) : null,
                AirFlow = (airFlowKey == null) ? string.Empty : ahu.Properties.GetPropertyValue<string>(airFlowKey),
                PressureDrop = (pressureDropKey == null) ? string.Empty : ahu.Properties.GetPropertyValue<string>(pressureDropKey)
            };
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }
    }
}
