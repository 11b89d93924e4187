/*
 * Hosts an embedded web page in a reusable WPF window and passes text data between the host and
 * the page's script. The constructor sets up one shared browser engine and injects start-up script
 * into every page. That script reports the page's load event back to WebView_JSExtInvokeHandler.
 * The handler then sends the input at ShuntIndex to a script function chosen by OperMode. The page
 * calls back with results, which are collected in CalcProgOutputList. The window hides itself when
 * the work is done or fails, so a blocked ShowDialog call returns.
 */
using EO.Wpf;
using EO.WebEngine;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using EO.WebBrowser;

namespace BelviLix.Plugins.ELMEVIK.ConnectionModule
{
    /// <summary>
    /// Interaction logic for CalcProgramView.xaml
    /// </summary>
    public partial class CalcProgramView : Window
    {
        /// <summary>
        /// Name of the page's global script object whose functions are called once the page reports
        /// it has loaded.
        /// </summary>
        private const string CalcProgJsObject = "shuntopacBelvilixPlugin";
        /// <summary>
        /// Static, so the first constructor call sets up the runtime and engine and every later
        /// instance reuses them.
        /// </summary>
        private static bool eoRuntimeInitialized = false;
        private static Engine eoEngine;

        public CalcProgramView(Version pluginVersion, string applicationName)
        {
            if (!eoRuntimeInitialized)
            {
                InitRuntime();
            }
            InitializeComponent();
            Title = applicationName + " " + string.Format("{0}.{1}.{2}", pluginVersion.Major, pluginVersion.Minor, pluginVersion.Build);
            // Set before any page loads, so every page gets the injected script that reports its
            // load event to the handler below.
            SetJavaScriptInitCode("belvilix", "ShuntopacLoaded");
            // Every view shares the single static engine created in InitRuntime.
            EOControl.WebView.Engine = eoEngine;

            AddEventHandlers();
        }

        public string OperMode { get; set; }

        public List<string> CalcProgInputList { get; set; }

        public List<string> CalcProgOutputList { get; set; }

        public int ShuntIndex { get; set; }

        /// <summary>
        /// Registers the license and creates the engine under a new GUID name, then sets the flag
        /// so later constructors skip this.
        /// </summary>
        private static void InitRuntime()
        {
            // Setup EO.WebEngine license at http://www.essentialobjects.com/Customer/License.aspx
            EO.WebBrowser.Runtime.AddLicense("YOUR-EO-LICENSE-KEY");

            // Create a global engine instance that can be shared by multiple WebView objects.
            eoEngine = Engine.Create(System.Guid.NewGuid().ToString());
            // This is a global flag to ensure the EO.WebEngine runtime will not be initialized multiple times.
            eoRuntimeInitialized = true;
        }

        private void AddEventHandlers()
        {
            EOControl.WebView.JSExtInvoke += new JSExtInvokeHandler(WebView_JSExtInvokeHandler);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
        }

        /// <summary>
        /// Closing is cancelled and the window only hidden, so the same instance can be shown again
        /// later. Closing by the user leaves the output list as it was.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        public void OpenUrl(string url)
        {
            EOControl.WebView.Url = url;
        }

        /// <summary>
        /// Loads an empty document so nothing from the last operation stays loaded in the view.
        /// </summary>
        public void EmptyPage()
        {
            EOControl.WebView.LoadHtml("<!DOCTYPE html><HTML></HTML>");
        }

        /// <summary>
        /// A reload raises the page's load event again, which sends the next recalculation input.
        /// </summary>
        private void ReloadUrl()
        {
            EOControl.WebView.Reload(true);
        }
        
        private void WebView_JSExtInvokeHandler(object sender, JSExtInvokeArgs e)
        {
            try
            {
                switch (e.FunctionName)
                {
                    case "InsertProduct":
                    case "UpdateProduct":
                        // Insert and update send one input, so the first result string ends the
                        // session and hiding returns control to the ShowDialog caller.
                        CalcProgOutputList.Add(((object[])e.Arguments)[0] as string);
                        DialogResult = true;
                        Hide();
                        break;
                    case "RecalculateProduct":
                        // ShuntIndex was already advanced by CallJsFunction, so it counts the
                        // inputs sent. With three inputs, it is 3 after the third result, the page
                        // is not reloaded again, and three outputs have been collected.
                        CalcProgOutputList.Add(((object[])e.Arguments)[0] as string);
                        if (ShuntIndex < CalcProgInputList.Count)
                        {
                            ReloadUrl();
                        }
                        else
                        {
                            DialogResult = true;
                            Hide();
                        }
                        break;
                    case "ShuntopacLoaded":
                        // The page raised its load event. The input at ShuntIndex goes to the
                        // page's open function for insert or update, or to its recalculate
                        // function otherwise.
                        if (OperMode == OperationModes.Insert || OperMode == OperationModes.Update)
                        {
                            CallJsFunction(CalcProgJsObject, "open", new string[] {OperMode, CalcProgInputList[ShuntIndex] });
                        }
                        else if (OperMode == OperationModes.Recalculate)
                        {
                            CallJsFunction(CalcProgJsObject, "recalculate", new string[] { CalcProgInputList[ShuntIndex] });
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // Any failure, including the wrapped one from CallJsFunction, hides the window, so
                // ShowDialog returns with whatever outputs were collected so far.
                this.Hide();
            }
        }

        private void CallJsFunction(string obj, string funct, string[] args)
        {
            // Advanced before the call, so the index moves on even if the script call fails.
            ShuntIndex++;
            try
            {
                JSObject jObject = (JSObject)EOControl.WebView.EvalScript(obj);
                JSFunction jFunct = (JSFunction)EOControl.WebView.EvalScript(obj + "." + funct);
                object[] jParams = null;
                // Only one or two arguments are mapped. For any other length, the function is
                // invoked with null parameters.
                if (args.Length == 2)
                {
                    jParams = new object[] { args[0], args[1]};
                }
                else if (args.Length == 1)
                {
                    jParams = new object[] { args[0] };
                }
                
                jFunct.Invoke(jObject, jParams);
            }
            catch (Exception)
            {
                throw new Exception("Unable to communicate with Shuntopac calculation program.");
            }
        }
        
        /// <summary>
        /// Builds script that runs in each page. Once the DOM is ready, it adds className to the
        /// body's classes. It also forwards the DOM event named eventName to the host as an
        /// extension call of the same name, which the handler matches on.
        /// </summary>
        private void SetJavaScriptInitCode(string className, string eventName)
        {
            string JSInitCode_domSelector = "document.addEventListener(\"DOMContentLoaded\", function(event) { " +
                                            "document.querySelector(\"body\").classList.add(\"" + className + "\"); });";

            string JSInitCode_addEvent = "document.addEventListener(\"" + eventName + "\", function (e) { " +
                                                 "eoWebBrowser.extInvoke(\"" + eventName + "\")" + 
                                                 "}, false);";
                                                 
            EOControl.WebView.JSInitCode = JSInitCode_domSelector + JSInitCode_addEvent;
        }

        /// <summary>
        /// Modes are compared with ==, which compares string content.
        /// </summary>
        public class OperationModes
        {
            public static string Insert = "INS";
            public static string Update = "UPD";
            public static string Recalculate = "RECALC";
        }
    }
}
