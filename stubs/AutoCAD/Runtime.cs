// Stand-in of AutoCAD's Autodesk.AutoCAD.Runtime: the command attribute and distances in decimal units.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public enum DistanceUnitFormat { Current }

    public static class Converter
    {
        /// <summary>Decimal units; a precision of -1 takes the drawing's default of 4 places.</summary>
        public static string DistanceToString(double value, DistanceUnitFormat format, int precision)
        {
            return value.ToString("F" + (precision < 0 ? 4 : precision), CultureInfo.InvariantCulture);
        }

        /// <summary>Throws when the text is no number.</summary>
        public static double StringToDistance(string value, DistanceUnitFormat format)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
