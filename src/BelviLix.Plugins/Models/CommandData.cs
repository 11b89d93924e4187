using System.Drawing;

namespace BelviLix.Plugins.Models
{
    /// <summary>
    /// One ribbon button: the command it runs, its texts and images.
    /// </summary>
    public class RibbonCommandData
    {
        public RibbonCommandData(string command, string text, string toolTip, string description, Bitmap largeImage, Bitmap smallImage, Bitmap toolTipImage)
        {
            this.Command = command;
            this.Text = text;
            this.ToolTip = toolTip;
            this.Description = description;
            this.LargeImage = largeImage;
            this.SmallImage = smallImage;
            this.ToolTipImage = toolTipImage;
        }

        public string Command { get; private set; }
        public string Text { get; private set; }
        public string ToolTip { get; private set; }
        public string Description { get; private set; }
        public Bitmap LargeImage { get; private set; }
        public Bitmap SmallImage { get; private set; }
        public Bitmap ToolTipImage { get; private set; }

        /// <summary>
        /// The ribbon panel the button goes to; null puts it on the plug-in's own panel.
        /// </summary>
        public string Group { get; protected set; }

        public bool Enabled { get; protected set; } = true;
    }

    /// <summary>
    /// A ribbon button of an AHU plug-in, kept in CustomerData.Commands.
    /// </summary>
    public class CommandData : RibbonCommandData
    {
        public CommandData(string command, string group, string text, string description, string toolTip, Bitmap largeImage, Bitmap smallImage, Bitmap toolTipImage, bool enabled)
            : base(command, text, toolTip, description, largeImage, smallImage, toolTipImage)
        {
            this.Group = group;
            this.Enabled = enabled;
        }
    }
}
