// Stand-in of AutoCAD's command line (Autodesk.AutoCAD.EditorInput): messages go to standard
// output, and a prompt is answered by the next line of standard input.
using System;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK, Cancel }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string value) { Status = status; StringResult = value; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class Editor
    {
        public void WriteMessage(string message) => Console.Write(message);

        public void Regen() { }

        public PromptResult GetString(string prompt)
        {
            Console.Write(prompt);
            string line = Console.In.ReadLine();
            Console.WriteLine(line);
            return line == null ? new PromptResult(PromptStatus.Cancel, "") : new PromptResult(PromptStatus.OK, line.Trim());
        }
    }
}
