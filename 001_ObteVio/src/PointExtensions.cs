/*
 * Point helpers: Polar offsets a 2D point along an angle, as2d drops Z, and as3d sets Z to 0.
 */
using System;
using Autodesk.AutoCAD.Geometry;

namespace ObteVio
{
    public static class PointExtensions
    {
        /// <summary>The point distance away from pt at angle (radians).</summary>
        public static Point2d Polar(Point2d pt, double angle, double distance)
        {
            // For example Polar((1, 1), π/2, 2) gives (1, 3), less a rounding error in the cosine.
            return new Point2d(pt.X + distance * Math.Cos(angle), pt.Y + distance * Math.Sin(angle));
        }

        public static Point2d as2d(this Point3d pt)
        {
            return new Point2d(pt.X, pt.Y);
        }

        public static Point3d as3d(this Point2d pt)
        {
            return new Point3d(pt.X, pt.Y, 0.0);
        }
    }
}
