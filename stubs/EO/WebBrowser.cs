// Stand-in for the EO web browser (EO.WebBrowser, EO.WebEngine, EO.Wpf), a renderer that is not
// available here. It keeps what the project's code sets (licence key, URL, script) and renders no
// page: no page script runs, so no page calls back through JSExtInvoke.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.essentialobjects.com/wpf/", "EO.Wpf")]
[assembly: XmlnsDefinition("http://schemas.essentialobjects.com/wpf/", "EO.WebBrowser")]

namespace EO.WebBrowser
{
    public static class Runtime
    {
        /// <summary>
        /// Keeps the key the application passes; it makes none.
        /// </summary>
        public static void AddLicense(string license)
        {
            LicenseKey = license;
        }

        public static string LicenseKey { get; private set; }
    }

    public delegate void JSExtInvokeHandler(object sender, JSExtInvokeArgs e);

    public class JSExtInvokeArgs : EventArgs
    {
        public string FunctionName { get; private set; }

        public object Arguments { get; private set; }
    }

    public class JSObject
    {
    }

    public class JSFunction : JSObject
    {
        public object Invoke(JSObject thisObject, object[] args)
        {
            return null;
        }
    }

    public class WebView
    {
        public event JSExtInvokeHandler JSExtInvoke;

        public string Url { get; set; }

        public string JSInitCode { get; set; }

        public EO.WebEngine.Engine Engine { get; set; }

        public void Reload(bool ignoreCache)
        {
        }

        public void LoadHtml(string html)
        {
            Url = "about:blank";
        }

        /// <summary>
        /// No script engine runs here, so a script has no value.
        /// </summary>
        public object EvalScript(string script)
        {
            return null;
        }
    }
}

namespace EO.WebEngine
{
    public class Engine
    {
        public static Engine Create(string name)
        {
            return new Engine();
        }
    }
}

namespace EO.Wpf
{
    public class WebControl : FrameworkElement
    {
        public EO.WebBrowser.WebView WebView { get; set; }
    }
}
