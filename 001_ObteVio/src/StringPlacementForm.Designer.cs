namespace ObteVio
{
    partial class StringPlacementForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringPlacementForm));
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mOkButton = new System.Windows.Forms.Button();
            this.mLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.mPanelWidthTextBox = new System.Windows.Forms.TextBox();
            this.mPanelHeightTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.mTextHeightTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mJobNumberTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.mInvertorNumberTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mLayersComboBox = new System.Windows.Forms.ComboBox();
            this.mSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.mNumStringsPerMPPTTextBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.nNumMPPTsTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.mMPPTLetterTextBox = new System.Windows.Forms.TextBox();
            this.mStringWidthTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.mSequencesTextBox = new System.Windows.Forms.TextBox();
            this.mClear = new System.Windows.Forms.Button();
            this.mSettingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mCancelButton
            // 
            this.mCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mCancelButton.Location = new System.Drawing.Point(347, 431);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 0;
            this.mCancelButton.Text = "Close";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mOkButton
            // 
            this.mOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mOkButton.Location = new System.Drawing.Point(15, 258);
            this.mOkButton.Name = "mOkButton";
            this.mOkButton.Size = new System.Drawing.Size(75, 23);
            this.mOkButton.TabIndex = 1;
            this.mOkButton.Text = "Add Strings";
            this.mOkButton.UseVisualStyleBackColor = true;
            this.mOkButton.Click += new System.EventHandler(this.mOkButton_Click);
            // 
            // mLinkLabel
            // 
            this.mLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mLinkLabel.AutoSize = true;
            this.mLinkLabel.Location = new System.Drawing.Point(11, 436);
            this.mLinkLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mLinkLabel.Name = "mLinkLabel";
            this.mLinkLabel.Size = new System.Drawing.Size(127, 13);
            this.mLinkLabel.TabIndex = 109;
            this.mLinkLabel.TabStop = true;
            this.mLinkLabel.Text = "www.obtevio.com";
            this.mLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mLinkLabel_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 115;
            this.label4.Text = "Panel Size:";
            // 
            // mPanelWidthTextBox
            // 
            this.mPanelWidthTextBox.Location = new System.Drawing.Point(86, 17);
            this.mPanelWidthTextBox.Name = "mPanelWidthTextBox";
            this.mPanelWidthTextBox.ReadOnly = true;
            this.mPanelWidthTextBox.Size = new System.Drawing.Size(103, 20);
            this.mPanelWidthTextBox.TabIndex = 116;
            // 
            // mPanelHeightTextBox
            // 
            this.mPanelHeightTextBox.Location = new System.Drawing.Point(215, 17);
            this.mPanelHeightTextBox.Name = "mPanelHeightTextBox";
            this.mPanelHeightTextBox.ReadOnly = true;
            this.mPanelHeightTextBox.Size = new System.Drawing.Size(103, 20);
            this.mPanelHeightTextBox.TabIndex = 117;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(195, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 13);
            this.label5.TabIndex = 118;
            this.label5.Text = "X";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 119;
            this.label6.Text = "Line Width:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 110);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 121;
            this.label7.Text = "Tag Height:";
            // 
            // mTextHeightTextBox
            // 
            this.mTextHeightTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTextHeightTextBox.Location = new System.Drawing.Point(109, 107);
            this.mTextHeightTextBox.Name = "mTextHeightTextBox";
            this.mTextHeightTextBox.Size = new System.Drawing.Size(285, 20);
            this.mTextHeightTextBox.TabIndex = 122;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 228);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 13);
            this.label8.TabIndex = 123;
            this.label8.Text = "Tag:";
            // 
            // mJobNumberTextBox
            // 
            this.mJobNumberTextBox.Location = new System.Drawing.Point(127, 225);
            this.mJobNumberTextBox.Name = "mJobNumberTextBox";
            this.mJobNumberTextBox.Size = new System.Drawing.Size(53, 20);
            this.mJobNumberTextBox.TabIndex = 124;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(104, 223);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(18, 20);
            this.label9.TabIndex = 125;
            this.label9.Text = "+";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(187, 225);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(13, 20);
            this.label10.TabIndex = 126;
            this.label10.Text = "/";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mInvertorNumberTextBox
            // 
            this.mInvertorNumberTextBox.Location = new System.Drawing.Point(206, 225);
            this.mInvertorNumberTextBox.Name = "mInvertorNumberTextBox";
            this.mInvertorNumberTextBox.Size = new System.Drawing.Size(53, 20);
            this.mInvertorNumberTextBox.TabIndex = 127;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Layer:";
            // 
            // mLayersComboBox
            // 
            this.mLayersComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLayersComboBox.FormattingEnabled = true;
            this.mLayersComboBox.Location = new System.Drawing.Point(109, 30);
            this.mLayersComboBox.Name = "mLayersComboBox";
            this.mLayersComboBox.Size = new System.Drawing.Size(285, 21);
            this.mLayersComboBox.TabIndex = 114;
            // 
            // mSettingsGroupBox
            // 
            this.mSettingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSettingsGroupBox.Controls.Add(this.mClear);
            this.mSettingsGroupBox.Controls.Add(this.mNumStringsPerMPPTTextBox);
            this.mSettingsGroupBox.Controls.Add(this.label17);
            this.mSettingsGroupBox.Controls.Add(this.nNumMPPTsTextBox);
            this.mSettingsGroupBox.Controls.Add(this.label15);
            this.mSettingsGroupBox.Controls.Add(this.mMPPTLetterTextBox);
            this.mSettingsGroupBox.Controls.Add(this.mLayersComboBox);
            this.mSettingsGroupBox.Controls.Add(this.label1);
            this.mSettingsGroupBox.Controls.Add(this.mInvertorNumberTextBox);
            this.mSettingsGroupBox.Controls.Add(this.label10);
            this.mSettingsGroupBox.Controls.Add(this.label9);
            this.mSettingsGroupBox.Controls.Add(this.mOkButton);
            this.mSettingsGroupBox.Controls.Add(this.mJobNumberTextBox);
            this.mSettingsGroupBox.Controls.Add(this.label8);
            this.mSettingsGroupBox.Controls.Add(this.mTextHeightTextBox);
            this.mSettingsGroupBox.Controls.Add(this.label7);
            this.mSettingsGroupBox.Controls.Add(this.label6);
            this.mSettingsGroupBox.Controls.Add(this.mStringWidthTextBox);
            this.mSettingsGroupBox.Location = new System.Drawing.Point(12, 126);
            this.mSettingsGroupBox.Name = "mSettingsGroupBox";
            this.mSettingsGroupBox.Size = new System.Drawing.Size(410, 294);
            this.mSettingsGroupBox.TabIndex = 131;
            this.mSettingsGroupBox.TabStop = false;
            this.mSettingsGroupBox.Text = "String Settings";
            // 
            // mNumStringsPerMPPTTextBox
            // 
            this.mNumStringsPerMPPTTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mNumStringsPerMPPTTextBox.Location = new System.Drawing.Point(109, 188);
            this.mNumStringsPerMPPTTextBox.Name = "mNumStringsPerMPPTTextBox";
            this.mNumStringsPerMPPTTextBox.Size = new System.Drawing.Size(285, 20);
            this.mNumStringsPerMPPTTextBox.TabIndex = 135;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(14, 191);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(87, 13);
            this.label17.TabIndex = 134;
            this.label17.Text = "# Strings/MPPT:";
            // 
            // nNumMPPTsTextBox
            // 
            this.nNumMPPTsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nNumMPPTsTextBox.Location = new System.Drawing.Point(109, 148);
            this.nNumMPPTsTextBox.Name = "nNumMPPTsTextBox";
            this.nNumMPPTsTextBox.Size = new System.Drawing.Size(285, 20);
            this.nNumMPPTsTextBox.TabIndex = 133;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(14, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(75, 13);
            this.label15.TabIndex = 132;
            this.label15.Text = "Num. MPPT\'s:";
            // 
            // mMPPTLetterTextBox
            // 
            this.mMPPTLetterTextBox.Location = new System.Drawing.Point(274, 225);
            this.mMPPTLetterTextBox.MaxLength = 1;
            this.mMPPTLetterTextBox.Name = "mMPPTLetterTextBox";
            this.mMPPTLetterTextBox.Size = new System.Drawing.Size(32, 20);
            this.mMPPTLetterTextBox.TabIndex = 129;
            // 
            // mStringWidthTextBox
            // 
            this.mStringWidthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mStringWidthTextBox.Location = new System.Drawing.Point(109, 69);
            this.mStringWidthTextBox.Name = "mStringWidthTextBox";
            this.mStringWidthTextBox.Size = new System.Drawing.Size(285, 20);
            this.mStringWidthTextBox.TabIndex = 120;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(14, 86);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 136;
            this.button1.Text = "Run Solver";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.mSolverButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 13);
            this.label3.TabIndex = 132;
            this.label3.Text = "Solution String Lengths:";
            // 
            // mSequencesTextBox
            // 
            this.mSequencesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSequencesTextBox.Location = new System.Drawing.Point(136, 52);
            this.mSequencesTextBox.Name = "mSequencesTextBox";
            this.mSequencesTextBox.ReadOnly = true;
            this.mSequencesTextBox.Size = new System.Drawing.Size(258, 20);
            this.mSequencesTextBox.TabIndex = 133;
            // 
            // mClear
            // 
            this.mClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mClear.Location = new System.Drawing.Point(319, 224);
            this.mClear.Name = "mClear";
            this.mClear.Size = new System.Drawing.Size(75, 23);
            this.mClear.TabIndex = 137;
            this.mClear.Text = "Clear";
            this.mClear.UseVisualStyleBackColor = true;
            this.mClear.Click += new System.EventHandler(this.mClear_Click);
            // 
            // StringPlacementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 461);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mSequencesTextBox);
            this.Controls.Add(this.mSettingsGroupBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.mPanelHeightTextBox);
            this.Controls.Add(this.mPanelWidthTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.mLinkLabel);
            this.Controls.Add(this.mCancelButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1200, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 500);
            this.Name = "StringPlacementForm";
            this.Text = "Branch - String Interface";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StringPlacementForm_FormClosing);
            this.Load += new System.EventHandler(this.StringPlacementForm_Load);
            this.mSettingsGroupBox.ResumeLayout(false);
            this.mSettingsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Button mOkButton;
        public System.Windows.Forms.LinkLabel mLinkLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox mPanelWidthTextBox;
        private System.Windows.Forms.TextBox mPanelHeightTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox mTextHeightTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox mJobNumberTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox mInvertorNumberTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox mLayersComboBox;
        private System.Windows.Forms.GroupBox mSettingsGroupBox;
        private System.Windows.Forms.TextBox mMPPTLetterTextBox;
        private System.Windows.Forms.TextBox mNumStringsPerMPPTTextBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox nNumMPPTsTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox mStringWidthTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox mSequencesTextBox;
        private System.Windows.Forms.Button mClear;
    }
}
