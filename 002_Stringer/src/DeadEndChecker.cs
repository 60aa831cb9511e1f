using System.Collections.Generic;
using System.Linq;

namespace Stringer
{
    public class DeadEndChecker
    {
        /// <summary>
        /// Only wheretonextskip values 1 and 2 run the neighbour checks. Every other value falls
        /// through to the final increment of sumAryCopy. sumAryCopy is passed by value, so every
        /// increment stays local and the caller sees only the change to Common.xpos and
        /// Common.ypos.
        /// </summary>
        public static void deadendChecker(
            int[] sizeAry,
            int totalPanels,
            List<int[]> extremeHolder,
            int sizeEH,
            int numPanels,
            int[,] copyAry,
            int extremeCounter,
            int[] copysizeAry,
            int sumAryCopy,
            int randomV,
            int a,
            int wheretonextskip)
        {
            int sum1sinaroundStartxpos = 0;
            int sum1sinaroundcurxpos = 0;
            int pathTocheck = 0;
            if (wheretonextskip == 1 || wheretonextskip == 2) //up or down
            {
                int lastxpos = Common.xpos - 1; //1 panels to the left
                int futurexpos = Common.xpos + 1;//1 panel initially to the right next to Startxpos
                int lastypos = Common.ypos - 1; //1 panel up from current ypos 
                int futureypos = Common.ypos + 1;//1 panel down from current ypos 
                // The value is 0 exactly when a is a whole multiple of numPanels, for example a =
                // 40 with numPanels = 20. A numPanels of 0 throws DivideByZeroException.
                int strHldrcorner = a % numPanels;


                //below are corner cases for up down matrix going towards the left or right NOT top to bottom
                //same for folds 
                extremeCounter = 1; //this prevents any skipping or NO SKIPPING. My code keeps things simple by preventings skips
                // Common.xpos and Common.ypos must be inner cells of the bordered grid, otherwise
                // these ±1 lookups go out of range.
                if (copyAry[Common.ypos, futurexpos] == 1) { return; }
                if (copyAry[Common.ypos, lastxpos] == 1) { return; }
                if (copyAry[lastypos, Common.xpos] == 1) { return; }
                if (copyAry[futureypos, Common.xpos] == 1) { return; }

                if (strHldrcorner == 0) //checks the strHldrcorner of modulo operator if one can be made, if so then make that shape
                {
                    // Returns before the scan when a == totalPanels, so the last panel of the
                    // layout never moves the cursor.
                    if (a == totalPanels)
                    {
                        return;
                    }
                    // This scan also reads i-1 and j+1 for every cell that holds 1, so a 1 on row
                    // 0, column 0 or the last row or column would throw. The zero border in
                    // copyAry is required.
                    for (int i = 0; i < sizeAry[0]; i++)
                    {
                        for (int j = 0; j < sizeAry[1]; j++)
                        {
                            int tempElement = copyAry[i, j];
                            if (tempElement == 1)
                            {
                                // The count starts again for every 1 the scan meets
                                sum1sinaroundcurxpos = 0;
                                int up = copyAry[i - 1, j];
                                int down = copyAry[i + 1, j];
                                int left = copyAry[i, j - 1];
                                int right = copyAry[i, j + 1];

                                if (up != 1)
                                    sum1sinaroundcurxpos++;
                                if (down != 1)
                                    sum1sinaroundcurxpos++;
                                if (left != 1)
                                    sum1sinaroundcurxpos++;
                                if (right != 1)
                                    sum1sinaroundcurxpos++;
                                //Open bottom
                                if (sum1sinaroundcurxpos == 3)
                                {
                                    Common.xpos = j;
                                    Common.ypos = i;
                                    sumAryCopy++;
                                    return;
                                }
                                else if (sum1sinaroundcurxpos == 2) //corner case open corner on top corner either right or left top or bottom
                                {
                                    Common.xpos = j;
                                    Common.ypos = i;
                                    sumAryCopy++;
                                    return;
                                }
                                else
                                {
                                    // Falls back to the first listed edge cell that is still 1.
                                    // The list is shuffled by the caller, so which cell wins
                                    // varies from run to run.
                                    for (int k = 0; k < sizeEH; k++)
                                    {

                                        Common.xpos = extremeHolder[k][1];
                                        Common.ypos = extremeHolder[k][0];
                                        if (copyAry[Common.ypos, Common.xpos] == 1)
                                        {
                                            sumAryCopy++;
                                            return;
                                        }
                                        else
                                            continue;
                                    }
                                }
                            }

                        }

                    }
                }
                else
                {
                    return;
                }

            }
            sumAryCopy++;
        }
    }
}
