using System;
using System.Collections.Generic;

namespace Stringer
{
    /// <summary>
    /// Lays a single string on the panel grid for LEAFCode.run()
    /// </summary>
    public class LeafCodeMini
    {
        /// <summary>
        /// Lays one string of goalInt panels, numbered stringrep, stringrep + 1, ... in wiring
        /// order, from the cursor Common.ypos / Common.xpos, or from the next free panel when
        /// that cell is taken. The grid is bordered with zeros: 0 no panel, 1 a free panel,
        /// -2 a panel of an earlier string.
        /// </summary>
        /// <param name="goalInt">The length of this string</param>
        /// <param name="stringrep">The sequence number of the string's first panel</param>
        /// <param name="grid">The bordered grid, numbered in place</param>
        /// <param name="goodJumpHolders">Not used by the walk</param>
        /// <param name="greatJumpHolders">The one-cell gaps a string can step over</param>
        /// <param name="goodJumpCounter">Not used by the walk</param>
        /// <param name="innerjson">Raised by the panels numbered here</param>
        /// <param name="innerary">Raised by one when the string is complete</param>
        /// <param name="numPanels">The number of panels in the whole grid</param>
        /// <param name="skiptoogood">Not used by the walk</param>
        /// <returns>The grid, innerjson, innerary, the number of steps that were not to a
        /// neighbouring panel, and the string's extra wire in cells (0 when every step is to an
        /// orthogonal neighbour)</returns>
        public static Tuple<int[,], int, int, int, double> miniCode(
            int goalInt,
            int stringrep,
            int[,] grid,
            List<int[]> goodJumpHolders,
            List<int[]> greatJumpHolders,
            int goodJumpCounter,
            int innerjson,
            int innerary,
            int numPanels,
            int skiptoogood)
        {
            int placed = 0;
            int jumpScore = 0;
            double subscore = 0.0;
            bool found = grid[Common.ypos, Common.xpos] == 1 || nextPanel(grid, greatJumpHolders, numPanels);
            while (found)
            {
                if (stringrep + placed == 1)
                {
                    // Panel 1 is kept above every sequence number so that run() does not take it
                    // for a free panel; run() writes the 1 back at [firsty, firstx].
                    grid[Common.ypos, Common.xpos] = numPanels + 1;
                    Common.firsty = Common.ypos;
                    Common.firstx = Common.xpos;
                }
                else
                {
                    grid[Common.ypos, Common.xpos] = stringrep + placed;
                }
                placed++;
                if (placed >= goalInt)
                {
                    break;
                }

                int lastypos = Common.ypos;
                int lastxpos = Common.xpos;
                found = nextPanel(grid, greatJumpHolders, numPanels);
                if (found)
                {
                    int dy = Common.ypos - lastypos;
                    int dx = Common.xpos - lastxpos;
                    if (Math.Max(Math.Abs(dy), Math.Abs(dx)) > 1)
                    {
                        jumpScore++;
                    }
                    subscore += Math.Sqrt(dy * dy + dx * dx) - 1.0;
                }
            }

            innerjson += placed;
            if (placed == goalInt)
            {
                innerary++;
            }
            return Tuple.Create(grid, innerjson, innerary, jumpScore, subscore);
        }

        /// <summary>
        /// Moves the cursor to the next free panel. Returns false when no panel is free.
        /// </summary>
        private static bool nextPanel(int[,] grid, List<int[]> greatJumpHolders, int numPanels)
        {
            int ypos = Common.ypos;
            int xpos = Common.xpos;

            // Keep along the row: Common.LRskip 0 runs right, 1 runs left
            int dx = (Common.LRskip == 0) ? 1 : -1;
            if (grid[ypos, xpos + dx] == 1)
            {
                Common.xpos += dx;
                return true;
            }
            if (grid[ypos, xpos - dx] == 1)
            {
                Common.xpos -= dx;
                Common.LRskip = 1 - Common.LRskip;
                return true;
            }

            // At the row's end turn up or down, the way of the last turn first, and run back
            int dy = (Common.wheretonextskip == 1) ? -1 : 1;
            for (int turn = 0; turn < 2; turn++, dy = -dy)
            {
                if (grid[ypos + dy, xpos] == 1)
                {
                    Common.ypos += dy;
                    Common.wheretonextskip = (dy < 0) ? 1 : 2;
                    Common.LRskip = 1 - Common.LRskip;
                    return true;
                }
            }

            DiagChecker.diagChecker(grid);
            if (Common.ypos != ypos || Common.xpos != xpos)
            {
                return true;
            }

            // Step over a one-cell gap next to the cursor
            foreach (int[] gap in greatJumpHolders)
            {
                int gy = gap[0] - ypos;
                int gx = gap[1] - xpos;
                if (Math.Abs(gy) + Math.Abs(gx) == 1 && grid[gap[0] + gy, gap[1] + gx] == 1)
                {
                    Common.ypos = gap[0] + gy;
                    Common.xpos = gap[1] + gx;
                    return true;
                }
            }

            int[] sizeAry = { grid.GetLength(0), grid.GetLength(1) };
            DeadEndChecker.deadendChecker(sizeAry, numPanels, new List<int[]>(), 0, Common.numPanels, grid, 0,
                sizeAry, Common.sumAryCopy, 0, Common.a, Common.wheretonextskip);
            if (grid[Common.ypos, Common.xpos] == 1)
            {
                return true;
            }

            // Else the nearest free panel
            int nearest = int.MaxValue;
            for (int i = 0; i < sizeAry[0]; i++)
            {
                for (int j = 0; j < sizeAry[1]; j++)
                {
                    int distance = (i - ypos) * (i - ypos) + (j - xpos) * (j - xpos);
                    if (grid[i, j] == 1 && distance < nearest)
                    {
                        nearest = distance;
                        Common.ypos = i;
                        Common.xpos = j;
                    }
                }
            }
            return nearest != int.MaxValue;
        }
    }
}
