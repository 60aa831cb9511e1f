using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace ObteVio
{
    /// <summary>
    /// The drawing a command works on, and the lookups it shares: panel definitions, layers and
    /// text styles. The lookups run inside the caller's transaction mTrans.
    /// </summary>
    public class AcadCommandBase
    {
        public Document mDoc;
        public Editor mEd;
        public Database mDb;
        public Transaction mTrans;

        public MatrixJson mMatrixJson;

        /// <summary>The size, angle and centre offsets of the first panel read.</summary>
        public PanelDef mPanelDef;

        public double mPanelRowAngle;

        /// <summary>What the last AddStrings inserted, erased before the next one.</summary>
        public List<ObjectId> mAddedObjectIdList = new List<ObjectId>();

        public BlockTableRecord mModelSpaceBlockTableRecord;

        public Color mByBlockColor = Color.FromColorIndex(ColorMethod.ByBlock, 0);

        /// <summary>
        /// A panel drawn as a block reference: its block's extents, scaled, give the size, and
        /// their centre, scaled, the offsets from the insert point.
        /// </summary>
        public PanelDef PanelBlockDefinition(BlockReference blockRef)
        {
            Extents3d extents = new Extents3d();
            BlockTableRecord btr = mTrans.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
            foreach (ObjectId id in btr)
            {
                Entity entity = mTrans.GetObject(id, OpenMode.ForRead) as Entity;
                extents.AddExtents(entity.GeometricExtents);
            }
            PanelDef panelDef = new PanelDef();
            panelDef.mWidth = (extents.MaxPoint.X - extents.MinPoint.X) * blockRef.ScaleFactors.X;
            panelDef.mHeight = (extents.MaxPoint.Y - extents.MinPoint.Y) * blockRef.ScaleFactors.Y;
            panelDef.mAngle = blockRef.Rotation;
            panelDef.mCentreOffsetX = (extents.MinPoint.X + extents.MaxPoint.X) / 2.0 * blockRef.ScaleFactors.X;
            panelDef.mCentreOffsetY = (extents.MinPoint.Y + extents.MaxPoint.Y) / 2.0 * blockRef.ScaleFactors.Y;
            return panelDef;
        }

        /// <summary>
        /// A panel drawn as a closed polyline of 4 vertices, measured from its first vertex: the
        /// first edge gives the width and the row angle, the second the height, and the middle of
        /// the diagonal the centre. Null when the polyline is no panel.
        /// </summary>
        public PanelDef PanelPolylineDefinition(Polyline polyline)
        {
            if (!polyline.Closed || polyline.NumberOfVertices != 4)
            {
                return null;
            }
            Point2d p0 = polyline.GetPoint2dAt(0);
            Point2d p1 = polyline.GetPoint2dAt(1);
            Point2d p2 = polyline.GetPoint2dAt(2);
            PanelDef panelDef = new PanelDef();
            panelDef.mAngle = Math.Atan2(p1.Y - p0.Y, p1.X - p0.X);
            panelDef.mWidth = Math.Sqrt((p1.X - p0.X) * (p1.X - p0.X) + (p1.Y - p0.Y) * (p1.Y - p0.Y));
            panelDef.mHeight = Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
            double halfX = (p2.X - p0.X) / 2.0;
            double halfY = (p2.Y - p0.Y) / 2.0;
            panelDef.mCentreOffsetX = halfX * Math.Cos(panelDef.mAngle) + halfY * Math.Sin(panelDef.mAngle);
            panelDef.mCentreOffsetY = halfY * Math.Cos(panelDef.mAngle) - halfX * Math.Sin(panelDef.mAngle);
            return panelDef;
        }

        /// <summary>
        /// The layer's id. A layer the drawing lacks is created with that colour.
        /// </summary>
        public ObjectId GetLayer(string name, short colorIndex)
        {
            LayerTable lt = mTrans.GetObject(mDb.LayerTableId, OpenMode.ForRead) as LayerTable;
            if (lt.Has(name))
            {
                return lt[name];
            }
            lt.UpgradeOpen();
            LayerTableRecord ltr = new LayerTableRecord();
            ltr.Name = name;
            ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
            ObjectId layerId = lt.Add(ltr);
            mTrans.AddNewlyCreatedDBObject(ltr, true);
            return layerId;
        }

        /// <summary>
        /// The text style's id, or ObjectId.Null when the drawing lacks it.
        /// </summary>
        public ObjectId GetTextStyle(string name)
        {
            TextStyleTable tst = mTrans.GetObject(mDb.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
            return tst.Has(name) ? tst[name] : ObjectId.Null;
        }
    }
}
