using System.Windows;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// Shows the technical data of the shunt unit given as DataContext.
    /// </summary>
    public partial class ShuntDataView : Window
    {
        public ShuntDataView()
        {
            InitializeComponent();
        }
    }
}
