using System.Web;
using System.Windows;
using EO.WebBrowser;

namespace BelviLix.Plugins.UI.Views
{
    /// <summary>
    /// A manufacturer's web application: the page finds its input in window.belvilixInput and
    /// returns its result with eoWebBrowser.extInvoke("Return", [text]), which closes the window
    /// with true.
    /// </summary>
    public partial class WebConnectorView : Window
    {
        public WebConnectorView(string title, string url, string input)
        {
            InitializeComponent();
            Title = title;
            Output = string.Empty;
            EOControl.WebView.JSInitCode = "window.belvilixInput = " + HttpUtility.JavaScriptStringEncode(input, true) + ";";
            EOControl.WebView.JSExtInvoke += new JSExtInvokeHandler(WebView_JSExtInvokeHandler);
            EOControl.WebView.Url = url;
        }

        public string Output { get; private set; }

        private void WebView_JSExtInvokeHandler(object sender, JSExtInvokeArgs e)
        {
            if (e.FunctionName == "Return")
            {
                Output = ((object[])e.Arguments)[0] as string;
                DialogResult = true;
            }
        }
    }
}
