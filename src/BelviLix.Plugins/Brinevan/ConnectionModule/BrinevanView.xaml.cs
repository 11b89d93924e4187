/*
 * Hosts the product selector page in an EO WebView and waits for the page to call back through a
 * JavaScript extension. An InsertProduct call stores its first argument as BrinevanOutput and
 * closes the window with DialogResult true, which is the XML the insert flow deserializes. Any
 * other call closes the window without a result.
 */
using System;
using System.Windows;
using EO.WebBrowser;

namespace BelviLix.Plugins.Brinevan.ConnectionModule
{
    public partial class BrinevanView : Window
    {
        private const string BrinevanJSObject = "eoWebBrowser";

        public string BrinevanURL { get; private set; }
        public string BrinevanOutput { get; private set; }

        public BrinevanView(string applicationName_, string pluginVersion_)
        {
            Runtime.AddLicense("YOUR_EO_WEBBROWSER_LICENSE_KEY");
            InitializeComponent();
            Title = applicationName_;
            // Starts empty and is set only by the InsertProduct callback.
            BrinevanOutput = string.Empty;
            BrinevanURL = "https://selector.example/search.xhtml?Plugin=MCACA&plugin_ver=" + pluginVersion_;

            // Attached before OpenURL sets the address, so the handler is in place when the page
            // starts running.
            EOControl.WebView.JSExtInvoke += new JSExtInvokeHandler(WebView_JSExtInvokeHandler);
            OpenURL(BrinevanURL);
        }

        private void OpenURL(string url_)
        {
            EOControl.WebView.Url = url_;
        }

        private void ReloadURL()
        {
            EOControl.WebView.Reload(true);
        }

        private void WebView_JSExtInvokeHandler(object sender, JSExtInvokeArgs e)
        {
            try
            {
                if (e.FunctionName == "InsertProduct")
                {
                    // Only the first argument is read, and a non-string value leaves the output
                    // null.
                    BrinevanOutput = (e.Arguments as object[])[0] as string;
                    DialogResult = true;
                    Close();
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception ex_)
            {
                // Closing without setting DialogResult makes ShowDialog return false, so the
                // caller returns null.
                Close();
            }
        }
    }
}
