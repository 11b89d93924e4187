// Stand-in for AutoCAD's managed API (a CAD system that is not available here): the editor's
// messages and prompts. Each prompt is answered by one line of input; an empty line, "ESC" or the
// end of input cancels it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Cancel
    }

    public class PromptResult
    {
        public PromptStatus Status { get; internal set; }
    }

    public class PromptSelectionResult : PromptResult
    {
        public List<string> Handles { get; internal set; } = new List<string>();
    }

    public class PromptFileNameResult : PromptResult
    {
        public string StringResult { get; internal set; }
    }

    public class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }
    }

    public class Editor
    {
        private readonly TextReader input;
        private readonly TextWriter output;

        public Editor(TextReader input_, TextWriter output_)
        {
            input = input_;
            output = output_;
        }

        /// <summary>
        /// The handles of the last selection; empty when it was cancelled.
        /// </summary>
        internal List<string> LastSelection { get; private set; } = new List<string>();

        public void WriteMessage(string message)
        {
            output.Write(message);
        }

        /// <summary>
        /// Asks for the handles of one or more objects, separated by spaces.
        /// </summary>
        public PromptSelectionResult GetSelection(string message)
        {
            string answer = Ask(message);
            LastSelection = (answer == null) ? new List<string>() : answer.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            return new PromptSelectionResult() { Status = answer == null ? PromptStatus.Cancel : PromptStatus.OK, Handles = LastSelection };
        }

        /// <summary>
        /// Asks for a point as "x,y[,z]".
        /// </summary>
        public PromptPointResult GetPoint(string message)
        {
            string answer = Ask(message);
            if (answer == null)
            {
                return new PromptPointResult() { Status = PromptStatus.Cancel };
            }
            return new PromptPointResult() { Status = PromptStatus.OK, Value = Point3d.Parse(answer) };
        }

        /// <summary>
        /// Asks for the name of a file to open.
        /// </summary>
        public PromptFileNameResult GetFileNameForOpen(string message)
        {
            string answer = Ask(message);
            return new PromptFileNameResult() { Status = answer == null ? PromptStatus.Cancel : PromptStatus.OK, StringResult = answer };
        }

        private string Ask(string message)
        {
            output.Write("\n" + message + ": ");
            string answer = input.ReadLine();
            if (answer != null)
            {
                output.WriteLine(answer);
            }
            answer = answer?.Trim();
            return string.IsNullOrEmpty(answer) || answer.Equals("ESC", StringComparison.OrdinalIgnoreCase) ? null : answer;
        }
    }
}
