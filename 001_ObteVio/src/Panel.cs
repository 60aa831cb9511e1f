using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ObteVio
{
    /// <summary>
    /// One cell of the panel matrix, and where its entity lies in the drawing. The panel's centre
    /// is mInsertPt moved by the PanelDef's centre offsets along mAngle.
    /// </summary>
    public class Panel
    {
        public int mCode;
        public int mSeq;
        public int mRowIndex;
        public int mColIndex;
        public Point2d mInsertPt;
        public double mAngle;
        public bool mHasEntity;

        public void SetBlockReference(BlockReference blockRef)
        {
            mInsertPt = blockRef.Position.as2d();
            mAngle = blockRef.Rotation;
            mHasEntity = true;
        }

        /// <summary>
        /// The first vertex stands for the insert point, as in PanelPolylineDefinition.
        /// </summary>
        public void SetByPolyline(Polyline polyline, PanelDef panelDef)
        {
            mInsertPt = polyline.GetPoint2dAt(0);
            mAngle = panelDef.mAngle;
            mHasEntity = true;
        }
    }
}
