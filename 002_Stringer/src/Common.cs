using System;
using System.Collections.Generic;

using System.Linq;

namespace Stringer
{
    /// <summary>
    /// The Common class stores necessary variables for this algorithm to work
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Indexed [row, column]. In run() it is the input grid with a border of zeros one cell
        /// wide, so a neighbour lookup at i-1 or j+1 stays in range for any inner cell.
        /// </summary>
        public static int[,] ary1; // The loaded in module layout
        public static int numPanels;// The number of panels for this stringer to check for
        public static int stringNum;// The number of strings for this stringer to use

        /// <summary>
        /// Clears all variables in this class. Effectively resetting the Common class to a default state
        /// </summary>
        public static void clearAll()
        {
            // Every static here is shared by the whole process, so a run must reset them before
            // each attempt, and two runs on different threads would overwrite each other's state.
            ary1 = null;
            numPanels = 0;
            stringNum = 0;
            copySizeAry = null;
            copyAry = null;
            lastDcopyAry = null;
            lastDmatrix = null;
            a = 0;
            bestupdown = 0;
            // firstx and firsty reset to -1, not 0, because run() writes the solution cell at
            // [firsty, firstx]. A -1 left in place makes that write throw instead of quietly
            // marking the corner cell.
            firstx = -1;
            firsty = -1;
            lastD = 0;
            lastDsumAryCopy = 0;
            lastDxpos = 0;
            lastDypos = 0;
            LRskip = 0;
            numPanelsrep = 0;
            skipextreme = 0;
            strHldrx = 0;
            strHldry = 0;
            stringValue = 0;
            sumAryCopy = 0;
            udfinal = 0;
            updownoverride = 0;
            wheretonextskip = 0;
            xpos = 0;
            ypos = 0;
            updowncounter = 0;
        }

        // A set of variables used as class variables for working
        public static int[] copySizeAry;
        public static int[,] copyAry;
        public static int[,] lastDcopyAry;
        public static int[,] lastDmatrix;
        public static int a;
        public static int bestupdown;
        public static int firstx;
        public static int firsty;
        public static int lastD;
        public static int lastDsumAryCopy;
        public static int lastDxpos;
        public static int lastDypos;
        public static int LRskip;
        public static int numPanelsrep;
        public static int skipextreme;
        public static int strHldrx;
        public static int strHldry;
        public static int stringValue;
        public static int sumAryCopy;
        public static int udfinal;
        public static int updownoverride;
        public static int wheretonextskip;
        public static int xpos;
        public static int ypos;
        public static int updowncounter;

        /// <summary>
        /// Shuffle the sequences
        /// </summary>
        /// <typeparam name="T">The type of variables used in the string sequence</typeparam>
        /// <param name="list">the list that contains the string sequence</param>
        public static void Shuffle<T>(IList<T> list)
        {
            // A new Random on each call is seeded from the clock, so two calls that land on the
            // same tick can produce the same permutation.
            Random rng = new Random();

            int n = list.Count;
            while (n > 1)
            {
                n--;
                // k is drawn from 0..n, so every permutation is equally likely
                int k = rng.Next(0, n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
