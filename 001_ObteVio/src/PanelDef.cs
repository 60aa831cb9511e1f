namespace ObteVio
{
    /// <summary>
    /// A panel's size and row angle, and the offsets from its insert point to its centre: along
    /// the row angle, then at right angles to it.
    /// </summary>
    public class PanelDef
    {
        public double mWidth;
        public double mHeight;
        public double mAngle;
        public double mCentreOffsetX;
        public double mCentreOffsetY;
    }
}
