// Stand-in of AutoCAD's Autodesk.AutoCAD.Geometry: the points, vectors and transforms the plug-in uses.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public override string ToString() => FormattableString.Invariant($"({X:0.####},{Y:0.####})");
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public override string ToString() => FormattableString.Invariant($"({X:0.####},{Y:0.####},{Z:0.####})");
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct Scale3d
    {
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>An affine transform in the plane of the drawing: scale, then rotate about Z, then move.</summary>
    public struct Matrix3d
    {
        readonly double mScaleX, mScaleY, mScaleZ, mAngle;
        readonly Point3d mOrigin;

        internal Matrix3d(Point3d origin, double angle, Scale3d scale)
        {
            mOrigin = origin;
            mAngle = angle;
            mScaleX = scale.X;
            mScaleY = scale.Y;
            mScaleZ = scale.Z;
        }

        internal Point3d Apply(Point3d p)
        {
            double x = p.X * mScaleX, y = p.Y * mScaleY;
            double cos = Math.Cos(mAngle), sin = Math.Sin(mAngle);
            return new Point3d(mOrigin.X + x * cos - y * sin, mOrigin.Y + x * sin + y * cos, mOrigin.Z + p.Z * mScaleZ);
        }
    }

    public class LineSegment2d
    {
        public LineSegment2d(Point2d start, Point2d end) { StartPoint = start; EndPoint = end; }
        public Point2d StartPoint { get; }
        public Point2d EndPoint { get; }

        /// <summary>The point where the two segments cross, or null when they don't.</summary>
        public Point2d[] IntersectWith(LineSegment2d other)
        {
            double dx1 = EndPoint.X - StartPoint.X, dy1 = EndPoint.Y - StartPoint.Y;
            double dx2 = other.EndPoint.X - other.StartPoint.X, dy2 = other.EndPoint.Y - other.StartPoint.Y;
            double denominator = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(denominator) < 1e-12)
            {
                return null;
            }
            double ox = other.StartPoint.X - StartPoint.X, oy = other.StartPoint.Y - StartPoint.Y;
            double t = (ox * dy2 - oy * dx2) / denominator;
            double u = (ox * dy1 - oy * dx1) / denominator;
            if (t < -1e-12 || t > 1 + 1e-12 || u < -1e-12 || u > 1 + 1e-12)
            {
                return null;
            }
            return new[] { new Point2d(StartPoint.X + t * dx1, StartPoint.Y + t * dy1) };
        }
    }
}
