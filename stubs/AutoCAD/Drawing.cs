// Stand-in for AutoCAD's managed API (a CAD system that is not available here): the active
// document, its editor and its drawing, kept in memory as a list of objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using MagiCom;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>
        /// Reads "x,y[,z]"; throws when that is not what the text holds.
        /// </summary>
        public static Point3d Parse(string text)
        {
            double[] values = text.Split(',').Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(values[0], values[1], values.Length > 2 ? values[2] : 0.0);
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// One object of the drawing: a handle, a name (its kind or block name), a position and named
    /// data, as extension records keep it.
    /// </summary>
    public class DrawingObject
    {
        public string Handle { get; internal set; }
        public string Name { get; set; }
        public Point3d Position { get; set; }
        public Dictionary<string, string> Data { get; } = new Dictionary<string, string>();
    }

    public class Drawing
    {
        private int nextHandle = 1;

        public List<DrawingObject> Objects { get; } = new List<DrawingObject>();

        public DrawingObject Add(string name, Point3d position)
        {
            DrawingObject drawingObject = new DrawingObject() { Handle = (nextHandle++).ToString("X"), Name = name, Position = position };
            Objects.Add(drawingObject);
            if (name == "AHU")
            {
                // BelviLix connects a placed air handling unit to the ducts picked for it.
                drawingObject.Data["Ducts"] = string.Join(",", ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.LastSelection.Where(handle => Duct.FromObject(Find(handle)) != null));
            }
            return drawingObject;
        }

        public DrawingObject Find(string handle)
        {
            return Objects.Find(drawingObject => string.Equals(drawingObject.Handle, handle, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads a drawing file: one object a line, "NAME x,y,z key=value key=value ...".
        /// </summary>
        public void Load(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName).Where(text => text.Trim().Length > 0))
            {
                string[] parts = line.Trim().Split(' ');
                DrawingObject drawingObject = Add(parts[0], Point3d.Parse(parts[1]));
                foreach (string pair in parts.Skip(2))
                {
                    int equals = pair.IndexOf('=');
                    drawingObject.Data[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Editor Editor { get; } = new Editor(Console.In, Console.Out);
        public DatabaseServices.Drawing Drawing { get; } = new DatabaseServices.Drawing();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document();
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static List<string> LoadedMenus { get; } = new List<string>();

        /// <summary>
        /// Adds a partial menu file (CUIX) to the program's menus.
        /// </summary>
        public static void LoadPartialMenu(string fileName)
        {
            LoadedMenus.Add(fileName);
        }
    }
}
