using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Windows;
using BelviLix.Plugins.Models;
using log4net;
using log4net.Config;

namespace BelviLix.Plugins.AutoCAD
{
    /// <summary>
    /// What every plug-in shares: its name and customer data, logging configured from the log4net
    /// file beside the plug-in, the error message and the ribbon panel.
    /// </summary>
    public abstract class AutoCADPluginApplication
    {
        public const string RibbonTabId = "BELVILIX_PLUGINS";
        public const string RibbonTabTitle = "BelviLix Plugins";

        protected AutoCADPluginApplication(string pluginName, string loggingConfigurationFileName)
        {
            this.PluginName = pluginName;
            FileInfo configuration = new FileInfo(Path.Combine(this.PluginFolder, loggingConfigurationFileName));
            if (configuration.Exists)
            {
                XmlConfigurator.Configure(LogManager.GetRepository(GetType().Assembly), configuration);
            }
            this.Log = LogManager.GetLogger(GetType());
        }

        public string PluginName { get; private set; }

        public CustomerData CustomerData { get; set; }

        /// <summary>
        /// The folder the plug-in's assembly was loaded from.
        /// </summary>
        protected string PluginFolder
        {
            get { return Path.GetDirectoryName(GetType().Assembly.Location); }
        }

        protected ILog Log { get; private set; }

        protected Editor Editor
        {
            get { return Application.DocumentManager.MdiActiveDocument.Editor; }
        }

        protected Drawing Drawing
        {
            get { return Application.DocumentManager.MdiActiveDocument.Drawing; }
        }

        /// <summary>
        /// Loads the customer's menu file when it is beside the plug-in.
        /// </summary>
        public virtual void Initialize()
        {
            string menuFile = string.IsNullOrEmpty(this.CustomerData?.MenuFile) ? null : Path.Combine(this.PluginFolder, this.CustomerData.MenuFile);
            if ((menuFile != null) && File.Exists(menuFile))
            {
                Application.LoadPartialMenu(menuFile);
            }
            this.Log.Info(this.PluginName + " loaded.");
        }

        public virtual void Terminate()
        {
        }

        /// <summary>
        /// Logs the failure and shows its message; an ApplicationException is the plug-in's own
        /// and is not logged as an error.
        /// </summary>
        public void ShowException(Exception ex, string title)
        {
            if (ex is ApplicationException)
            {
                this.Log.Info(ex.Message);
            }
            else
            {
                this.Log.Error(title, ex);
            }
            MessageBox.Show(ex.Message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Puts one button per command on the BelviLix Plugins tab, in a panel per group (the
        /// module's or plug-in's own panel when the command has none); a panel built before is
        /// replaced.
        /// </summary>
        public void CreateRibbonPanel(IEnumerable<RibbonCommandData> commands)
        {
            RibbonTab tab = ComponentManager.Ribbon.GetOrAddTab(RibbonTabId, RibbonTabTitle);
            List<string> rebuilt = new List<string>();
            foreach (RibbonCommandData command in commands)
            {
                string title = command.Group ?? (string.IsNullOrEmpty(this.CustomerData?.ModuleName) ? this.PluginName : this.CustomerData.ModuleName);
                if (!rebuilt.Contains(title))
                {
                    tab.Panels.RemoveAll(existing => existing.Title == title);
                    tab.Panels.Add(new RibbonPanel() { Title = title, Image = this.CustomerData?.Logo });
                    rebuilt.Add(title);
                }
                tab.Panels.Find(panel => panel.Title == title).Items.Add(new RibbonButton()
                {
                    CommandName = command.Command,
                    Text = command.Text,
                    ToolTip = command.ToolTip,
                    Description = command.Description,
                    LargeImage = command.LargeImage,
                    Image = command.SmallImage,
                    ToolTipImage = command.ToolTipImage,
                    IsEnabled = command.Enabled
                });
            }
        }
    }
}
