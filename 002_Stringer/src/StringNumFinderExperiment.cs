namespace Stringer
{
    /// <summary>
    /// Finds how to cut the panels into strings of two neighbouring lengths
    /// </summary>
    public class StringNumFinderExperiment
    {
        /// <summary>
        /// Splits totalPanels into strings as near numPanels long as can be. For example
        /// stringer(20, 59) gives {{19, 20}, {1, 2}}: one string of 19 and two of 20.
        /// </summary>
        /// <param name="numPanels">The wanted string length</param>
        /// <param name="totalPanels">The number of panels to cut into strings</param>
        /// <returns>[0,0] and [0,1] the two lengths, [1,0] and [1,1] how many strings take each</returns>
        public static int[,] stringer(int numPanels, int totalPanels)
        {
            // The number of strings, totalPanels / numPanels rounded to the nearest whole number.
            // A numPanels of 0 throws DivideByZeroException.
            int strings = (2 * totalPanels + numPanels) / (2 * numPanels);
            if (strings < 1)
            {
                strings = 1;
            }
            int shortLength = totalPanels / strings;
            int longStrings = totalPanels % strings;
            return new int[2, 2] { { shortLength, shortLength + 1 }, { strings - longStrings, longStrings } };
        }
    }
}
