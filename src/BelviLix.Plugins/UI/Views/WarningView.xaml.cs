using System.Windows;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// Shows the warnings given as DataContext; Update closes with true, Cancel with false.
    /// </summary>
    public partial class WarningView : Window
    {
        public WarningView()
        {
            InitializeComponent();
        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
