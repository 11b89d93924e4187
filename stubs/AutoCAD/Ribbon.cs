// Stand-in for AutoCAD's ribbon (Autodesk.Windows, a CAD system that is not available here):
// tabs, panels and buttons that carry a command name, text, tooltip and images.
using System.Collections.Generic;
using System.Drawing;

namespace Autodesk.Windows
{
    public class RibbonButton
    {
        public string CommandName { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string Description { get; set; }
        public Bitmap LargeImage { get; set; }
        public Bitmap Image { get; set; }
        public Bitmap ToolTipImage { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class RibbonPanel
    {
        public string Title { get; set; }
        public Bitmap Image { get; set; }
        public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        /// <summary>
        /// The tab with the id, added when there is none.
        /// </summary>
        public RibbonTab GetOrAddTab(string id, string title)
        {
            RibbonTab tab = Tabs.Find(ribbonTab => ribbonTab.Id == id);
            if (tab == null)
            {
                tab = new RibbonTab() { Id = id, Title = title };
                Tabs.Add(tab);
            }
            return tab;
        }
    }

    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }
}
