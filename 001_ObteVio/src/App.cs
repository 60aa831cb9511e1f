using System;
using System.IO;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Newtonsoft.Json;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace ObteVio
{
    /// <summary>
    /// The class AutoCAD loads: the plug-in's command, and the caption of its message boxes.
    /// </summary>
    public class App
    {
        public const string gMsgBoxTitle = "Branch - String Interface";

        /// <summary>
        /// Asks for the panel matrix file, relative to the drawing's folder, and opens the dialog
        /// on it.
        /// </summary>
        [CommandMethod("STRINGPLACEMENT")]
        public void StringPlacementCommand()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptResult result = ed.GetString("\nPanel matrix file: ");
            if (result.Status != PromptStatus.OK)
            {
                return;
            }
            try
            {
                string path = Path.Combine((string)Application.GetSystemVariable("DWGPREFIX"), result.StringResult);
                MatrixJson matrixJson = JsonConvert.DeserializeObject<MatrixJson>(File.ReadAllText(path));
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(new StringPlacementForm(matrixJson));
            }
            catch (Exception ex)
            {
                ed.WriteMessage("\nException in STRINGPLACEMENT: " + ex.Message);
            }
        }
    }
}
