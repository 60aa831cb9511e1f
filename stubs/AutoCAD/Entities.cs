// Stand-in of AutoCAD's entities (Autodesk.AutoCAD.DatabaseServices): the geometry the plug-in
// reads and draws, with the extents of polylines and block references.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint { MiddleCenter = 5 }

    public enum HatchPatternType { PreDefined = 1 }

    public enum HatchLoopTypes { Default = 0 }

    public struct Extents3d
    {
        bool mValid;

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        public void AddPoint(Point3d p)
        {
            MinPoint = mValid ? new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z)) : p;
            MaxPoint = mValid ? new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z)) : p;
            mValid = true;
        }

        public void AddExtents(Extents3d src)
        {
            if (src.mValid)
            {
                AddPoint(src.MinPoint);
                AddPoint(src.MaxPoint);
            }
        }
    }

    public abstract class Entity : DBObject
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public ObjectId LayerId { get; set; }

        /// <summary>Colour by layer; the layer is the current one when the entity is appended.</summary>
        public void SetDatabaseDefaults() => Color = Color.FromColorIndex(ColorMethod.ByLayer, 256);

        public virtual Extents3d GeometricExtents => throw new InvalidOperationException("eInvalidExtents");
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1.0, 1.0, 1.0);
        public ObjectId BlockTableRecord { get; }

        /// <summary>Block space to the drawing: scale, then rotate, then move to Position.</summary>
        public Matrix3d BlockTransform => new Matrix3d(Position, Rotation, ScaleFactors);

        /// <summary>The corners of the block's entities' extents, taken through BlockTransform.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                var extents = new Extents3d();
                var block = (BlockTableRecord)BlockTableRecord.mObject;
                foreach (ObjectId id in block)
                {
                    Extents3d e = ((Entity)id.mObject).GeometricExtents;
                    foreach (double x in new[] { e.MinPoint.X, e.MaxPoint.X })
                    {
                        foreach (double y in new[] { e.MinPoint.Y, e.MaxPoint.Y })
                        {
                            extents.AddPoint(new Point3d(x, y, e.MinPoint.Z).TransformBy(BlockTransform));
                        }
                    }
                }
                return extents;
            }
        }
    }

    public class Polyline : Entity
    {
        readonly List<Point2d> mVertices = new List<Point2d>();

        public bool Closed { get; set; }
        public int NumberOfVertices => mVertices.Count;

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            mVertices.Insert(index, pt);
        }

        public Point2d GetPoint2dAt(int index) => mVertices[index];

        public override Extents3d GeometricExtents
        {
            get
            {
                var extents = new Extents3d();
                mVertices.ForEach(v => extents.AddPoint(new Point3d(v.X, v.Y, 0.0)));
                return extents;
            }
        }
    }

    public class Circle : Entity
    {
        public Circle(Point3d center, Vector3d normal, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Point3d Center { get; set; }
        public double Radius { get; set; }
    }

    public class Hatch : Entity
    {
        public Vector3d Normal { get; set; }
        public bool Associative { get; set; }
        public string PatternName { get; private set; }
        public int NumberOfLoops { get; private set; }

        public void SetHatchPattern(HatchPatternType patType, string patName) => PatternName = patName;

        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds) => NumberOfLoops++;
    }

    public class MText : Entity
    {
        public string Contents { get; set; }
        public Point3d Location { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; }
        public double TextHeight { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public bool BackgroundFill { get; set; }
        public bool UseBackgroundColor { get; set; }
        public ObjectId TextStyleId { get; set; }
    }
}
