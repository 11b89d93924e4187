using System.Windows;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// Shows the data of the unit given as DataContext.
    /// </summary>
    public partial class AhuDataView : Window
    {
        public AhuDataView()
        {
            InitializeComponent();
        }
    }
}
