// Stand-in of AutoCAD's Autodesk.AutoCAD.ApplicationServices: the active document, system
// variables and modal dialogs.
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Document(Database database) { Database = database; }
        public Database Database { get; }
        public Editor Editor { get; } = new Editor();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }
    }

    public static class Application
    {
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        static readonly Dictionary<string, object> sSystemVariables = new Dictionary<string, object>();

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>
        /// Names never set give null here, whereas AutoCAD throws for an unknown variable and
        /// always has DWGPREFIX set.
        /// </summary>
        public static object GetSystemVariable(string name) => sSystemVariables.TryGetValue(name.ToUpperInvariant(), out object value) ? value : null;

        public static void SetSystemVariable(string name, object value) => sSystemVariables[name.ToUpperInvariant()] = value;
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable { }
}
