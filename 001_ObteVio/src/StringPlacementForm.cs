/*
 * Runs a dialog over the active AutoCAD drawing that turns a panel matrix into placed strings. The
 * constructor wraps the given MatrixJson in a StringPlacement, and Load fills the fields from
 * saved settings and from the drawing's visible layers. Run Solver serializes the matrix with the
 * sequence lengths and passes it to Stringer.LEAFCode.run. It reads the reply back into the
 * StringPlacement, and only then enables the settings group. Add Strings checks each field in
 * turn, copies the values onto the StringPlacement and calls AddStrings. Closing saves the
 * settings, and when strings were placed it advances the saved MPPT letter so the next Load
 * continues the tag sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

using Newtonsoft.Json;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;

namespace ObteVio
{
    public partial class StringPlacementForm : Form
    {
        /// <summary>
        /// All three are taken from the active document at construction; ListLayers reads the layer
        /// table through mDb.
        /// </summary>
        Autodesk.AutoCAD.DatabaseServices.Database mDb;
        Autodesk.AutoCAD.EditorInput.Editor mEd;
        Autodesk.AutoCAD.ApplicationServices.Document mDoc;

        /// <summary>
        /// These two values are sent both to the solver and to AddStrings as a two-item list, plus
        /// value first and minus value second. They are also written to settings on close.
        /// </summary>
        public int mModifyPlus = 4;
        public int mModifyMinus = 15;
        List<string> mLayerNames = null;
        public string mLayerName = "0";
        /// <summary>
        /// ReadSequences fills this from the comma-separated text box, and both buttons replace it.
        /// </summary>
        public List<int> mSequences = new List<int>();
        public double mStringWidth = 3.0;
        public double mTagHeight = 5.0;

        PanelDef mPanelDef;

        StringPlacement mStringPlacement;

        public Autodesk.AutoCAD.Colors.Color mColor;

        public StringPlacementForm( MatrixJson matrixJson ) 
        {
            // An active drawing must be open, because its editor and database are read at once.
            // The StringPlacement is built before InitializeComponent and flagged as loaded after
            // it. mPanelDef is cached from it so Load can show the panel size.
            DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;

            mDoc = dm.MdiActiveDocument;
            mEd = mDoc.Editor;
            mDb = mDoc.Database;

            mStringPlacement = new StringPlacement(matrixJson);
            InitializeComponent();
            mStringPlacement.mLoaded = true;
            mPanelDef = mStringPlacement.mPanelDef;
        }

        private void StringPlacementForm_Load(object sender, EventArgs e)
        {
            this.Text += $" [{Properties.Resources.Version} {Properties.Resources.Date}]";

            CenterToParent();

            mSequencesTextBox.Text = Properties.Settings.Default.PanelsInSequence.ToString();

            // The group stays disabled until Run Solver gets a non-empty reply, so strings cannot
            // be added before a solve.
            mSettingsGroupBox.Enabled = false;

            // Distances are shown in the drawing's current unit format, which is the same format
            // StringToDistance uses to parse them back in the Add handler.
            mPanelWidthTextBox.Text = Autodesk.AutoCAD.Runtime.Converter.DistanceToString(mPanelDef.mWidth, Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current, -1);
            mPanelHeightTextBox.Text = Autodesk.AutoCAD.Runtime.Converter.DistanceToString(mPanelDef.mHeight, Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current, -1);

            mStringWidthTextBox.Text = Autodesk.AutoCAD.Runtime.Converter.DistanceToString(Properties.Settings.Default.StringWidth, Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current, -1);

            mTextHeightTextBox.Text = Autodesk.AutoCAD.Runtime.Converter.DistanceToString(Properties.Settings.Default.TagHeight, Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current, -1);

            int job = Properties.Settings.Default.JobNumber;
            int inv = Properties.Settings.Default.InvertorNumber;

            mNumStringsPerMPPTTextBox.Text = Properties.Settings.Default.StringPerMppt.ToString();
            nNumMPPTsTextBox.Text = Properties.Settings.Default.NumMppt.ToString();

            int MPPTLetter = Properties.Settings.Default.MPPTLetter;
            char ch = 'a';
            // The saved MPPTLetter is read as an offset from 'a' (0 gives 'a', 2 gives 'c'). Past
            // the per-MPPT limit, the letter restarts at 'a' on the next inverter.
            if( MPPTLetter >= Properties.Settings.Default.StringPerMppt )
            {
                inv++;
                ch = 'a';
            }
            else
            {
                ch = Convert.ToChar(97 + MPPTLetter);
            }

            mJobNumberTextBox.Text = $"{job}";
            mInvertorNumberTextBox.Text = $"{inv}";
            mMPPTLetterTextBox.Text = $"{ch}";

            ListLayers();
            // The saved dialog width overrides the width set in the designer.
            Width = Properties.Settings.Default.BranchDialogWidth;
        }

        private void mLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = "https://www.obtevio.com";

            // UseShellExecute makes the shell open the address in the default browser rather than
            // treat it as a program to run.
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = target });
        }

        void ListLayers( )
        {
            // Only Load calls this method, and the combo items are added to without being cleared
            // first.
            mLayerNames = new List<string>();

            string currentLayerName = "0";

            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = mDb.TransactionManager.StartOpenCloseTransaction())
            {
                var lt = tr.GetObject(mDb.LayerTableId, OpenMode.ForRead) as LayerTable;

                foreach (var ltrId in lt)
                {
                    var ltr = tr.GetObject(ltrId, OpenMode.ForRead) as LayerTableRecord;

                    // Frozen or off layers are left out of the list. The current layer is still
                    // read below even if it is hidden, so it may match no entry.
                    if (!ltr.IsFrozen && !ltr.IsOff)
                    {
                        mLayerNames.Add(ltr.Name);
                    }
                }

                currentLayerName = (tr.GetObject(mDb.Clayer, OpenMode.ForRead) as LayerTableRecord).Name;
            }

            mLayerNames.Sort();

            foreach( string layername in mLayerNames )
            {
                mLayersComboBox.Items.Add(layername);
            }

            // find saved layer

            mLayerName = Properties.Settings.Default.StringLayer;

            // The selection falls back in order: the saved layer, then the current layer, then the
            // first entry. FindStringExact ignores case when it matches.
            int index = mLayersComboBox.FindStringExact(mLayerName);

            if (index < 0)
            {
                index = mLayersComboBox.FindStringExact(currentLayerName);
            }

            if (index < 0)
            {
                // If neither name is listed, index 0 is used, or no entry when the list is empty
                index = (mLayersComboBox.Items.Count > 0) ? 0 : -1;
            }

            mLayersComboBox.SelectedIndex = index;
        }

        private void mCancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }



        /// <summary>
        /// Returns the comma-separated values as integers, or null as soon as any entry is not all
        /// digits. For example, " 12, 8 ,10" gives [12, 8, 10]. "12,,8" gives null because the
        /// empty entry fails the pattern, and an empty box gives null the same way. Values too
        /// large for Int32 make Convert throw, which also ends in null.
        /// </summary>
        List<int> ReadSequences()
        {
            List<int> sequences = new List<int>();

            // trim and remove empties

            string numString = "";

            // validate as numbers

            try
            {
                Regex regex = new Regex(@"^\d+$", RegexOptions.IgnoreCase);

                var split = mSequencesTextBox.Text.Trim().Split(',');

                if (split.Count() == 0)
                {
                    // no sequences

                    return null;
                }

                foreach (var str in split)
                {
                    numString = str.Trim();

                    if (regex.IsMatch(numString))
                    {
                        sequences.Add(Convert.ToInt32(numString));
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch( Exception )
            {
                return null;
            }

            return sequences;
        }



        /// <summary>
        /// Checks the fields top to bottom and stops at the first bad one with a warning. Settings
        /// for fields already checked keep their new values, which are saved when the form closes.
        /// </summary>
        private void mOkButton_Click(object sender, EventArgs e)
        {
            // validate sequences

            string str = "";
            try
            {
                mSequences = ReadSequences();
                // A null from ReadSequences makes Count() throw, which reaches the same catch and
                // warning as an empty list.
                if (mSequences.Count() <= 0)
                {
                    throw new Exception("Invalid");
                }
            }
            catch (Exception )
            {
                MessageBox.Show("Invalid sequence: " + str, App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // validate Layer
            mLayerName = mLayersComboBox.Text.Trim();
            try
            {
                // ValidateSymbolName throws for a name AutoCAD would reject, and the catch turns
                // that into the warning. The combo text is editable, so the name is checked as a
                // symbol name rather than looked up in the list.
                SymbolUtilityServices.ValidateSymbolName(mLayerName, false);
            }
            catch
            {
                MessageBox.Show("Invalid Layer Name: \"" + mLayerName + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Validate string width
            try
            {
                // StringToDistance parses text in the current unit format and throws on text it
                // cannot read. A width of zero or less is rejected through the same catch.
                mStringWidth = Autodesk.AutoCAD.Runtime.Converter.StringToDistance(mStringWidthTextBox.Text.Trim(), Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current);
                if (mStringWidth <= 0)
                {
                    throw new Exception("Invalid");
                }

                Properties.Settings.Default.StringWidth = mStringWidth;
            }
            catch
            {
                MessageBox.Show("Invalid String Width: \"" + mStringWidthTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }



            // Validate Tag Height
            try
            {
                mTagHeight = Autodesk.AutoCAD.Runtime.Converter.StringToDistance(mTextHeightTextBox.Text.Trim(), Autodesk.AutoCAD.Runtime.DistanceUnitFormat.Current);
                if ( mTagHeight <= 0 )
                {
                    throw new Exception("Invalid");
                }

                Properties.Settings.Default.TagHeight = mTagHeight;

            }
            catch
            {
                MessageBox.Show("Invalid Tag Height: \"" + mTextHeightTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Validate job/invertor #s

            int job = 0;
            try
            {
                // job number

                job = Convert.ToInt32(mJobNumberTextBox.Text.Trim());
                // Convert.ToInt32 throws on empty or non-numeric text, and the catch reports that
                // the same way as a value of zero or less.
                if( job <= 0 )
                {
                    throw new Exception("Invalid Number");
                }

                Properties.Settings.Default.JobNumber = job;
            }
            catch
            {
                MessageBox.Show("Invalid Job Number: \"" + mJobNumberTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // invertor number
            int invertor = 0;
            try
            {
                invertor = Convert.ToInt32(mInvertorNumberTextBox.Text.Trim());
                if (invertor <= 0)
                {
                    throw new Exception("Invalid Number");
                }

                Properties.Settings.Default.InvertorNumber = invertor;

            }
            catch
            {
                MessageBox.Show("Invalid Inverter Number: \"" + mInvertorNumberTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int numMppt = 0;
            try
            {
                numMppt = Convert.ToInt32(nNumMPPTsTextBox.Text.Trim());
                if (numMppt <= 0)
                {
                    throw new Exception("Invalid Number");
                }

                Properties.Settings.Default.NumMppt = numMppt;
            }
            catch
            {
                MessageBox.Show("Invalid Num Mppt Number: \"" + nNumMPPTsTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int maxStringPerMppt = 0;
            try
            {
                // max # strings per mppt

                maxStringPerMppt = Convert.ToInt32(mNumStringsPerMPPTTextBox.Text.Trim());
                if (maxStringPerMppt <= 0)
                {
                    throw new Exception("Invalid number");
                }
            }
            catch
            {
                MessageBox.Show("Invalid Number of strings/MPPT : \"" + mNumStringsPerMPPTTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            char MPPTLetter = 'a';
            try
            {
                // make lower case, make sure we have length 1

                MPPTLetter = Convert.ToChar(mMPPTLetterTextBox.Text.ToLower().Trim());
                // A letter passes if it lies between 'a' and the letter for maxStringPerMppt. With
                // 3 strings per MPPT, 'a' to 'c' pass and 'd' fails. Convert.ToChar has already
                // thrown for an empty box. The message works out the same last letter as
                // maxStringPerMppt + 96.
                if (MPPTLetter < 'a' || MPPTLetter > maxStringPerMppt + 'a' - 1 )
                {
                    throw new Exception($"Invalid (enter a letter between 'a' and '{(char)(maxStringPerMppt+96)}')");
                }

                // Saved as an offset from 'a', as the closing handler and the Clear button do.
                Properties.Settings.Default.MPPTLetter = MPPTLetter - 'a';
            }
            catch
            {
                MessageBox.Show("Invalid MPPT Letter: \"" + mMPPTLetterTextBox.Text + "\"", App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // The checked values are copied onto the StringPlacement before AddStrings reads them.
            // mModify is rebuilt on each click as [plus, minus].
            mStringPlacement.mModify = new List<int>();
            mStringPlacement.mModify.Add(mModifyPlus);
            mStringPlacement.mModify.Add(mModifyMinus);
            mStringPlacement.mSequences = mSequences;
            mStringPlacement.mStringLayer = mLayerName;

            // The modulo keeps the colour index inside colorArr. For example, with 4 colours and
            // colorCtr 5, index 1 is used.
            mStringPlacement.mStringColor = mStringPlacement.colorArr[mStringPlacement.colorCtr % mStringPlacement.colorArr.Length ];
            mStringPlacement.mStringWidth = mStringWidth;

            mStringPlacement.mJobNumber = job;
            mStringPlacement.mInverterNumber = invertor;
            mStringPlacement.mMpptLetter = MPPTLetter;

            mStringPlacement.mNumMppt = numMppt;
            mStringPlacement.mNumStringPerMppt = maxStringPerMppt;

            mStringPlacement.AddStrings();

            
        }

        /// <summary>
        /// Runs on every close, including the Close button. When strings were placed, the saved
        /// letter is one past the last one used. Placing with 'b' saves 2, so the next Load shows
        /// 'c'. Placing with 'c' under 3 strings per MPPT saves 3, which Load turns into the next
        /// inverter with 'a'.
        /// </summary>
        private void StringPlacementForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            Properties.Settings.Default.ModifyPlus = mModifyPlus;
            Properties.Settings.Default.ModifyMinus = mModifyMinus;
            Properties.Settings.Default.StringLayer = mLayerName;
            Properties.Settings.Default.StringColor = mStringPlacement.mStringColor.ToString();
            Properties.Settings.Default.BranchDialogWidth = Width;
            if( mStringPlacement.mStringsWerePlaced )
            {
                Properties.Settings.Default.JobNumber = mStringPlacement.mJobNumber;
                Properties.Settings.Default.InvertorNumber = mStringPlacement.mInverterNumber;

                // increment letter

                int ch = Convert.ToInt32(mStringPlacement.mMpptLetter) - Convert.ToInt32('a');
                ch = ch + 1;
                Properties.Settings.Default.MPPTLetter = ch;
            }

            Properties.Settings.Default.Save();
        }


        private void mSolverButton_Click(object sender, EventArgs e)
        {

            Properties.Settings.Default.ModifyMinus = mModifyMinus;
            mSequences = new List<int>();

            string num = "";

            try
            {
                mSequences = ReadSequences();
                if (mSequences.Count() <= 0)
                {
                    throw new Exception("Invalid");
                }
            }
            catch (Exception )
            {
                MessageBox.Show("Invalid sequence: " + num, App.gMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // save first value to defaults

            if( mSequences.Count > 0 )
            {
                // The first sequence length is saved, and Load shows it in the sequence box next
                // time.
                Properties.Settings.Default.PanelsInSequence = mSequences.First();
            }

            mStringPlacement.mMatrixJson.Sequences = mSequences;
            // Plus and minus are appended to the matrix's Modify list in the same order Add
            // Strings uses.
            mStringPlacement.mMatrixJson.Modify.Add(mModifyPlus);
            mStringPlacement.mMatrixJson.Modify.Add(mModifyMinus);

            Properties.Settings.Default.Save();

            string request = "";
            string json = "";

            try
            {
                // If serialization throws, request stays empty and is still passed to the solver.
                request = JsonConvert.SerializeObject(mStringPlacement.mMatrixJson);
            }
            catch (Exception)
            {
            }


            try
            {
                // If the solver throws, its message is shown and json stays empty. The block below
                // is then skipped, so the settings group stays disabled.
                json = Stringer.LEAFCode.run(request);
            }
            catch (Exception ec)
            {
                MessageBox.Show("Exception in LEAFCode: " + ec.Message + "." , "ObteVio", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (!string.IsNullOrEmpty(json))
            {
                // ReadJson loads the solver reply into the StringPlacement. The sequence box is
                // then rewritten from the result, so a later Add Strings reads the solved lengths.
                mStringPlacement.ReadJson(json);

                mSequencesTextBox.Text = mStringPlacement.mMatrixJson.SequenceString();
                mSettingsGroupBox.Enabled = true;
            }
        }

        private void mClear_Click(object sender, EventArgs e)
        {
            // Restarts tagging at job 1, inverter 1 and letter 'a' in the settings, in the
            // StringPlacement and in the text boxes. MPPTLetter is stored as an offset from 'a',
            // so 0 means 'a'. The settings are saved at once.
            Properties.Settings.Default.JobNumber = 1;
            Properties.Settings.Default.InvertorNumber = 1;
            Properties.Settings.Default.MPPTLetter = 0;

            mStringPlacement.mJobNumber = 1;
            mStringPlacement.mMpptLetter = 'a';
            mStringPlacement.mInverterNumber = 1;

            mJobNumberTextBox.Text = "1";
            mInvertorNumberTextBox.Text = "1";
            mMPPTLetterTextBox.Text = "a";

            Properties.Settings.Default.Save();
        }
    }
}
