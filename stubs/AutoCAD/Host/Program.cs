// Stand-in for the AutoCAD program (a CAD system that is not available here). It loads a plug-in
// assembly as NETLOAD does, creates its IExtensionApplication class, calls Initialize, prints the
// ribbon buttons, then reads command names from standard input and runs the matching
// [CommandMethod] methods. Usage: AcadHost PLUGIN.dll [DRAWING.txt]
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;

namespace AcadHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: AcadHost PLUGIN.dll [DRAWING.txt]");
                return 2;
            }
            if (args.Length > 1)
            {
                Application.DocumentManager.MdiActiveDocument.Drawing.Load(args[1]);
            }

            // As NETLOAD does, the plug-in's own folder is searched for the assemblies it uses.
            string pluginFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string candidate = System.IO.Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
            Assembly plugin = Assembly.LoadFrom(args[0]);
            // AutoCAD also loads an assembly that has no IExtensionApplication class, whereas
            // First here throws if there is none.
            Type applicationType = plugin.GetTypes().First(type => typeof(IExtensionApplication).IsAssignableFrom(type) && !type.IsAbstract);
            IExtensionApplication application;
            try
            {
                application = (IExtensionApplication)Activator.CreateInstance(applicationType);
                application.Initialize();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Loading {0} failed: {1}", applicationType.FullName, (ex.InnerException ?? ex).Message);
                return 1;
            }
            foreach (RibbonTab tab in ComponentManager.Ribbon.Tabs)
            {
                foreach (RibbonPanel panel in tab.Panels)
                {
                    foreach (RibbonButton button in panel.Items)
                    {
                        Console.WriteLine("{0} | {1} | {2} | {3} | {4}", tab.Title, panel.Title, button.CommandName, button.Text, button.ToolTip.Replace("\r\n", " "));
                    }
                }
            }

            string command;
            while ((command = Prompt()) != null)
            {
                // Only the public methods of the extension application class are searched, and
                // they run on that one instance. AutoCAD finds [CommandMethod] methods in other
                // classes of the assembly too, and runs instance methods on an object of their own
                // class.
                MethodInfo method = applicationType.GetMethods().FirstOrDefault(candidate =>
                    candidate.GetCustomAttributes<CommandMethodAttribute>().Any(attribute => attribute.GlobalName.Equals(command, StringComparison.OrdinalIgnoreCase)));
                if (method == null)
                {
                    Console.WriteLine("Unknown command \"{0}\".", command);
                    continue;
                }
                try
                {
                    method.Invoke(application, null);
                }
                catch (TargetInvocationException ex)
                {
                    Console.WriteLine("Command {0} failed: {1}", command, ex.InnerException);
                }
            }
            application.Terminate();
            return 0;
        }

        private static string Prompt()
        {
            Console.Write("\nCommand: ");
            string command = Console.ReadLine();
            return command?.Trim();
        }
    }
}
