using Newtonsoft.Json;
using Stringer;

namespace LEAFCodeOld
{
    /// <summary>
    /// The older routine: numbers the panels row by row, turning at each row's end, and cuts
    /// that order into the string lengths of StringNumFinderExperiment.stringer()
    /// </summary>
    public class LEAFCode
    {
        /// <summary>
        /// Takes and gives the same JSON as Stringer.LEAFCode.run()
        /// </summary>
        /// <param name="jsonString">The panel matrix, Sequences[0] the wanted string length</param>
        /// <returns>The matrix with every panel's sequence number and the string lengths</returns>
        public static string run(string jsonString)
        {
            var dataObj = JsonConvert.DeserializeObject<Stringer.LEAFCode.MatrixData>(jsonString);
            // JsonData reads Common.numPanels for its Modify values
            Common.numPanels = dataObj.Sequences[0];
            int rows = dataObj.Rows.Length;
            int cols = dataObj.Rows[0].Panels.Length;

            // The grid keeps the zero ring that JsonData drops
            int[,] solution = new int[rows + 2, cols + 2];
            int seq = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int k = 0; k < cols; k++)
                {
                    // Even rows run left to right, odd rows right to left
                    int j = (i % 2 == 0) ? k : cols - 1 - k;
                    if (dataObj.Rows[i].Panels[j].Code == 1)
                    {
                        solution[i + 1, j + 1] = ++seq;
                    }
                }
            }

            // Every string of the first length comes before those of the second
            int[,] strArray = StringNumFinderExperiment.stringer(Common.numPanels, seq);
            int[] lengths = new int[strArray[1, 0] + strArray[1, 1]];
            for (int i = 0; i < lengths.Length; i++)
            {
                lengths[i] = (i < strArray[1, 0]) ? strArray[0, 0] : strArray[0, 1];
            }
            return JsonConvert.SerializeObject(new Stringer.LEAFCode.JsonData(solution, dataObj, lengths, seq));
        }
    }
}
