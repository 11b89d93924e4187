using System.Globalization;
using System.Windows;

namespace BelviLix.Plugins.UI
{
    /// <summary>
    /// Asks for the user code and the airflow of the product to insert.
    /// </summary>
    public partial class InsertDialog : Window
    {
        public InsertDialog(string applicationName, float airFlow)
        {
            InitializeComponent();
            Title = applicationName;
            AirFlowBox.Text = airFlow.ToString(CultureInfo.CurrentCulture);
        }

        public string UserCode { get; private set; }

        public float AirFlow { get; private set; }

        /// <summary>
        /// An airflow that is not a number keeps the dialog open.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            float airFlow;
            if (!float.TryParse(AirFlowBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out airFlow))
            {
                AirFlowBox.Focus();
                return;
            }
            UserCode = UserCodeBox.Text;
            AirFlow = airFlow;
            DialogResult = true;
        }
    }
}
