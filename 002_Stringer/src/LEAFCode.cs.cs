using Stringer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Stringer
{
    /// <summary>
    /// Main class
    /// </summary>
    public class LEAFCode
    {
        /// <summary>
        /// Main Method
        /// </summary>
        /// <param name="jsonString">The JSON string to parse and run</param>
        /// <returns></returns>   
        public static String run(String jsonString)
        {
            bool devMode = false;

            // first initialize the variables for the module dimensions and how many panels for reuse. 
            int dimarynumSeq = 17;
            var returnString = "";

            // finalValue holds the score of the original algorithm's solution
            // Goal is to minimize this score
            int finalValue = int.MaxValue;
            int[,] strArray = null;
            int finalValx = -1;
            int finalValy = -1;
            int skipextremecount = 14;
            MatrixData originalSolution = null;

            // Parse into object in memory
            var dataObj = JsonConvert.DeserializeObject<MatrixData>(jsonString);


            if (devMode)
            {
                dataObj = new MatrixData(dataObj.Dwgname, new int[] { dimarynumSeq }, parseCSV("Stringer/sample_csv_7.csv"));
                // serialize JSON back to a string
                jsonString =  JsonConvert.SerializeObject(dataObj);
            }

            // Numerator for grabbing solution score from the original algorithm
            try
            {
                // The older routine runs first so that its score becomes the one to beat. Its
                // returned JSON is kept as the fallback answer.
                returnString = LEAFCodeOld.LEAFCode.run(jsonString);
                originalSolution = JsonConvert.DeserializeObject<MatrixData>(returnString);
                // Sequences[0] of the older routine's output is used as its score, so a lower
                // first sequence value counts as a better answer.
                finalValue = originalSolution.Sequences[0];
            }
            catch (Exception e)
            {
                // On failure finalValue stays int.MaxValue and originalSolution stays null, so
                // any layout of the new search beats it.
                Console.WriteLine(e.StackTrace);
                Console.WriteLine("Original alogirithm no solution");
            }
            ///////////////////////////////////////////////////////////////////////////////////////////
            // Variables for our algorithm
            int totalIter = 15;
            int numOriginalTriesMax = 5;


            // This is the final best solution matrix
            var solution = (int[,])null;

            // This is our benchmark score, the lower the better.
            int weightedColorScore = int.MaxValue;


            int[,] sumAryCopy = null;
            var bestremainder = 0;
            int[] finJsonFinal = null;
            double lowestscorecount = double.MaxValue;
            int skiptoogood = 0;
            /// <summary>
            /// This for loop could help us find a solution by recalling the method stringer() from
            /// the StringNumFinderExperiment class while 
            /// randomizing and optimizing our StringMethod to attempt to find our best solution
            /// </summary>
            for (int iterOfAlgo = 0; iterOfAlgo < totalIter; iterOfAlgo++) //more iterations equals more solutions
            {
                // first resets all the data before creating a new solution
                Common.clearAll();

                // Breaks out the matrix shape for convenience and recreates the matrix
                // with JSON with a perimeter of 0s
                int rows = dataObj.Rows.Length;
                // The input must have at least one row, and every row must be as long as row 0.
                // Shorter rows throw when read, and longer rows are cut off.
                int cols = dataObj.Rows[0].Panels.Length;
                // Two extra rows and columns give a ring of zeros, so neighbour lookups at ±1
                // never leave the array. For example, a 6×7 layout becomes 8×9.
                int[,] ary1 = new int[rows + 2, cols + 2];
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        ary1[i + 1, j + 1] = dataObj.Rows[i].Panels[j].Code;
                    }
                }
                Common.ary1 = ary1;
                Common.numPanels = dataObj.Sequences[0];
                Common.numPanelsrep = dataObj.Sequences[0];

                // Find the number of 1's in our matrix
                skipextremecount = ary1.Cast<int>().Sum();
                int numPanels = skipextremecount;

                // Recall the method within StringNumFinderExperiment that will find possible string amount combinations
                strArray = StringNumFinderExperiment.stringer(Common.numPanels, skipextremecount);
                int group1Length = strArray[0, 0]; // Length of group 1
                int group1Num = strArray[1, 0] ; // Number of strings in group 1
                int group2Num = strArray[1, 1]; // Number of strings in group 2
                Common.stringNum = group1Num + group2Num; // Set the string number
                int[,] group1Array = new int[group1Length, Common.stringNum];

                // Multi search and randomize data
                int loops = 1;
                int stringrep = 1;
                bool[] randomize = new bool[Common.stringNum];
                // Randomly choose which strings take the first length
                Random rnd = new Random();
                int rme = 0;
                // Sets exactly strArray[1,0] distinct entries to true, and a true entry means that
                // string takes length strArray[0,0]. If that count were larger than stringNum, the
                // loop would never end.
                while (rme < strArray[1, 0])
                {
                    int rind = rnd.Next(0, randomize.Length);
                    if (randomize[rind] == false)
                    {
                        randomize[rind] = true;
                        rme++;
                    }
                }
                // Initialize variables that search the matrix for numeric values , certain directional values, and extreme start points
                int randomV = skipextremecount;
                int sumAryCopyreal = 0;
                // No copy is made here, so copyAryx and ary1 are the same array. The JSON round
                // trips below are the only deep copies.
                int[,] copyAryx = ary1;
                ExtremeData extremeDataTH = new ExtremeData(copyAryx);
                // locateExtremes also fills Common.copySizeAry, and the placement loops below read
                // it, so it must run first.
                locateExtremes(extremeDataTH);
                List<int[]> goodJumpHolders = extremeDataTH.goodJumpHolder;
                List<int[]> greatJumpHolders = extremeDataTH.greatJumpHolder;
                int sizeGoodJump = goodJumpHolders.Count; // total amount of good jumphs
                int sizeGreatJump = greatJumpHolders.Count; // total amount of great jumps
                int updowncounter = 1;

                // if there is an edge or number of edges with only one panel jumping over then locateExtremes()  returns a 2
                // This is to recognize that. This can cause anamolies so return to 1
                if (extremeDataTH.goodJumpCounter == 2 && sizeGoodJump == 2)
                {
                    sizeGoodJump = 1;
                }
                // Create deep copy of matrix as a class level variable
                Common.copyAry = JsonConvert.DeserializeObject<int[,]>(JsonConvert.SerializeObject(extremeDataTH.ary1));

                // Shuffle the order of the sequences
                Common.Shuffle<bool>(randomize);
                Common.Shuffle<int[]>(extremeDataTH.extremeHolder);

                List<int[]> extremeHolder = extremeDataTH.extremeHolder;
                int sizeEH = extremeHolder.Count; // size of the extreme holder count

                int numOGTries = 1;
                int strHldrlength = 0;
                int extremeCounter = 0;
                int sumswithskip = 0;
                int skipextremeg = 0;
                int currdiag = 0;
                int nextdiag = 0;
                int lastiDa2 = 0;
                int lastDirection = 0;
                int lastiDx2 = 0;
                int lastiDy2 = 0;
                int longgtrs1m2Copy = 0;
                int ycurr = 0;
                int xcurr = 0;
                int cutoff = 0;
                double scorecount = 0.0;

                // Finally start searching for a solution, first search all the good jump starts (edge panels with a jump away)
                Common.wheretonextskip = 0;
                Common.stringValue = 0;
                Common.lastD = 0;
                Common.lastDmatrix = new int[1, 7];
                Common.updownoverride = 0;
                Common.LRskip = 0;
                Common.lastDxpos = 0;
                Common.lastDypos = 0;

                // Each edge panel found is tried as a starting point. The board is reset from
                // copyAryx at the top of every try, so tries do not affect each other.
                for (int j = 0; j < extremeHolder.Count; j++)
                {
                    Common.copyAry = JsonConvert.DeserializeObject<int[,]>(JsonConvert.SerializeObject(copyAryx));
                    stringrep = 1;
                    updowncounter = 0;
                    Common.Shuffle<bool>(randomize);

                    // Start by placing all the good jump holders on the board and resetting variables
                    if (goodJumpHolders.Any())
                    {
                        for (int i = 0; i < goodJumpHolders.Count; i++)
                        {
                            // updowncounter is set to 0 just above and counts up with i, so it
                            // walks goodJumpHolders in order.
                            longgtrs1m2Copy = goodJumpHolders[updowncounter][1];
                            currdiag = goodJumpHolders[updowncounter][0];
                            Common.copyAry[currdiag, longgtrs1m2Copy] = 1;
                            updowncounter++;
                        }
                    }
                    Common.strHldrx = 0;
                    Common.strHldry = 0;
                    Common.xpos = extremeHolder[j][1];
                    Common.ypos = extremeHolder[j][0];
                    Common.lastDypos = 0;
                    Common.lastDxpos = 0;
                    Common.lastDsumAryCopy = 0;
                    Common.lastD = 0;
                    Common.sumAryCopy = skipextremecount;

                    
                    int jumpScore = 0;
                    int nextSkipsSum = 0;
                    int whatToFindCount = 0;
                    double subscore = 0.0;
                    int totalPanelCount = 0;
                    int yposCell = 0;
                    int xposCell = 0;
                    scorecount = 0;
                    subscore = 0;
                    // This second reset throws away the good-jump marks placed just above, so
                    // those marks never reach the string placement.
                    Common.copyAry = JsonConvert.DeserializeObject<int[,]>(JsonConvert.SerializeObject(copyAryx));

                    int[,] bigger1minywidth = new int[Common.copyAry.GetLength(0), Common.copyAry.GetLength(1)];
                    int innerjson = 0;
                    int innerary = 0;
                    // Start initial string placement
                    for (int i = 0; i < Common.stringNum; i++) // for each string
                    {
                        // Loops start at 1 and end one short of the bordered size. The last row
                        // and column of the zero ring are still visited but hold 0.
                        for (int x = 1; x < Common.copySizeAry[0]; x++)
                        {
                            for (int y = 1; y < Common.copySizeAry[1]; y++)
                            {
                                if (Common.copyAry[x, y] > 1)
                                {
                                    // Cells above 1 already belong to a placed string and are
                                    // shown to miniCode as -2, so it treats them as taken.
                                    bigger1minywidth[x, y] = -2;
                                }
                                else
                                {
                                    bigger1minywidth[x, y] = Common.copyAry[x, y];
                                }
                            }
                        }

                        int goalInt = 0;
                        if (randomize[i]) // check to ensure we givin a short or long string i.e (0, 1) is (Short, Long)
                        {
                            goalInt = strArray[0, 0];
                        }
                        else
                        {
                            goalInt = strArray[0, 1];
                        }

                        // Logic to determine if on last iteration, because we can determine what the last string should be
                        // Rather than searching in the mini algorithm.
                        if (i != 0)
                        {
                            int lastString;
                            if (randomize[i - 1])
                            {

                                lastString = strArray[0, 0];
                            }
                            else
                            {
                                lastString = strArray[0, 1];
                            }
                            // stringrep is the running sequence number where the next string
                            // starts: 1 plus the lengths of all earlier strings. For example,
                            // lengths 20 then 21 give starts at 1, 21 and 42.
                            stringrep = stringrep + lastString;
                        }

                        // Call the miniCode() method and update all the relevant variables
                        Tuple<int[,], int, int, int, double> LeafCodeMiniHolder = LeafCodeMini.miniCode(
                        goalInt,
                        stringrep,
                        bigger1minywidth,
                        goodJumpHolders,
                        greatJumpHolders,
                        extremeDataTH.goodJumpCounter,
                        innerjson,
                        innerary,
                        numPanels,
                        skiptoogood);

                        innerjson = LeafCodeMiniHolder.Item2;
                        bigger1minywidth = LeafCodeMiniHolder.Item1;
                        innerary = LeafCodeMiniHolder.Item3;
                        jumpScore = LeafCodeMiniHolder.Item4;
                        subscore = LeafCodeMiniHolder.Item5;

                        // Both counters at 0 means miniCode placed nothing, and the attempt from
                        // this start cell is dropped.
                        if (innerjson == 0 && innerary == 0) // if nothing found break
                        {
                            break;
                        }

                        whatToFindCount += jumpScore;
                        scorecount += subscore;

                        //update the original arry ary1 with the bigger1minywidth matrix updates
                        for (int x = 1; x < Common.copySizeAry[0]; x++)
                        {
                            for (int y = 1; y < Common.copySizeAry[1]; y++)
                            {
                                // Only free cells (1) are overwritten with the sequence numbers
                                // miniCode assigned, so earlier strings are never renumbered.
                                if (Common.copyAry[x, y] == 1 && bigger1minywidth[x, y] > 1)
                                {
                                    Common.copyAry[x, y] = bigger1minywidth[x, y];
                                }
                            }
                        }
                        updowncounter = 1; //reset the counter if above loop isnt broken out of
                        // nextSkipsSum is never changed from 0, so this branch runs only when
                        // randomize is empty.
                        if (nextSkipsSum == randomize.Length) //adding this may improve on directional angle
                        {
                            updowncounter = 0;
                        }
                        bool anygoodmoves = false;
                        for (int xval = 0; xval < Common.copyAry.GetLength(0); xval++)
                        {
                            for (int yval = 0; yval < Common.copyAry.GetLength(1); yval++)
                            {
                                if (Common.copyAry[xval, yval] == 1)
                                {
                                    anygoodmoves = true;
                                }
                            }
                        }
                        if (anygoodmoves == false)
                        {
                            updowncounter = 0;
                        }

                        // Another score checker
                        // If no good moves then update the final answer
                        if (updowncounter == 0)
                        {
                            sumAryCopy = Newtonsoft.Json.JsonConvert.DeserializeObject<int[,]>(
                            Newtonsoft.Json.JsonConvert.SerializeObject(Common.copyAry));
                            bestremainder = jumpScore;

                            // Candidates are compared by scorecount, where lower is better.
                            // weightedColorScore only records the jump score of the winner.
                            if (scorecount < lowestscorecount)
                            {
                                solution = Newtonsoft.Json.JsonConvert.DeserializeObject<int[,]>(
                                    Newtonsoft.Json.JsonConvert.SerializeObject(sumAryCopy));
                                weightedColorScore = whatToFindCount;
                                lowestscorecount = scorecount;
                                finJsonFinal = new int[Common.stringNum];
                                finalValx = Common.firstx;
                                finalValy = Common.firsty;

                                // The C# data algorithm does not use a type of Sequence of -1 and 1
                                // It uses actual string lengths for a easier time converting to JSON
                                // We have to resplace this Sequence with -1 and 1 right after our
                                // Algorithm has finished, but keep the type of Sequence the same from the input. 
                                for (int seqIndex = 0; seqIndex < randomize.Length; seqIndex++)
                                {
                                    // The lengths follow the randomize order used during
                                    // placement, so index i gives the length of the i-th string
                                    // placed.
                                    finJsonFinal[seqIndex] = (randomize[seqIndex]) ? strArray[0, 0] : strArray[0, 1];
                                }

                                // Diagnostic output.....
                                Console.WriteLine(string.Format("GoodAryUpdownSave: {0}", weightedColorScore));
                                Console.WriteLine(string.Format("BestSolutionScore: {0}", lowestscorecount));
                            }

                            // If not the first solution is good to output, breakout. Try the same
                            // search with another permutation.
                            break;
                        }
                    }
                }

                // If a possible solution is found and we've passed a number of iterations, breakout and 
                // Cancel the loops. 
                bool needsMoreSol = (weightedColorScore == int.MaxValue);
                // At least numOriginalTriesMax + 2 iterations run before an early stop, and only
                // once some solution exists.
                if (solution != null && iterOfAlgo > numOriginalTriesMax)//min iteror number
                {
                    break;
                }

                // Logic to find a solution, between the last few iterations. This will help us skip the last set of 
                // solutions no matter which length, 20 or 21 that was found
                if (iterOfAlgo == totalIter - 3 && needsMoreSol)
                {
                    skiptoogood = 1;
                    
                }
                else if (iterOfAlgo == totalIter - 2 && needsMoreSol)
                {
                    skiptoogood = 2;
                    
                }
            }

            // No more iterations. If we could not find a solution that is better than 
            // original, or there is no solution, throw the exception
            if (weightedColorScore == int.MaxValue && finalValue == int.MaxValue)
            {
                throw new Exception("No Solution Found");
                
            }
            // Without a layout from either routine there is nothing to return
            if (solution == null && originalSolution == null)
            {
                throw new Exception("No Solution Found");
                
            }

            // miniCode kept the first panel above every sequence number, so the 1 goes back
            // before the new layout is renumbered
            if (solution != null)
            {
                solution[finalValy, finalValx] = 1;
            }

            // If we finished and our best solution is better than the original, replace that solution
            if (lowestscorecount < finalValue)
            {
                // The C# data algorithm does not use a type of Sequence of -1 and 1
                // It uses actual string lengths for a easier time converting to JSON
                // We have to resplace this Sequence with -1 and 1 right after our
                // Algorithm has finished, but keep the type of Sequence the same from the input. 
                
                int[] finalDataOrdered = OrderStringsFromTopToBottom(solution, finJsonFinal);
                JsonData myn = new JsonData(solution, dataObj, finalDataOrdered, skipextremecount);
                returnString = JsonConvert.SerializeObject(myn);
                System.Console.Write(myn.Modify[0].ToString() + "," + myn.Modify[1].ToString() + "\n");
            }
            else
            {
                Console.WriteLine("Old solution used");
                // Rebuilds the lengths with all first-length strings before all second-length
                // strings, for the older routine's answer.
                int[] tmp = new int[strArray[1, 0] + strArray[1, 1]];
                for (int i = 0; i < tmp.Length; i++)
                {
                    tmp[i] = (i < strArray[1, 0]) ? strArray[0, 0] : strArray[0, 1];
                }
                // The lengths are ordered by the older routine's own layout, which is renumbered
                // to match
                MatrixData.Row[] oldRows = originalSolution.Rows;
                int[,] oldLayout = new int[oldRows.Length, oldRows[0].Panels.Length];
                for (int i = 0; i < oldRows.Length; i++)
                    for (int j = 0; j < oldRows[i].Panels.Length; j++)
                        oldLayout[i, j] = oldRows[i].Panels[j].Seq;
                int[] orderedLengths = OrderStringsFromTopToBottom(oldLayout, tmp);
                for (int i = 0; i < oldRows.Length; i++)
                    for (int j = 0; j < oldRows[i].Panels.Length; j++)
                        oldRows[i].Panels[j].Seq = oldLayout[i, j];
                originalSolution.Sequences = orderedLengths;
                returnString = JsonConvert.SerializeObject(originalSolution);
            }

            // Print out the final solution
            for (int i = 0; solution != null && i < solution.GetLength(0); i++)
            {
                for (int j = 0; j < solution.GetLength(1); j++)
                    Console.Write(solution[i, j].ToString() + ",");
                Console.Write("\n");
            }
            
            // Return the final JSON string
            return returnString;
        }


        /// <summary>
        /// Not in use anymore, but parse a CSV into an array directly. Old method to find solutions. 
        /// How it use to work, now deprecated. Sample CSVs are provided within the Stringer folder
        /// </summary>
        /// <param name="filePath">The file path of the CSV to parse</param>
        /// <returns></returns>
        private static int[,] parseCSV(String filePath)
        {
            string[] lines = File.ReadAllLines(filePath);
            int rows = lines.Length;
            // Each line must have at least as many comma-separated fields as the first line, and
            // every field must parse as an int.
            int cols = lines[0].Split(',').Length;

            int[,]  file_ary = new int[rows, cols];

            for (int rollingOuts = 0; rollingOuts < lines.Length; rollingOuts++)
            {
                string[] line = lines[rollingOuts].Split(',');
                for (int j = 0; j < cols; j++)
                {
                    file_ary[rollingOuts, j] = int.Parse(line[j]);
                    Console.Write(file_ary[rollingOuts, j]);
                }
                Console.Write("\n");
            }
            return file_ary;
        }

        /// <summary>
        /// Order the strings from top to bottom appropriatley. Our solution made
        /// no consideration to the 1's, thus we have to order the strings from top to bottom
        /// as string1 at top, string2 second top, string3 third top, etc. This first orders
        /// the strings so we can properly renumber them with the next set of methods below
        /// </summary>
        /// <param name="mat">The matrix solution from our algorithm without proper numbering</param>
        /// <param name="lengths">the lengths of the corresponding map of our solution</param>
        /// <returns>A new matrix of lengths where the index of the array corresponds to the string
        /// and what the value represents is the length of that specific string. Exmaple, [9, 10, 9]
        /// </returns>
        private static Int32[] OrderStringsFromTopToBottom(int[,] mat, int[] lengths)
        {
            // Renumbers mat in place and returns the lengths, reordered so index k is the k-th
            // string from the top.
            int[] newLengths = new int[lengths.Length];
            Dictionary<int[], int> newOrder = GenerateNewSequence(mat, lengths, newLengths);
            foreach(var key in newOrder.Keys)
            {
                var positions = key;
                int x = positions[0];
                int y = positions[1];
                var seq = newOrder[key];
                // Every cell in the returned map gets a new sequence number. Cells outside any
                // listed string keep their old value.
                mat[x,y] = seq;
            }


            return newLengths;
        }
        
        /// <summary>
        /// Builds the new sequence numbers for every panel, ordering the strings from top to bottom
        /// </summary>
        /// <param name="mat">The map of the solution</param>
        /// <param name="lengths">The lengths of each string from automation</param>
        /// <param name="newLengths">An empty array to store the order, to be filled in</param>
        /// <returns></returns>
        private static Dictionary<int[], int> GenerateNewSequence(int[,] mat, int[] lengths, int[]  newLengths)
        {
            // A map of the sequence number to the x and y position of the matrix
            Dictionary<int, int[]> oneD = new Dictionary<int, int[]>();

            // A multi-dimensional dictionary where the key is the x and y position of top string
            // and the value is that Strings index and length
            Dictionary<int[], int[]> dict = new Dictionary<int[], int[]>();

            // Map the matrix into a single array with x and y save in an array

            for (int i = 0; i < mat.GetLength(0); i++)
            {
                for (int j = 0; j < mat.GetLength(1); j++)
                {
                    if(mat[i, j] != 0)
                    {
                        int[] addArr = { i, j };
                        // Sequence numbers must be unique across the grid. A repeat makes
                        // Dictionary.Add throw ArgumentException.
                        oneD.Add(mat[i, j], addArr);
                    }
                }
            }

            int length = oneD.Count;
            int tracker = 1;
            int trackerIndex = 0;
            
            // Create a multi-dimensional array where the string start locations are mapped to the top y locations
            // and the corresponding string index and string length are mapped to it in an array.
            // Later, we shall create another array that maps that index array and we will compare y location, followed by x locations so we can sort from top to bottom
            // Then lastly create our 1D array that starts at 1 and follows to string num (19) that indentifies our new sequence.
            // This new array properlly identifies which order we should number the strings in, and we originally placed random sequences on our solution
            // which may have caused a few 1's to peek thur over the string above.
            for (int i = 1; i <= length; i++)
            {
                if (i == tracker)
                {
                    // oneD[i] throws if sequence number i is not on the grid, so numbering must be
                    // gapless from 1.
                    dict.Add(oneD[i], new[] { i, lengths[trackerIndex] });
                    // this adds  the next string we check for,
                    // adds (56, 9) because next string is 9 panels longs.
                    tracker += lengths[trackerIndex];
                    trackerIndex++;
                }
            }

            // Convert the Dictionary to a List so we can sort it. For some reason dictionaries are not sortable.
            // Go figure
            List<KeyValuePair<int[], int[]>> myList = new List<KeyValuePair<int[], int[]>>(dict);
            // Strings are sorted by the row of their first panel, then by its column. Which end of
            // a string comes first depends on how sequence numbers were assigned.
            myList.Sort(delegate (KeyValuePair<int[], int[]> x, KeyValuePair<int[], int[]> y)
                        
                        {
                            // Key[0] is the row and Key[1] is the column.
                            if (x.Key[0] == y.Key[0]) // compare Y position, then compare X position to sort from top to bottom
                                return x.Key[1].CompareTo(y.Key[1]);
                            else
                                return x.Key[0].CompareTo(y.Key[0]);
                                
                        });

            int newSeq = 1; // Current new sequence number to start with
            // Keys are the same int[] instances stored in oneD. The Dictionary compares arrays by
            // reference, so only those instances find their entries.
            Dictionary<int[], int> values = new Dictionary<int[], int>(); // Map key/value pairs and if read in order, will map the Xval and Yval to the sequence number
            int newIndex = 0;

            // This iterates over the sorted Dictionary and adds it to our 1D indicated array of what the new sequence number shouldbe.
            foreach (KeyValuePair<int[], int[]> keys in myList)
            {
                int[] searchAry = keys.Key;
                int[] oneDIndex = keys.Value;
                int startOfIndexIn1D = oneDIndex[0];
                int lengthOfString = oneDIndex[1];
                newLengths[newIndex] = lengthOfString;
                for (int i = 0; i < lengthOfString; i++)
                {
                    // Panels of a string must hold consecutive sequence numbers starting from its
                    // first panel, or this lookup throws.
                    int[] posAry = oneD[startOfIndexIn1D + i];
                    values.Add(posAry, newSeq);
                    newSeq++; // Incrememtn to the next sequence number
                }

                newIndex++;
            }

            // Return the dictionary that will be used to map back into our original solution
            // Where the key is the array with the X and Y position, and the value is the new
            // Sequence number to be used
            return values;
        }

       

        /// <summary>
        /// Find the extreme edge values within our solution set
        /// </summary>
        /// <param name="data">Extreme Data as a parameter only for easy passing of data</param>
        private static void locateExtremes(ExtremeData data)
        {
            int left = 0, 
                right = 0, 
                up = 0, 
                down = 0, 
                dim = 0,
                neighbourFlag = 0;

            // The bordered size is stored for the placement loops in run(), which read
            // Common.copySizeAry.
            Common.copySizeAry = new int[2] {data.ary1.GetLength(0), data.ary1.GetLength(1)};
            // This algorithm checks for panels to first acknowledge the bullets and then process them accordingly
            // The two variables below status checks for a 0 and 1
            // The y loop and x loop cycle through the shape/solution
            for (int i = 1; i < Common.copySizeAry[0] - 1; i++)
            {
                up = 0;
                down = 0;
                left = 0;
                right = 0;

                for (int j = 0; j < Common.copySizeAry[1]; j++)
                {
                    dim = data.ary1[i, j];
                    if (dim== 1)
                    {
                        up = data.ary1[i - 1, j];
                        down = data.ary1[i + 1, j];
                        left = data.ary1[i, j - 1];
                        // j = 0 or the last column only reaches this read when that cell holds 1.
                        // The zero ring guarantees it does not.
                        right = data.ary1[i, j + 1];

                        int totaldir = up + down + left + right;
                        // A panel with two or fewer panel neighbours counts as an edge, for
                        // example a corner or the end of a row.
                        if (totaldir <= 2)
                        {
                            // Create a new array here to store the X and Y value 
                            // of the panel on the edge while dynamically resizing
                            // The extreme holder
                            data.extremeHolder.Add(new int[2]);

                            // [x-holder][0] = current Ys, [x-holder][1] = current Xs
                            data.extremeHolder[data.extremeCounter][0] = i;
                            data.extremeHolder[data.extremeCounter][1] = j;
                            data.extremeCounter++;
                        }
                    }

                    //this portion of the code attempts to find jumps
                    if (dim == 0)
                    {
                        // The i == 0 and last-row cases never happen here, because the outer loop
                        // starts at 1 and stops one row short.
                        if (i == 0 && j == 0)
                            continue;
                        if (i == Common.copySizeAry[0] - 1 && j == Common.copySizeAry[1] - 1)
                        {
                            continue;
                        }

                        //make a list of exceptions for columns and rows outer edges
                        else if (i == 0 && neighbourFlag != 1 && j != Common.copySizeAry[1] - 1)
                        {
                            up = 0;
                            down = data.ary1[i + 1, j];
                            left = data.ary1[i, j - 1];
                            right = data.ary1[i, j + 1];
                        }
                        else if (j == 0 && neighbourFlag != 1 && i != Common.copySizeAry[0] - 1)
                        {
                            up = data.ary1[i - 1, j];
                            down = data.ary1[i + 1, j];
                            left = 0;
                            right = data.ary1[i, j + 1];
                        }
                        else if (i == Common.copySizeAry[0] - 1 && neighbourFlag != 1)
                        {
                            if (j == 0)
                            {
                                continue;
                            }
                            up = data.ary1[i - 1, j];
                            down = 0;
                            left = data.ary1[i, j - 1];
                            right = data.ary1[i, j + 1];
                        }
                        else if (j == Common.copySizeAry[1] - 1 && neighbourFlag != 1)
                        {
                            up = data.ary1[i - 1, j];
                            down = data.ary1[i + 1, j];
                            left = data.ary1[i, j - 1];
                            right = 0;
                        }

                        else if (neighbourFlag != 1)
                        {
                            up = data.ary1[i - 1, j];
                            down = data.ary1[i + 1, j];
                            left = data.ary1[i, j - 1];
                            right = data.ary1[i, j + 1];
                        }

                        int totaldir = up + down + left + right;
                        // neighbourFlag is only ever 0, so the neighbour branches above always
                        // run.
                        neighbourFlag = 0;
                        // An empty cell with panels on all four sides is listed as a one-cell gap
                        // a string can step over.
                        if (totaldir == 4) // jump of 1 found, empty cell
                        {
                            // Like before, add a new array or resize if a new
                            // jump length is found. Adds any jump length information
                            // to the generic list
                            data.greatJumpHolder.Add(new int[2]);

                            // [x-holder][0] = current Ys, [x-holder][1] = current Xs
                            data.greatJumpHolder[data.greatJumpCounter][0] = i;
                            data.greatJumpHolder[data.greatJumpCounter][1] = j;
                            data.greatJumpCounter++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Simple structure for extreme variables
        /// </summary>
        public struct ExtremeData
        {
            /// <summary>
            /// Constructor for the structure
            /// </summary>
            /// <param name="ary1">The matrix map of the solution</param>
            public ExtremeData(int[,] ary1)
            {
                this.ary1 = ary1;
                extremeHolder = new List<int[]>();
                goodJumpHolder = new List<int[]>();
                greatJumpHolder = new List<int[]>();
                goodJumpCounter = 0;
                greatJumpCounter = 0;
                extremeCounter = 0;
            }

            /// <summary>
            /// Map Solution data
            /// In index format 
            /// </summary>
            public int[,] ary1 { get; }

            /// <summary>
            /// List of extreme edge indices 
            /// </summary>
            public List<int[]> extremeHolder { get; set; }

            /// <summary>
            /// List containing the beginning inros x and y values 
            /// for jump start inside the solution
            /// </summary>
            public List<int[]> goodJumpHolder { get; set; }

            /// <summary>
            /// The start location of the great jumps means empty cell
            /// </summary>
            public List<int[]> greatJumpHolder { get; set; }

            /// <summary>
            /// Number of good jumps for this solution
            /// </summary>
            public int goodJumpCounter { get; set; }

            /// <summary>
            /// Number of great jumps for this solution mean empty cell
            /// </summary>
            public int greatJumpCounter { get; set; }

            /// <summary>
            /// Amount of extremee cells in this solution
            /// </summary>
            public int extremeCounter { get; set; }
        }


        /// <summary>
        /// Base structure for JSON that is easily parsable
        /// with the serialzier/deserializer
        /// </summary>
        public class MatrixData
        {
            /// <summary>
            /// The name of the module
            /// </summary>
            public string Dwgname { get; set; }

            /// <summary>
            /// An Integer matrix of the Sequences of the strings,
            /// e.g [20, 21]
            /// Where the index corresponds to the amount of strings that are
            /// of that length. 
            /// </summary>
            public int[] Sequences { get; set; }

            /// <summary>
            /// The array of Rows, which are a collection of arrays
            /// of panels in the solution
            /// </summary>
            public Row[] Rows { get; set; }

            /// <summary>
            /// JSON constructor for Deserlaization and serlalization
            /// From JSON to object and CSV to Object or JSON
            /// </summary>
            /// <param name="Dwgname">Name of the module</param>
            /// <param name="Sequences">The matrix of the solution</param>
            /// <param name="Rows">A single array of panels from a row of the solution</param>
            [JsonConstructor]
            public MatrixData(string Dwgname, int[] Sequences, Row[] Rows)
            {
                this.Dwgname = Dwgname;
                this.Sequences = Sequences;
                this.Rows = Rows;
            }

            /// <summary>
            /// Contructor for debug mode where CSV object matix is turned
            /// Into a JSON object with default parameters
            /// </summary>
            /// <param name="Dwgname">Name of module</param>
            /// <param name="Sequences">Sequence of strings length</param>
            /// <param name="data">CSV matrix</param>
            public MatrixData(string Dwgname, int[] Sequences, int[,] data)
            {
                this.Dwgname = Dwgname;
                this.Sequences = Sequences;
                this.Rows = new Row[data.GetLength(0)];
                for (int i = 0; i < data.GetLength(0); i++)
                {
                    Panel[] panels = new Panel[data.GetLength(1)];
                    for (int j = 0; j < data.GetLength(1); j++)
                    {
                        panels[j] = new Panel(data[i, j], "", 0);
                    }
                    this.Rows[i] = new Row(panels);
                }
            }

            /// <summary>
            /// To string method for data for console output and debugging
            /// </summary>
            /// <returns>string representation of the data object</returns>
            public override string ToString()
            {
                string dataString = "";
                dataString += "Sequences: " + this.Sequences[0].ToString() + '\n';
                foreach (Row row in this.Rows)
                {
                    foreach (Panel panel in row.Panels)
                    {
                        dataString += panel.Code.ToString() + ",";
                    }
                    dataString += '\n';
                }
                return dataString;
            }

            /// <summary>
            /// Simple structure for for Row array of Panels
            /// </summary>
            public class Row
            {
                /// <summary>
                /// Simple array of panels object in a single row
                /// </summary>
                public Panel[] Panels { get; set; }

                /// <summary>
                /// Simple constructor to set the array of Panels
                /// </summary>
                /// <param name="panels"></param>
                public Row(Panel[] panels)
                {
                    this.Panels = panels;
                }
            }


            /// <summary>
            /// Simple structure for a single Panel object 
            /// for it's Serlalization and Deserlalization parsing
            /// </summary>
            public class Panel
            {
                /// <summary>
                /// Existence code of the of this panel,
                /// 0 - does not exist and there is an empty inside the solution
                /// 1 - is exists and is counted towards the number of panels 
                /// and modules as well as the string lengths
                /// </summary>
                public int Code { get; set; }

                /// <summary>
                /// The ID of this panel, preserved from the inputted JSON
                /// and DXF directly before it comes in
                /// </summary>
                public string Id { get; set; }

                /// <summary>
                /// The Sequence number of this panel, if it exists then it has
                /// a number of it's corresponding sequence, this suggests which string the panel
                /// is in.
                /// 
                /// 0 - means it is an } empty cell
                /// (-1, 1) - The string sequences it is part of
                /// (0-n) where n is the total amount of strings installed in this module
                /// </summary>
                public int Seq { get; set; }

                /// <summary>
                /// Default constructor for this class
                /// </summary>
                /// <param name="code">The existence code of the panel</param>
                /// <param name="id">The ID of this panel</param>
                /// <param name="seq">The sequence number and which string it is in, if it's in one</param>
                public Panel(int code, string id, int seq)
                {
                    this.Code = code;
                    this.Id = id;
                    this.Seq = seq;
                }
            }
        }

        /// <summary>
        /// A simple structure for JsonData, used for parilng
        /// serlization and deserilzation from the input JSON
        /// 
        /// Input JSON --> C# objects --> new values --> back to JSON
        /// </summary>
        public class JsonData
        {
            /// <summary>
            /// Deserialized input JSON
            /// The character equivalent of the module layout shape
            /// </summary>
            public string Dwgname { get; set; }

            /// <summary>
            /// The string sequences are found within this array 
            /// It has a suggestion for grouping the strings accordignley
            /// as you pass each panel in the corresponding instance 
            /// and according to the Panel Left to Right ordering
            /// 
            ///  [-1, -1, -1, 1, 1, -1, 1]
            ///  [-1, -1, 1, 0, 1, 1, 1]
            ///  [-1, 1, 0, 0, 0, 1, 0]
            ///  [-1, 1, 0, 0, 0, 1, 0]
            ///  [-1, -1, 1, 0, 1, 1, 1]
            ///  [-1, -1, -1, 1, 1, -1, 1]
            /// 
            /// The array of Sequences is to be passed in panel by panel 
            /// as a grouping suggestion for the strings, 
            /// where <wbr /> 0 is for an empty location ,
            /// -1 is for short strings and <br /> 1 is for long strings.
            /// The amount of -1's and 1's should be equal to the amount of strings,
            /// for example, five short strings and six long strings means there should be five -1's and
            /// six 1's. And the length of the arry should equal to the number of panels.
            /// </summary>
            public int[] Sequences { get; set; }

            /// <summary>
            /// The array of Rows, which are arrays of Panel objects
            /// </summary>
            public Row[] Rows { get; set; }

            /// <summary>
            /// How many additional panels can fit into a single string plus
            /// how many more extra panels fit into the last string
            ///  
            /// If the algorithm detects there are more than one panel left over when
            /// trying to fit into two separate lengths,
            /// we can array that to the corresponding instance
            /// There must use the formula:
            /// ( LongString - (numPanelsFinal % LongString), numPanelsFinal % LongString )
            /// We can not determine how many panels should be in the first
            /// and second string with a lot inaccuraccies, so 
            /// we must break up this task to be handled separately.
            /// 
            /// numPanelsFinal is the total array sum of our fianl solution
            /// </summary>
            public int[] Modify { get; set; }

            /// <summary>
            /// The constructor of this JSON object where we pass in our fianl
            /// solution, our orginal JSON as an object, the ordered string lenaghts,
            /// and the total number of panels in our final solution
            /// </summary>
            /// <param name="solAry">The character equivalent of the module layout shape without string sequence suggestion</param>
            /// <param name="data">Deserialized input JSON</param>
            /// <param name="stringLengths">The ordered string sequence suggestion</param>
            /// <param name="totalPanels">The total number of panels in our solution</param>
            public JsonData(int[,] solAry, MatrixData data, int[] stringLengths, int totalPanels)
            {
                this.Dwgname = data.Dwgname;
                this.Sequences = stringLengths;
                // Drops the zero ring, so the output rows match the input rows and Id lookups line
                // up at [i-1, j-1].
                this.Rows = new Row[solAry.GetLength(0) - 2];
                this.Modify = new int[2];
                for (int i = 1; i < solAry.GetLength(0) - 1; i++)
                {
                    Panel[] panels = new Panel[solAry.GetLength(1) - 2];
                    for (int j = 1; j < solAry.GetLength(1) - 1; j++)
                    {
                        // Any nonzero cell becomes Code 1, and Seq keeps the sequence number from
                        // the renumbered solution.
                        int code = solAry[i, j] == 0 ? 0 : 1;
                        string id = data.Rows[i - 1].Panels[j - 1].Id;
                        int seq = solAry[i, j];

                        Panel panel = new Panel(code, id, seq);
                        panels[j - 1] = panel;
                    }
                    this.Rows[i - 1] = new Row(panels);
                }

                // Automation for calculating the modifcation available
                int total = totalPanels % Common.numPanels;
                this.Modify[0] = Common.numPanels - total;
                this.Modify[1] = total;
            }
           
            /// <summary>
            /// ToString method used for debugging and stdout print
            /// </summary>
            /// <returns>Returns the string representation where each row is on
            /// A new line and columns are inside the instance</returns>
            public override string ToString()
            {
                string dataString = "";
                dataString += "Sequences: " + this.Sequences[0].ToString() + '\n';
                foreach (Row row in this.Rows)
                {
                    foreach (Panel panel in row.Panels)
                    {
                        dataString += panel.Code.ToString() + ",";
                    }
                    dataString += '\n';
                }
                return dataString;
            }

            /// <summary>
            /// Simple structure for a row inside a module
            /// that is a collection of panels inside the solution
            /// </summary>
            public class Row
            {
                /// <summary>
                /// The array of panels inside a single row
                /// Contains all the ols data, the ID corresponding to
                /// The stdin DXF file ID, the sequence and the 
                /// existence code of the panel itself
                /// </summary>
                public Panel[] Panels { get; set; }

                /// <summary>
                /// A constructor of the row set which creates a single row
                /// into an arary of Panel which contain all the data that 
                /// is needed to print out as the serialized JSON
                /// </summary>
                /// <param name="panels"></param>
                public Row(Panel[] panels)
                {
                    this.Panels = panels;
                }
            }

            /// <summary>
            /// A simple structure for a panel, for JSON parsing
            /// and Object conversion
            /// </summary>
            public class Panel
            {
                /// <summary>
                /// The the existence code of the panel 
                /// After the algorithm makes a solution, the solution
                /// not used to make the sequences, IDs, or restore data
                /// It is simply used for the authority to check for the
                /// Location of the panels inside the module without
                /// The information from the Sequences that it belongs to
                /// </summary>
                public int Code { get; set; }

                /// <summary>
                /// The unique ID of this panel inside the module
                /// </summary>
                public string Id { get; set; }

                /// <summary>
                /// What string is it in already inside solution
                /// </summary>
                public int Seq { get; set; }

                /// <summary>
                /// Constructor for a panel for simple serlization 
                /// and deserilaztion from the JSON input
                /// </summary>
                /// <param name="code">Existence code of panel inside solution</param>
                /// <param name="id">Unique Id of each panel</param>
                /// <param name="seq">What string it is in, if not an empty cell</param>
                public Panel(int code, string id, int seq)
                {
                    this.Code = code;
                    this.Id = id;
                    this.Seq = seq;
                }
            }
        }
    }
}
