using System.Linq;

namespace Stringer
{
    public class DiagChecker
    {
        public static void diagChecker(int[,] copyAry)
        {
            // The four diagonal neighbours are read. Common.xpos and Common.ypos must be inner
            // cells of the bordered grid, or these indexes go out of range.
            int lastxpos = Common.xpos - 1; //1 panels to the left
            int futurexpos = Common.xpos + 1;//1 panel initially to the right next to Startxpos
            int lastypos = Common.ypos - 1; //1 panel up from current ypos 
            int futureypos = Common.ypos + 1;//1 panel down from current ypos               

            lastypos = Common.ypos - 1; //1 panel up from current ypos 
            futureypos = Common.ypos + 1;//1 panel down from current ypos   

            lastxpos = Common.xpos - 1; //1 panel to the left
            futurexpos = Common.xpos + 1;//1 panel initially to the right next to Startxpos

            // The checks are not exclusive. When several diagonals hold 1, the last match in the
            // order up-left, up-right, down-left, down-right sets the cursor.
            if (copyAry[lastypos, lastxpos] == 1)
             {
                Common.ypos = lastypos;
                Common.xpos = lastxpos;
             }
            if (copyAry[lastypos, futurexpos] == 1)
            {
                Common.ypos = lastypos;
                Common.xpos = futurexpos;
            }
            if (copyAry[futureypos, lastxpos] == 1)
            {
                Common.ypos = futureypos;
                Common.xpos = lastxpos;
            }
            if (copyAry[futureypos, futurexpos] == 1)
            {
                Common.ypos = futureypos;
                Common.xpos = futurexpos;
            }
        }


    }
}
