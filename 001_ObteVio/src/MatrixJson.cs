using System.Collections.Generic;

namespace ObteVio
{
    /// <summary>
    /// The panel matrix, as the string solver reads and writes it. Every row holds the first
    /// row's number of panels.
    /// </summary>
    public class MatrixJson
    {
        public List<RowJson> Rows { get; set; } = new List<RowJson>();

        /// <summary>The wanted string length in, the ordered string lengths out.</summary>
        public List<int> Sequences { get; set; } = new List<int>();

        public List<int> Modify { get; set; } = new List<int>();

        /// <summary>The string lengths as the dialog shows them, e.g. "20, 21".</summary>
        public string SequenceString()
        {
            return string.Join(", ", Sequences);
        }
    }

    public class RowJson
    {
        public List<PanelJson> Panels { get; set; } = new List<PanelJson>();
    }

    public class PanelJson
    {
        /// <summary>The hex handle of the panel's entity in the drawing.</summary>
        public string Id { get; set; }

        /// <summary>1 for a panel, 0 for a gap.</summary>
        public int Code { get; set; }

        /// <summary>The panel's place in the wiring, 0 for none.</summary>
        public int Seq { get; set; }
    }
}
