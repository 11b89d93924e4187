// Stand-in for AutoCAD's managed API (a CAD system that is not available here): what the
// plug-ins call of Autodesk.AutoCAD.Runtime.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 2,
        Session = 4,
        NoBlockEditor = 8
    }

    /// <summary>
    /// Marks a method that runs when its command name is typed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
            : this(globalName, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; private set; }

        public CommandFlags Flags { get; private set; }
    }

    /// <summary>
    /// The class AutoCAD creates when it loads a plug-in; Initialize runs after the constructor.
    /// </summary>
    public interface IExtensionApplication
    {
        void Initialize();

        void Terminate();
    }
}
