/*
 * Turns a grid of solar panels, read from a row and panel matrix whose entries hold entity handles
 * and sequence numbers, into strings drawn in model space. Each string is a wide polyline through
 * panel centres in sequence order, with a filled dot at its last panel and a tagged box at its
 * first. ReadMatrix (run by the constructor) or ReadJson fills mPanelArray, mSequenceDictionary,
 * the shared panel definition and the row angle, and AddStrings must come after one of them.
 * AddStrings makes sure both marker block definitions exist and erases the previous run's
 * entities. It then walks sequence numbers upward, cuts them into strings whose lengths come from
 * mSequences, and hands each string to CreateStringAsPolyline. Tag numbers, inverter and MPPT
 * letters and colour cycling live in fields that carry over between runs, and each entity added to
 * model space is recorded in mAddedObjectIdList so the next run can erase it.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using BlockTable = Autodesk.AutoCAD.DatabaseServices.BlockTable;
using Exception = System.Exception;

namespace ObteVio
{
    /// <summary>
    /// Holds the panel grid and string settings for one drawing. The public fields are settings a
    /// caller sets before AddStrings, together with counters that carry on from one AddStrings call
    /// to the next.
    /// </summary>
    public class StringPlacement : AcadCommandBase
    {
        /// <summary>
        /// Indexed [row, column], both zero-based; a cell is filled even when its handle is empty
        /// or did not resolve to a block reference or polyline.
        /// </summary>
        private Panel[,] mPanelArray;

        /// <summary>
        /// Maps each non-zero sequence number to its panel; when a number repeats, the first panel
        /// read keeps it and the later one is only reported.
        /// </summary>
        private Dictionary<int, Panel> mSequenceDictionary;

        public string mFilename;

        public string mStringLayer = "0";

        /// <summary>
        /// Number of panels that closes the current string in AddStrings; taken from the head of
        /// mSequences, or 6 when that head is missing or zero.
        /// </summary>
        private int mNumPanelsInSequence;

        /// <summary>
        /// String lengths in order, one per string. AddStrings consumes it from the front, so after
        /// a run only the unused lengths remain; once it runs out, the last length keeps applying.
        /// </summary>
        public List<int> mSequences = new List<int>();

        public List<int> mModify = new List<int>();

        /// <summary>
        /// Union of the geometric extents of every resolved panel entity, rebuilt on each read.
        /// </summary>
        public Extents3d mPanelArrayExtents;

        public bool mLoaded;

        /// <summary>
        /// Set once a string polyline has been appended; nothing here clears it again.
        /// </summary>
        public bool mStringsWerePlaced;

        /// <summary>
        /// MPPT letters per inverter for IncrementTagNumbers; with 2 the letters run a, b before
        /// the inverter number steps.
        /// </summary>
        public int mNumMppt;

        /// <summary>
        /// Strings per MPPT letter; must be non-zero whenever a string has more than one panel,
        /// because IncrementTagNumbers takes the index modulo this value.
        /// </summary>
        public int mNumStringPerMppt;

        public ObjectId mStringStartBlockDefId = ObjectId.Null;

        public ObjectId mStringEndBlockDefId = ObjectId.Null;

        /// <summary>
        /// Width of the wire polyline and of the end box outline; it also scales the start dot and
        /// becomes part of the end block name.
        /// </summary>
        public double mStringWidth = 2.0;

        /// <summary>
        /// End box size in drawing units; it sizes the end block definition, the trimming rectangle
        /// and the tag text, so all three agree.
        /// </summary>
        public double mEndBlockWidth = 50.0;

        public double mEndBlockHeight = 16.0;

        /// <summary>
        /// Next job number printed in a tag; post-incremented for each multi-panel string and not
        /// reset between runs.
        /// </summary>
        public int mJobNumber = 1;

        /// <summary>
        /// Starts at -1, so the first string drawn always differs from mInverterNumber and picks a
        /// colour.
        /// </summary>
        public int mLastInverterNumber = -1;
        public int mInverterNumber = 1;

        /// <summary>
        /// Current MPPT letter; IncrementTagNumbers moves it forward and wraps it back to 'a' once
        /// it passes the last letter mNumMppt allows.
        /// </summary>
        public char mMpptLetter = 'a';

        private string mTag = "";

        /// <summary>
        /// Six colours cycled once per inverter.
        /// </summary>
        public Color[] colorArr;

        /// <summary>
        /// Colour given to the next string's entities; it changes only when the inverter number
        /// changes.
        /// </summary>
        public Color mStringColor;

        /// <summary>
        /// Starts at 1, so the first inverter takes colorArr[1] rather than the constructor's
        /// colorArr[0]; inverters 1 to 6 use indexes 1, 2, 3, 4, 5, 0.
        /// </summary>
        public int colorCtr = 1;

        /// <summary>
        /// Binds to the active document's editor and database and reads the matrix at once, so an
        /// active document is needed and the grid is filled before the constructor returns when the
        /// matrix has rows.
        /// </summary>
        public StringPlacement(MatrixJson matrixJson)
        {
            mMatrixJson = matrixJson;
            colorArr = buildColorArray();
            mStringColor = colorArr[0];
            DocumentCollection dm = Application.DocumentManager;
            mDoc = dm.MdiActiveDocument;
            mEd = mDoc.Editor;
            mDb = mDoc.Database;
            ReadMatrix();
        }

        /// <summary>
        /// Six AutoCAD Color Index colours in this order: red, yellow, blue, green, magenta, cyan.
        /// </summary>
        protected static Color[] buildColorArray()
        {
            return new Color[2*3]
            {
                Color.FromColorIndex(ColorMethod.ByAci, 1),
                Color.FromColorIndex(ColorMethod.ByAci, 2),
                Color.FromColorIndex(ColorMethod.ByAci, 5),
                Color.FromColorIndex(ColorMethod.ByAci, 3),
                Color.FromColorIndex(ColorMethod.ByAci, 6),
                Color.FromColorIndex(ColorMethod.ByAci, 4)
            };
        }

        /// <summary>
        /// ReadMatrix reads the panel matrix that was given to the constructor. This matrix contains the location of 
        /// all the solar panels. The solar panel matix contains rows and each row contains panels and each panel has a sequence.
        /// Sequences are used for putting in strings or wires. The mPanelArray contains the rows. All the rows must have the same 
        /// number of panels. We use the row number as the zero index for the array. Each panel has a column index.
        /// </summary>
        public void ReadMatrix()
        {
            try
            {
                // Results of any earlier read are dropped first, including the list of added
                // entities, so a later AddStrings will not erase what was drawn before this read.
                mSequenceDictionary = new Dictionary<int, Panel>();
                mPanelDef = null;
                mAddedObjectIdList = new List<ObjectId>();
                // A missing or empty matrix leaves the fresh empty dictionary, so AddStrings then
                // draws nothing.
                if (mMatrixJson != null && mMatrixJson.Rows.Count > 0)
                {
                    // The transaction only reads; it is disposed without Commit, which aborts it
                    // and changes nothing in the drawing.
                    using (mTrans = mDb.TransactionManager.StartTransaction())
                    {
                        mPanelArrayExtents = new Extents3d();
                        try
                        {
                            int numRows = mMatrixJson.Rows.Count;
                            // Row 0 fixes the column count for the whole grid.
                            int numColumns = mMatrixJson.Rows[0].Panels.Count();
                            mPanelArray = new Panel[numRows, numColumns];
                            for (int i = 0; i < numRows; i++)
                            {
                                List<PanelJson> panelJsonList = mMatrixJson.Rows[i].Panels;
                                // A row of another length throws to the outer catch, which ends
                                // reading: earlier rows are filled and the remaining cells stay
                                // null.
                                if (panelJsonList.Count != numColumns)
                                {
                                    throw new Exception("Panel count mismatch");
                                }

                                for (int j = 0; j < numColumns; j++)
                                {
                                    // An exception here leaves this cell null and keeps the panel
                                    // out of the dictionary, but the loop goes on with the next
                                    // panel.
                                    try
                                    {
                                        Panel panel = new Panel();
                                        string panelHandle = panelJsonList[j].Id;
                                        panel.mCode = panelJsonList[j].Code;
                                        panel.mSeq = panelJsonList[j].Seq;
                                        panel.mRowIndex = i;
                                        panel.mColIndex = j;
                                        if (!String.IsNullOrEmpty(panelHandle))
                                        {
                                            // Id holds the entity handle as hexadecimal text, so
                                            // "1A3F" becomes 6719; text that is not hexadecimal
                                            // throws FormatException, caught below.
                                            long convertedLong = Convert.ToInt64(panelHandle.Trim(), 16);
                                            Handle theBlockRefHandle = new Handle(convertedLong);
                                            ObjectId theBlockRefId = mDb.GetObjectId(false, theBlockRefHandle, 0);
                                            if (theBlockRefId != ObjectId.Null)
                                            {
                                                // The same id is opened twice with different casts;
                                                // at most one cast succeeds, and a block reference
                                                // is checked first.
                                                BlockReference blockRef = mTrans.GetObject(theBlockRefId, OpenMode.ForRead) as BlockReference;
                                                Polyline panelPolyline = mTrans.GetObject(theBlockRefId, OpenMode.ForRead) as Polyline;
                                                if (blockRef != null)
                                                {
                                                    panel.SetBlockReference(blockRef);
                                                    mPanelArrayExtents.AddExtents(blockRef.GeometricExtents);
                                                    // The first resolved panel sets the shared panel
                                                    // definition and row angle that AddStrings and
                                                    // CreateStringAsPolyline then use for every panel.
                                                    if (mPanelDef == null)
                                                    {
                                                        mPanelDef = PanelBlockDefinition(blockRef);
                                                        mPanelRowAngle = blockRef.Rotation;
                                                    }
                                                }
                                                else if (panelPolyline != null)
                                                {
                                                    // A polyline is used only when
                                                    // PanelPolylineDefinition returns a definition;
                                                    // otherwise the panel is stored without being set
                                                    // from an entity.
                                                    PanelDef panelDef = PanelPolylineDefinition(panelPolyline);
                                                    if (panelDef != null)
                                                    {
                                                        panel.SetByPolyline(panelPolyline, panelDef);
                                                        mPanelArrayExtents.AddExtents(panelPolyline.GeometricExtents);
                                                        if (mPanelDef == null)
                                                        {
                                                            mPanelDef = panelDef;
                                                            mPanelRowAngle = panelDef.mAngle;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // The panel is stored even when no entity was found, so
                                        // the grid keeps its full shape.
                                        mPanelArray[i, j] = panel;
                                        
                                        // Sequence 0 marks a panel that belongs to no string.
                                        if (panel.mSeq != 0)
                                        {
                                            if (!mSequenceDictionary.ContainsKey(panel.mSeq))
                                            {
                                                mSequenceDictionary.Add(panel.mSeq, panel);
                                            }
                                            else
                                            {
                                                mEd.WriteMessage($"\nDuplicate SEQ: {panel.mSeq}");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        mEd.WriteMessage("\nException: " + ex.Message);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            mEd.WriteMessage("\nException reading json: " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                mEd.WriteMessage("\nException in Initialize: " + ex.Message);
            }
        }

        /// <summary>
        /// ReadJson reads the given json string. This json string contains the location of 
        /// all the solar panels. The solar panel matix contains rows and each row contains panels and each panel has a sequence.
        /// Sequences are used for putting in strings or wires. The mPanelArray contains the rows. All the rows must have the same 
        /// number of panels. We use the row number as the zero index for the array. Each panel has a column index.
        /// </summary>
        public bool ReadJson(string json)
        {
            try
            {
                string dwgPrefix = (string)Application.GetSystemVariable("DWGPREFIX");
                // A null or empty string returns false at once and leaves the previously read grid
                // and dictionary untouched.
                if (!String.IsNullOrEmpty(json))
                {
                    mSequenceDictionary = new Dictionary<int, Panel>();
                    mPanelDef = null;
                    mMatrixJson = null;
                    mAddedObjectIdList = new List<ObjectId>();
                    try
                    {
                        // A parse failure is swallowed and leaves mMatrixJson null, which falls
                        // through to a false result.
                        mMatrixJson = JsonConvert.DeserializeObject(json, typeof(MatrixJson)) as MatrixJson;
                    }
                    catch (Exception) { }
                    // From here reading follows the same steps as ReadMatrix, with the same
                    // per-panel and per-row error handling.
                    if (mMatrixJson != null && mMatrixJson.Rows.Count > 0)
                    {
                        using (mTrans = mDb.TransactionManager.StartTransaction())
                        {
                            mPanelArrayExtents = new Extents3d();
                            try
                            {
                                int numRows = mMatrixJson.Rows.Count;
                                int numColumns = mMatrixJson.Rows[0].Panels.Count();
                                mPanelArray = new Panel[numRows, numColumns];
                                for (int i = 0; i < numRows; i++)
                                {
                                    List<PanelJson> panelJsonList = mMatrixJson.Rows[i].Panels;
                                    // A row of another length stops reading here too, leaving
                                    // later rows null.
                                    if (panelJsonList.Count != numColumns)
                                    {
                                        throw new Exception("Panel count mismatch");
                                    }

                                    for (int j = 0; j < numColumns; j++)
                                    {
                                        try
                                        {
                                            Panel panel = new Panel();
                                            string panelHandle = panelJsonList[j].Id;
                                            panel.mCode = panelJsonList[j].Code;
                                            panel.mSeq = panelJsonList[j].Seq;
                                            panel.mRowIndex = i;
                                            panel.mColIndex = j;
                                            if (!String.IsNullOrEmpty(panelHandle))
                                            {
                                                // Same hexadecimal handle parsing as in ReadMatrix;
                                                // a bad handle only skips this panel.
                                                long convertedLong = Convert.ToInt64(panelHandle.Trim(), 16);
                                                Handle theBlockRefHandle = new Handle(convertedLong);
                                                ObjectId theBlockRefId = mDb.GetObjectId(false, theBlockRefHandle, 0);
                                                if (theBlockRefId != ObjectId.Null)
                                                {
                                                    BlockReference blockRef = mTrans.GetObject(theBlockRefId, OpenMode.ForRead) as BlockReference;
                                                    Polyline panelPolyline = mTrans.GetObject(theBlockRefId, OpenMode.ForRead) as Polyline;
                                                    if (blockRef != null)
                                                    {
                                                        panel.SetBlockReference(blockRef);
                                                        mPanelArrayExtents.AddExtents(blockRef.GeometricExtents);
                                                        if (mPanelDef == null)
                                                        {
                                                            mPanelDef = PanelBlockDefinition(blockRef);
                                                            mPanelRowAngle = blockRef.Rotation;
                                                        }
                                                    }
                                                    else if (panelPolyline != null)
                                                    {
                                                        PanelDef panelDef = PanelPolylineDefinition(panelPolyline);
                                                        if (panelDef != null)
                                                        {
                                                            panel.SetByPolyline(panelPolyline, panelDef);
                                                            mPanelArrayExtents.AddExtents(panelPolyline.GeometricExtents);
                                                            if (mPanelDef == null)
                                                            {
                                                                mPanelDef = panelDef;
                                                                mPanelRowAngle = panelDef.mAngle;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            mPanelArray[i, j] = panel;
                                            
                                            if (panel.mSeq != 0)
                                            {
                                                if (!mSequenceDictionary.ContainsKey(panel.mSeq))
                                                {
                                                    mSequenceDictionary.Add(panel.mSeq, panel);
                                                }
                                                else
                                                {
                                                    mEd.WriteMessage($"\nDuplicate SEQ: {panel.mSeq}");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            mEd.WriteMessage("\nException: " + ex.Message);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                mEd.WriteMessage("\nException reading json: " + ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                mEd.WriteMessage("\nException in ReadJson: " + ex.Message);
            }
            // True only when at least one non-zero sequence was recorded; a grid whose panels all
            // have sequence 0 counts as not loaded.
            return (mSequenceDictionary.Count > 0 ? true : false);
        }

        /// <summary>
        /// Rebuilds all strings: ensures the marker definitions, erases the previous run's
        /// entities, then groups panels by ascending sequence number into strings and draws them in
        /// one transaction.
        /// </summary>
        public void AddStrings()
        {
            // Both definitions are made in their own committed transactions before drawing starts,
            // so the references created below can point at them.
            mStringStartBlockDefId = CreateStartBlock();
            mStringEndBlockDefId = CreateEndBlock();
            // Erasing uses the ids recorded by the previous run; the list then starts anew for
            // this run.
            DeleteAddedEntities();
            mAddedObjectIdList = new List<ObjectId>();
            using (mTrans = mDb.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable bt = mTrans.GetObject(mDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                    mModelSpaceBlockTableRecord = mTrans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    ObjectId stringLayerId = GetLayer(mStringLayer, 7);
                    ObjectId textStyleId = GetTextStyle("Standard");
                    List<Point2d> panelPoints = new List<Point2d>();
                    // Example: mSequences [3, 2] over sequences 1 to 7 gives strings 1-3 and 4-5;
                    // the list is then empty, the size stays 2, and 6-7 form the last string.
                    mNumPanelsInSequence = mSequences.FirstOrDefault();
                    if (mNumPanelsInSequence == 0)
                    {
                        mNumPanelsInSequence = 6;
                    }
                    int index = 1;
                    int maximum = 0;
                    // The loop's upper bound is the largest sequence number; missing numbers below
                    // it are skipped without a message.
                    foreach (KeyValuePair<int, Panel> item in mSequenceDictionary)
                    {
                        if(item.Key > maximum)
                        {
                            maximum = item.Key;
                        }
                    }
                    for (int i = 1; i <= maximum; i++)
                    {
                        if (mSequenceDictionary.ContainsKey(i))
                        {
                            Panel panel = mSequenceDictionary[i];
                            if (panel != null && panel.mHasEntity)
                            {
                                // Panel centre: move mCentreOffsetX along the panel angle from the
                                // insertion point, then mCentreOffsetY at right angles. With angle
                                // 0, insertion (100, 50) and offsets (10, 5) the centre is (110,
                                // 55). The offsets come from the first panel's definition and
                                // apply to all panels.
                                Point2d point = PointExtensions.Polar(PointExtensions.Polar(panel.mInsertPt, panel.mAngle, mPanelDef.mCentreOffsetX), (panel.mAngle + Math.PI / 2.0), mPanelDef.mCentreOffsetY);
                                panelPoints.Add(point);
                                // A string closes as soon as it reaches the current size; the next
                                // size is read only after that.
                                if (panelPoints.Count == mNumPanelsInSequence)
                                {
                                    CreateStringAsPolyline(index++, panelPoints, stringLayerId, textStyleId);
                                    panelPoints = new List<Point2d>();
                                    // The head is removed only when a string completes; a zero or
                                    // missing next value keeps the current size.
                                    if (mSequences.Count > 0)
                                    {
                                        mSequences.RemoveAt(0);
                                        int nextNum = mSequences.FirstOrDefault();
                                        if (nextNum != 0)
                                        {
                                            mNumPanelsInSequence = nextNum;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A panel whose entity was not resolved is reported and left out,
                                // so the string fills up with the next sequence numbers instead.
                                mEd.WriteMessage($"\nNo panel found for Seq: {i}");
                            }
                        }
                    }
                    // Leftover panels form a final, shorter string.
                    if (panelPoints.Count > 0)
                    {
                        CreateStringAsPolyline(index++, panelPoints, stringLayerId, textStyleId);
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the drawing loop, but the commit below still runs, so
                    // strings appended before it stay in the drawing.
                    MessageBox.Show("Exception in StringPlacement: " + ex.Message, "ObteVio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                mTrans.Commit();
            }
            // Regen refreshes the display so the new entities show.
            mEd.Regen();
        }

        /// <summary>
        /// Erases what the previous AddStrings run inserted. An entity that can't be erased, for
        /// example one the user already erased, is skipped and the rest are still erased.
        /// </summary>
        private void DeleteAddedEntities()
        {
            using (mTrans = mDb.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in mAddedObjectIdList)
                {
                    try
                    {
                        DBObject entity = mTrans.GetObject(id, OpenMode.ForWrite);
                        if (entity != null)
                        {
                            entity.Erase();
                        }
                    }
                    catch { }
                }
                // Commit makes the erasures permanent; skipped ids do not stop it.
                mTrans.Commit();
            }
        }

        /// <summary>
        /// Returns the current job number, then moves the MPPT letter and inverter number on for
        /// the string at 1-based position index. A new letter starts whenever (index - 1) is a
        /// multiple of numString after the first string. Example with numMppt 2 and numString 3:
        /// indexes 1 to 3 get 'a', 4 to 6 get 'b', and index 7 wraps to inverter 2, letter 'a'.
        /// </summary>
        public int IncrementTagNumbers(int index, int numMppt, int numString)
        {
            int jobnumber = mJobNumber++;
            // A numString of zero throws DivideByZeroException here.
            int strnumber = ((index - 1) % numString);
            if (index > 1 && strnumber == 0)
            {
                mMpptLetter++;
            }
            // numMppt + 'a' - 1 is the last allowed letter, 'b' for numMppt 2; a numMppt of 0
            // makes every call wrap to 'a' and step the inverter.
            if (mMpptLetter > (ushort)(numMppt + 'a' - 1))
            {
                mInverterNumber++;
                mMpptLetter = 'a';
            }
            return jobnumber;
        }

        /// <summary>
        /// Draws one string: a start dot at the last point, the wire through all points, and, with
        /// two or more points, a tag and end box at the first point. The trimming changes pts in
        /// place; AddStrings replaces that list straight afterwards.
        /// </summary>
        private void CreateStringAsPolyline(int index, List<Point2d> pts, ObjectId layerId, ObjectId textStyleId)
        {
            // The tag numbers are stepped first, so a string that starts a new inverter already
            // takes that inverter's colour. The colour is chosen only when the inverter changes.
            int intjobnumber = (pts.Count > 1) ? IncrementTagNumbers(index, mNumMppt, mNumStringPerMppt) : 0;
            // A single-point string skips IncrementTagNumbers and gets job number 0, so it picks a
            // new colour only on the very first call.
            if (mLastInverterNumber != mInverterNumber) //inverter changed
            {
                //set the color of the string from the colour array
                mStringColor = colorArr[colorCtr % colorArr.Length];

                mLastInverterNumber = mInverterNumber;
                colorCtr++;
            }

            // The marker sits exactly on the last panel centre.
            BlockReference blockRef = new BlockReference(pts.Last().as3d(), mStringStartBlockDefId);
            blockRef.SetDatabaseDefaults();
            // The definition's circle has radius 0.5, so a factor of 4 × mStringWidth gives radius
            // 2 × mStringWidth, which is 4 units with the default width.
            blockRef.ScaleFactors = new Scale3d(mStringWidth * 4.0, mStringWidth * 4.0, mStringWidth * 4.0);
            blockRef.Color = mStringColor;
            blockRef.LayerId = layerId;
            mModelSpaceBlockTableRecord.AppendEntity(blockRef);
            mTrans.AddNewlyCreatedDBObject(blockRef, true);
            // Each id is recorded so DeleteAddedEntities can erase it on the next AddStrings run.
            mAddedObjectIdList.Add(blockRef.Id);
            // The tag and end box stay on the first panel centre when the wire is trimmed
            Point2d endBoxPt = pts.First();
            if (pts.Count > 1)
            {
                Point2d p1 = pts[1];
                Point2d p2 = pts[0];
                // The segment runs from the second point back to the first, which is the centre of
                // the end box.
                LineSegment2d lineSeg = new LineSegment2d(p1, p2);
                // The end box as it is drawn: its own size, turned to the row angle around the
                // first point.
                Point2d Corner(double x, double y) => PointExtensions.Polar(PointExtensions.Polar(p2, mPanelRowAngle, x), mPanelRowAngle + Math.PI / 2.0, y);
                // With row angle 0, p2 at (0, 0) and the default 50 × 16 box, the corners are
                // (-25, -8), (-25, 8), (25, 8) and (25, -8); a second point at (100, 0) crosses
                // the right edge at (25, 0), which becomes pts[0].
                Point2d pt1 = Corner((0.0 - mEndBlockWidth) / 2.0, (0.0 - mEndBlockHeight) / 2.0);
                Point2d pt2 = Corner((0.0 - mEndBlockWidth) / 2.0, mEndBlockHeight / 2.0);
                Point2d pt3 = Corner(mEndBlockWidth / 2.0, mEndBlockHeight / 2.0);
                Point2d pt4 = Corner(mEndBlockWidth / 2.0, (0.0 - mEndBlockHeight) / 2.0);
                List<LineSegment2d> lines = new List<LineSegment2d>();
                lines.Add(new LineSegment2d(pt1, pt2));
                lines.Add(new LineSegment2d(pt2, pt3));
                lines.Add(new LineSegment2d(pt3, pt4));
                lines.Add(new LineSegment2d(pt4, pt1));
                // Edges are tried in the order pt1-pt2, pt2-pt3, pt3-pt4, pt4-pt1, and the first
                // crossing found wins.
                foreach (LineSegment2d line in lines)
                {
                    Point2d[] intPoints = line.IntersectWith(lineSeg);
                    if (intPoints != null && intPoints.Count() > 0)
                    {
                        // The first vertex is moved to where the first segment crosses the box,
                        // so the wire stops at its edge. If no edge is crossed, the point is left
                        // unchanged.
                        pts[0] = intPoints[0];
                        break;
                    }
                }
            }
            // Every vertex gets mStringWidth at both ends, so the wire keeps one constant width.
            Polyline stringPline = new Polyline();
            stringPline.SetDatabaseDefaults();
            stringPline.Color = mStringColor;
            stringPline.LayerId = layerId;
            int num = 0;
            foreach (Point2d pt in pts)
            {
                stringPline.AddVertexAt(num++, pt, 0.0, mStringWidth, mStringWidth);
            }
            stringPline.Closed = false;
            if (stringPline != null)
            {
                mModelSpaceBlockTableRecord.AppendEntity(stringPline);
                mTrans.AddNewlyCreatedDBObject(stringPline, true);
                mAddedObjectIdList.Add(stringPline.Id);
                mStringsWerePlaced = true;
            }
            // Tag and end box are added only for strings of two or more points, matching the
            // numbering step above.
            if (pts.Count > 1)
            {
                //Add String Tags
                MText firstMText = new MText();
                firstMText.SetDatabaseDefaults();
                firstMText.LayerId = layerId;
                if (textStyleId != ObjectId.Null)
                {
                    firstMText.TextStyleId = textStyleId;
                }

                // Tag format is job number, a slash, the inverter number and the MPPT letter, so
                // job 4 on inverter 1 with letter b reads 4/1b.
                mTag = $"{intjobnumber}/{mInverterNumber}{mMpptLetter}";
                // The MText codes set an Arial font and a 0.85 tracking factor for the tag text.
                string contents = @"{\fArial|b0|i0|c204|p34;\T0.85;+\fArial|b0|i0|c0|p34;" + mTag + "}";
                firstMText.Contents = contents;
                firstMText.Attachment = AttachmentPoint.MiddleCenter;
                // The tag is centred on the untrimmed first point, the same point as the end box,
                // and turned to the row angle.
                firstMText.Location = endBoxPt.as3d();
                firstMText.Rotation = mPanelRowAngle;
                // Text height is half the box height, 8 for the default 16; the text frame is 90
                // percent of the box, 45 × 14.4.
                firstMText.TextHeight = mEndBlockHeight * 0.5;
                firstMText.Height = mEndBlockHeight * 0.9;
                firstMText.Width = mEndBlockWidth * 0.9;
                // The fill uses the drawing's background colour, masking the wire behind the text.
                firstMText.BackgroundFill = true;
                firstMText.UseBackgroundColor = true;
                mModelSpaceBlockTableRecord.AppendEntity(firstMText);
                mTrans.AddNewlyCreatedDBObject(firstMText, true);
                mAddedObjectIdList.Add(firstMText.Id);

                //Add End Block
                blockRef = new BlockReference(endBoxPt.as3d(), mStringEndBlockDefId);
                blockRef.SetDatabaseDefaults();
                // Scale 1 because the definition is already drawn at the box's real size; only
                // rotation is applied.
                blockRef.ScaleFactors = new Scale3d(1.0, 1.0, 1.0);
                blockRef.Color = mStringColor;
                blockRef.LayerId = layerId;
                blockRef.Rotation = mPanelRowAngle;
                mModelSpaceBlockTableRecord.AppendEntity(blockRef);
                mTrans.AddNewlyCreatedDBObject(blockRef, true);
                mAddedObjectIdList.Add(blockRef.Id);
            }
        }

        /// <summary>
        /// Returns the id of the StringStart definition, creating it on first use as a circle of
        /// radius 0.5 at the origin filled with a solid hatch. A definition of that name that
        /// already exists is reused as it stands, whatever it contains.
        /// </summary>
        protected ObjectId CreateStartBlock()
        {
            string blockName = "StringStart";
            ObjectId blockradius = ObjectId.Null;
            using (mTrans = mDb.TransactionManager.StartTransaction())
            {
                BlockTable bt = mTrans.GetObject(mDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                if (bt.Has(blockName))
                {
                    blockradius = bt[blockName];
                }
                else
                {
                    bt.UpgradeOpen();
                    BlockTableRecord btr = new BlockTableRecord();
                    btr.Name = blockName;
                    blockradius = bt.Add(btr);
                    mTrans.AddNewlyCreatedDBObject(btr, true);
                    Circle c = new Circle(new Point3d(0.0, 0.0, 0.0), new Vector3d(0.0, 0.0, 1.0), 0.5);
                    // ByBlock colour lets each reference's own colour, set per inverter, show
                    // through.
                    c.Color = mByBlockColor;
                    btr.AppendEntity(c);
                    mTrans.AddNewlyCreatedDBObject(c, true);
                    ObjectIdCollection perimiterIds = new ObjectIdCollection();
                    perimiterIds.Add(c.Id);
                    Hatch hatch = new Hatch();
                    hatch.Normal = new Vector3d(0.0, 0.0, 1.0);
                    hatch.Color = mByBlockColor;
                    hatch.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
                    // The hatch is added to the block and the transaction before it is made
                    // associative and given its loop, because an associative boundary needs the
                    // hatch to be in the database.
                    btr.AppendEntity(hatch);
                    mTrans.AddNewlyCreatedDBObject(hatch, true);
                    hatch.Associative = true;
                    hatch.AppendLoop(HatchLoopTypes.Default, perimiterIds);
                }
                mTrans.Commit();
            }
            return blockradius;
        }

        /// <summary>
        /// Returns the id of the end box definition for the current sizes. The name carries width,
        /// height and line width, StringEnd_50X16_2 with the defaults, so changing any of them
        /// creates a new definition while older references keep the old one.
        /// </summary>
        protected ObjectId CreateEndBlock()
        {
            string blockName = $"StringEnd_{mEndBlockWidth}X{mEndBlockHeight}_{mStringWidth}";
            ObjectId blockradius = ObjectId.Null;
            using (mTrans = mDb.TransactionManager.StartTransaction())
            {
                BlockTable bt = mTrans.GetObject(mDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                if (bt.Has(blockName))
                {
                    blockradius = bt[blockName];
                }
                else
                {
                    bt.UpgradeOpen();
                    BlockTableRecord btr = new BlockTableRecord();
                    btr.Name = blockName;
                    blockradius = bt.Add(btr);
                    mTrans.AddNewlyCreatedDBObject(btr, true);
                    Polyline block = new Polyline();
                    block.SetDatabaseDefaults();
                    block.Color = mByBlockColor;
                    int index = 0;
                    // The rectangle is centred on the origin, the insertion point, so a reference
                    // placed at the first panel centre surrounds it; its corners match those used
                    // for trimming in CreateStringAsPolyline.
                    block.AddVertexAt(index++, new Point2d((0.0 - mEndBlockWidth) / 2.0, (0.0 - mEndBlockHeight) / 2.0), 0.0, mStringWidth, mStringWidth);
                    block.AddVertexAt(index++, new Point2d((0.0 - mEndBlockWidth) / 2.0, mEndBlockHeight / 2.0), 0.0, mStringWidth, mStringWidth);
                    block.AddVertexAt(index++, new Point2d(mEndBlockWidth / 2.0, mEndBlockHeight / 2.0), 0.0, mStringWidth, mStringWidth);
                    block.AddVertexAt(index++, new Point2d(mEndBlockWidth / 2.0, (0.0 - mEndBlockHeight) / 2.0), 0.0, mStringWidth, mStringWidth);
                    // Closing the polyline adds the fourth side back to the first corner.
                    block.Closed = true;
                    if (block != null)
                    {
                        btr.AppendEntity(block);
                        mTrans.AddNewlyCreatedDBObject(block, true);
                    }
                }
                mTrans.Commit();
            }
            return blockradius;
        }
    }
}
