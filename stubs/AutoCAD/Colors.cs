// Stand-in of AutoCAD's Autodesk.AutoCAD.Colors: colours by index, by block and by layer.
namespace Autodesk.AutoCAD.Colors
{
    /// <summary>
    /// AutoCAD's ColorMethod also has ByColor, ByPen, Foreground and None; here only three methods
    /// exist.
    /// </summary>
    public enum ColorMethod { ByBlock, ByLayer, ByAci }

    public class Color
    {
        Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            switch (colorMethod)
            {
                case ColorMethod.ByBlock: return new Color(colorMethod, 0);
                case ColorMethod.ByLayer: return new Color(colorMethod, 256);
                default: return new Color(colorMethod, colorIndex);
            }
        }

        public override string ToString()
        {
            switch (ColorMethod)
            {
                case ColorMethod.ByBlock: return "BYBLOCK";
                case ColorMethod.ByLayer: return "BYLAYER";
                default: return ColorIndex.ToString();
            }
        }
    }
}
