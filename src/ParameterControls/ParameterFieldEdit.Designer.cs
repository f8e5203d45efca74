namespace ParameterControls {
    partial class ParameterFieldEdit {
        /// <summary>
        /// Verplichte designervariabele.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Alle gebruikte resources opschonen.
        /// </summary>
        /// <param name="disposing">True als beheerde resources moeten worden verwijderd; anders False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-ondersteuning vereist - wijzig de inhoud van deze methode niet met de code-editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnColor2 = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBxUnity = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.chckBxShowGraph = new System.Windows.Forms.CheckBox();
            this.chckBxGraphXaxis = new System.Windows.Forms.CheckBox();
            this.chckBxShowList = new System.Windows.Forms.CheckBox();
            this.chckBxShowReport = new System.Windows.Forms.CheckBox();
            this.cmbBxType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbBxMarker = new System.Windows.Forms.ComboBox();
            this.btnMarkerColor = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.chckBxEditable = new System.Windows.Forms.CheckBox();
            this.chckBxClone = new System.Windows.Forms.CheckBox();
            this.cmbBxSerie = new System.Windows.Forms.ComboBox();
            this.chckBxReadOnly = new System.Windows.Forms.CheckBox();
            this.chckBxFilter = new System.Windows.Forms.CheckBox();
            this.txtBxFilter = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.grpbxDecimals = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbBxXaxis = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.chckBxGraphValue = new System.Windows.Forms.CheckBox();
            this.chckBxXMeasureOnly = new System.Windows.Forms.CheckBox();
            this.grpBxGraph = new System.Windows.Forms.GroupBox();
            this.grpBxXaxis = new System.Windows.Forms.GroupBox();
            this.nmrcTxtbxTaborder = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxLength = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxDecimals = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxWaardeRust = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxWaardeNaar = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxWaardeVan = new LocalComponents.NumericTextbox();
            this.txtBxOrdernr = new LocalComponents.NumericTextbox();
            this.grpbxDecimals.SuspendLayout();
            this.grpBxGraph.SuspendLayout();
            this.grpBxXaxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnColor2
            // 
            this.btnColor2.Location = new System.Drawing.Point(173, 122);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(108, 23);
            this.btnColor2.TabIndex = 88;
            this.btnColor2.Text = "Out of range color ";
            this.btnColor2.UseVisualStyleBackColor = true;
            this.btnColor2.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(237, 50);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(44, 23);
            this.btnColor.TabIndex = 87;
            this.btnColor.Text = "Color ";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 125);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 83;
            this.label6.Text = "Safe Range:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 81;
            this.label5.Text = "Maximum:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 79;
            this.label4.Text = "Minimum:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 78;
            this.label3.Text = "Index:";
            // 
            // txtBxUnity
            // 
            this.txtBxUnity.Location = new System.Drawing.Point(94, 53);
            this.txtBxUnity.Name = "txtBxUnity";
            this.txtBxUnity.Size = new System.Drawing.Size(85, 20);
            this.txtBxUnity.TabIndex = 76;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 77;
            this.label2.Text = "Unit:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 74;
            this.label1.Text = "Description:";
            // 
            // txtBxName
            // 
            this.txtBxName.Location = new System.Drawing.Point(94, 29);
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Size = new System.Drawing.Size(187, 20);
            this.txtBxName.TabIndex = 75;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(206, 398);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 72;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.White;
            this.colorDialog.SolidColorOnly = true;
            // 
            // chckBxShowGraph
            // 
            this.chckBxShowGraph.AutoSize = true;
            this.chckBxShowGraph.Location = new System.Drawing.Point(12, 16);
            this.chckBxShowGraph.Name = "chckBxShowGraph";
            this.chckBxShowGraph.Size = new System.Drawing.Size(120, 17);
            this.chckBxShowGraph.TabIndex = 89;
            this.chckBxShowGraph.Text = "Show field on graph";
            this.chckBxShowGraph.UseVisualStyleBackColor = true;
            this.chckBxShowGraph.CheckedChanged += new System.EventHandler(this.chckBxShowGraph_CheckedChanged);
            // 
            // chckBxGraphXaxis
            // 
            this.chckBxGraphXaxis.AutoSize = true;
            this.chckBxGraphXaxis.Location = new System.Drawing.Point(8, 17);
            this.chckBxGraphXaxis.Name = "chckBxGraphXaxis";
            this.chckBxGraphXaxis.Size = new System.Drawing.Size(90, 17);
            this.chckBxGraphXaxis.TabIndex = 90;
            this.chckBxGraphXaxis.Text = "Use as X axis";
            this.chckBxGraphXaxis.UseVisualStyleBackColor = true;
            this.chckBxGraphXaxis.CheckedChanged += new System.EventHandler(this.chckBxGraphXaxis_CheckedChanged);
            // 
            // chckBxShowList
            // 
            this.chckBxShowList.AutoSize = true;
            this.chckBxShowList.Location = new System.Drawing.Point(3, 177);
            this.chckBxShowList.Name = "chckBxShowList";
            this.chckBxShowList.Size = new System.Drawing.Size(109, 17);
            this.chckBxShowList.TabIndex = 91;
            this.chckBxShowList.Text = "Show field on List";
            this.chckBxShowList.UseVisualStyleBackColor = true;
            // 
            // chckBxShowReport
            // 
            this.chckBxShowReport.AutoSize = true;
            this.chckBxShowReport.Location = new System.Drawing.Point(3, 196);
            this.chckBxShowReport.Name = "chckBxShowReport";
            this.chckBxShowReport.Size = new System.Drawing.Size(120, 17);
            this.chckBxShowReport.TabIndex = 92;
            this.chckBxShowReport.Text = "Show field on report";
            this.chckBxShowReport.UseVisualStyleBackColor = true;
            // 
            // cmbBxType
            // 
            this.cmbBxType.FormattingEnabled = true;
            this.cmbBxType.Location = new System.Drawing.Point(181, 5);
            this.cmbBxType.Name = "cmbBxType";
            this.cmbBxType.Size = new System.Drawing.Size(80, 21);
            this.cmbBxType.TabIndex = 93;
            this.cmbBxType.SelectedIndexChanged += new System.EventHandler(this.cmbBxType_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(145, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 94;
            this.label7.Text = "Type:";
            // 
            // cmbBxMarker
            // 
            this.cmbBxMarker.FormattingEnabled = true;
            this.cmbBxMarker.Location = new System.Drawing.Point(94, 148);
            this.cmbBxMarker.Name = "cmbBxMarker";
            this.cmbBxMarker.Size = new System.Drawing.Size(107, 21);
            this.cmbBxMarker.TabIndex = 95;
            // 
            // btnMarkerColor
            // 
            this.btnMarkerColor.Location = new System.Drawing.Point(206, 146);
            this.btnMarkerColor.Name = "btnMarkerColor";
            this.btnMarkerColor.Size = new System.Drawing.Size(75, 23);
            this.btnMarkerColor.TabIndex = 96;
            this.btnMarkerColor.Text = "MarkerColor ";
            this.btnMarkerColor.UseVisualStyleBackColor = true;
            this.btnMarkerColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 151);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 13);
            this.label8.TabIndex = 97;
            this.label8.Text = "Marker:";
            // 
            // chckBxEditable
            // 
            this.chckBxEditable.AutoSize = true;
            this.chckBxEditable.Location = new System.Drawing.Point(3, 215);
            this.chckBxEditable.Name = "chckBxEditable";
            this.chckBxEditable.Size = new System.Drawing.Size(119, 17);
            this.chckBxEditable.TabIndex = 98;
            this.chckBxEditable.Text = "Show Field on Form";
            this.chckBxEditable.UseVisualStyleBackColor = true;
            this.chckBxEditable.CheckedChanged += new System.EventHandler(this.chckBxEditable_CheckedChanged);
            // 
            // chckBxClone
            // 
            this.chckBxClone.AutoSize = true;
            this.chckBxClone.Location = new System.Drawing.Point(191, 177);
            this.chckBxClone.Name = "chckBxClone";
            this.chckBxClone.Size = new System.Drawing.Size(78, 17);
            this.chckBxClone.TabIndex = 99;
            this.chckBxClone.Text = "Clone Field";
            this.chckBxClone.UseVisualStyleBackColor = true;
            // 
            // cmbBxSerie
            // 
            this.cmbBxSerie.FormattingEnabled = true;
            this.cmbBxSerie.Location = new System.Drawing.Point(182, 14);
            this.cmbBxSerie.Name = "cmbBxSerie";
            this.cmbBxSerie.Size = new System.Drawing.Size(90, 21);
            this.cmbBxSerie.TabIndex = 100;
            // 
            // chckBxReadOnly
            // 
            this.chckBxReadOnly.AutoSize = true;
            this.chckBxReadOnly.Location = new System.Drawing.Point(126, 215);
            this.chckBxReadOnly.Name = "chckBxReadOnly";
            this.chckBxReadOnly.Size = new System.Drawing.Size(74, 17);
            this.chckBxReadOnly.TabIndex = 101;
            this.chckBxReadOnly.Text = "Read only";
            this.chckBxReadOnly.UseVisualStyleBackColor = true;
            this.chckBxReadOnly.Visible = false;
            // 
            // chckBxFilter
            // 
            this.chckBxFilter.AutoSize = true;
            this.chckBxFilter.Location = new System.Drawing.Point(3, 236);
            this.chckBxFilter.Name = "chckBxFilter";
            this.chckBxFilter.Size = new System.Drawing.Size(63, 17);
            this.chckBxFilter.TabIndex = 102;
            this.chckBxFilter.Text = "Filter on";
            this.chckBxFilter.UseVisualStyleBackColor = true;
            // 
            // txtBxFilter
            // 
            this.txtBxFilter.Location = new System.Drawing.Point(74, 234);
            this.txtBxFilter.Name = "txtBxFilter";
            this.txtBxFilter.Size = new System.Drawing.Size(207, 20);
            this.txtBxFilter.TabIndex = 103;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 104;
            this.label9.Text = "Decimals:";
            // 
            // grpbxDecimals
            // 
            this.grpbxDecimals.Controls.Add(this.label9);
            this.grpbxDecimals.Controls.Add(this.nmrcTxtbxDecimals);
            this.grpbxDecimals.Location = new System.Drawing.Point(3, 386);
            this.grpbxDecimals.Name = "grpbxDecimals";
            this.grpbxDecimals.Size = new System.Drawing.Size(157, 33);
            this.grpbxDecimals.TabIndex = 106;
            this.grpbxDecimals.TabStop = false;
            this.grpbxDecimals.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(166, 79);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 13);
            this.label10.TabIndex = 108;
            this.label10.Text = "Length:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(157, 203);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 13);
            this.label11.TabIndex = 110;
            this.label11.Text = "Taborder:";
            // 
            // cmbBxXaxis
            // 
            this.cmbBxXaxis.FormattingEnabled = true;
            this.cmbBxXaxis.Location = new System.Drawing.Point(183, 39);
            this.cmbBxXaxis.Name = "cmbBxXaxis";
            this.cmbBxXaxis.Size = new System.Drawing.Size(90, 21);
            this.cmbBxXaxis.TabIndex = 111;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(138, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 112;
            this.label12.Text = "Type:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(125, 42);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(47, 13);
            this.label13.TabIndex = 113;
            this.label13.Text = "X Value:";
            // 
            // chckBxGraphValue
            // 
            this.chckBxGraphValue.AutoSize = true;
            this.chckBxGraphValue.Location = new System.Drawing.Point(99, 17);
            this.chckBxGraphValue.Name = "chckBxGraphValue";
            this.chckBxGraphValue.Size = new System.Drawing.Size(98, 17);
            this.chckBxGraphValue.TabIndex = 114;
            this.chckBxGraphValue.Text = "Use as X value";
            this.chckBxGraphValue.UseVisualStyleBackColor = true;
            this.chckBxGraphValue.CheckedChanged += new System.EventHandler(this.chckBxGraphValue_CheckedChanged);
            // 
            // chckBxXMeasureOnly
            // 
            this.chckBxXMeasureOnly.AutoSize = true;
            this.chckBxXMeasureOnly.Location = new System.Drawing.Point(8, 37);
            this.chckBxXMeasureOnly.Name = "chckBxXMeasureOnly";
            this.chckBxXMeasureOnly.Size = new System.Drawing.Size(187, 17);
            this.chckBxXMeasureOnly.TabIndex = 115;
            this.chckBxXMeasureOnly.Text = "X axis show measured values only";
            this.chckBxXMeasureOnly.UseVisualStyleBackColor = true;
            // 
            // grpBxGraph
            // 
            this.grpBxGraph.Controls.Add(this.chckBxShowGraph);
            this.grpBxGraph.Controls.Add(this.label12);
            this.grpBxGraph.Controls.Add(this.cmbBxSerie);
            this.grpBxGraph.Controls.Add(this.cmbBxXaxis);
            this.grpBxGraph.Controls.Add(this.label13);
            this.grpBxGraph.Location = new System.Drawing.Point(3, 256);
            this.grpBxGraph.Name = "grpBxGraph";
            this.grpBxGraph.Size = new System.Drawing.Size(278, 67);
            this.grpBxGraph.TabIndex = 116;
            this.grpBxGraph.TabStop = false;
            // 
            // grpBxXaxis
            // 
            this.grpBxXaxis.Controls.Add(this.chckBxGraphXaxis);
            this.grpBxXaxis.Controls.Add(this.chckBxGraphValue);
            this.grpBxXaxis.Controls.Add(this.chckBxXMeasureOnly);
            this.grpBxXaxis.Location = new System.Drawing.Point(3, 326);
            this.grpBxXaxis.Name = "grpBxXaxis";
            this.grpBxXaxis.Size = new System.Drawing.Size(200, 56);
            this.grpBxXaxis.TabIndex = 117;
            this.grpBxXaxis.TabStop = false;
            // 
            // nmrcTxtbxTaborder
            // 
            this.nmrcTxtbxTaborder.AllowSpace = false;
            this.nmrcTxtbxTaborder.Location = new System.Drawing.Point(216, 200);
            this.nmrcTxtbxTaborder.Name = "nmrcTxtbxTaborder";
            this.nmrcTxtbxTaborder.numberNotation = "en-US";
            this.nmrcTxtbxTaborder.Size = new System.Drawing.Size(65, 20);
            this.nmrcTxtbxTaborder.TabIndex = 109;
            // 
            // nmrcTxtbxLength
            // 
            this.nmrcTxtbxLength.AllowSpace = false;
            this.nmrcTxtbxLength.Location = new System.Drawing.Point(224, 76);
            this.nmrcTxtbxLength.Name = "nmrcTxtbxLength";
            this.nmrcTxtbxLength.numberNotation = "en-US";
            this.nmrcTxtbxLength.Size = new System.Drawing.Size(57, 20);
            this.nmrcTxtbxLength.TabIndex = 107;
            // 
            // nmrcTxtbxDecimals
            // 
            this.nmrcTxtbxDecimals.AllowSpace = false;
            this.nmrcTxtbxDecimals.Location = new System.Drawing.Point(81, 9);
            this.nmrcTxtbxDecimals.Name = "nmrcTxtbxDecimals";
            this.nmrcTxtbxDecimals.numberNotation = "en-US";
            this.nmrcTxtbxDecimals.Size = new System.Drawing.Size(66, 20);
            this.nmrcTxtbxDecimals.TabIndex = 105;
            // 
            // nmrcTxtbxWaardeRust
            // 
            this.nmrcTxtbxWaardeRust.AllowSpace = false;
            this.nmrcTxtbxWaardeRust.Location = new System.Drawing.Point(94, 122);
            this.nmrcTxtbxWaardeRust.Name = "nmrcTxtbxWaardeRust";
            this.nmrcTxtbxWaardeRust.numberNotation = "en-US";
            this.nmrcTxtbxWaardeRust.Size = new System.Drawing.Size(66, 20);
            this.nmrcTxtbxWaardeRust.TabIndex = 84;
            // 
            // nmrcTxtbxWaardeNaar
            // 
            this.nmrcTxtbxWaardeNaar.AllowSpace = false;
            this.nmrcTxtbxWaardeNaar.Location = new System.Drawing.Point(94, 99);
            this.nmrcTxtbxWaardeNaar.Name = "nmrcTxtbxWaardeNaar";
            this.nmrcTxtbxWaardeNaar.numberNotation = "en-US";
            this.nmrcTxtbxWaardeNaar.Size = new System.Drawing.Size(66, 20);
            this.nmrcTxtbxWaardeNaar.TabIndex = 82;
            // 
            // nmrcTxtbxWaardeVan
            // 
            this.nmrcTxtbxWaardeVan.AllowSpace = false;
            this.nmrcTxtbxWaardeVan.Location = new System.Drawing.Point(94, 76);
            this.nmrcTxtbxWaardeVan.Name = "nmrcTxtbxWaardeVan";
            this.nmrcTxtbxWaardeVan.numberNotation = "en-US";
            this.nmrcTxtbxWaardeVan.Size = new System.Drawing.Size(66, 20);
            this.nmrcTxtbxWaardeVan.TabIndex = 80;
            // 
            // txtBxOrdernr
            // 
            this.txtBxOrdernr.AllowSpace = false;
            this.txtBxOrdernr.Location = new System.Drawing.Point(94, 6);
            this.txtBxOrdernr.Name = "txtBxOrdernr";
            this.txtBxOrdernr.numberNotation = "en-US";
            this.txtBxOrdernr.Size = new System.Drawing.Size(47, 20);
            this.txtBxOrdernr.TabIndex = 73;
            // 
            // ParameterFieldEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxXaxis);
            this.Controls.Add(this.grpBxGraph);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.nmrcTxtbxTaborder);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nmrcTxtbxLength);
            this.Controls.Add(this.grpbxDecimals);
            this.Controls.Add(this.txtBxFilter);
            this.Controls.Add(this.chckBxFilter);
            this.Controls.Add(this.chckBxReadOnly);
            this.Controls.Add(this.chckBxClone);
            this.Controls.Add(this.chckBxEditable);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnMarkerColor);
            this.Controls.Add(this.cmbBxMarker);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbBxType);
            this.Controls.Add(this.chckBxShowReport);
            this.Controls.Add(this.chckBxShowList);
            this.Controls.Add(this.btnColor2);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.nmrcTxtbxWaardeRust);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nmrcTxtbxWaardeNaar);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nmrcTxtbxWaardeVan);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtBxOrdernr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBxUnity);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBxName);
            this.Controls.Add(this.btnOK);
            this.Name = "ParameterFieldEdit";
            this.Size = new System.Drawing.Size(293, 424);
            this.grpbxDecimals.ResumeLayout(false);
            this.grpbxDecimals.PerformLayout();
            this.grpBxGraph.ResumeLayout(false);
            this.grpBxGraph.PerformLayout();
            this.grpBxXaxis.ResumeLayout(false);
            this.grpBxXaxis.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnColor2;
        private System.Windows.Forms.Button btnColor;
        private LocalComponents.NumericTextbox nmrcTxtbxWaardeRust;
        private System.Windows.Forms.Label label6;
        private LocalComponents.NumericTextbox nmrcTxtbxWaardeNaar;
        private System.Windows.Forms.Label label5;
        private LocalComponents.NumericTextbox nmrcTxtbxWaardeVan;
        private System.Windows.Forms.Label label4;
        private LocalComponents.NumericTextbox txtBxOrdernr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBxUnity;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBxName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.CheckBox chckBxShowGraph;
        private System.Windows.Forms.CheckBox chckBxGraphXaxis;
        private System.Windows.Forms.CheckBox chckBxShowList;
        private System.Windows.Forms.CheckBox chckBxShowReport;
        private System.Windows.Forms.ComboBox cmbBxType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbBxMarker;
        private System.Windows.Forms.Button btnMarkerColor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chckBxEditable;
        private System.Windows.Forms.CheckBox chckBxClone;
        private System.Windows.Forms.ComboBox cmbBxSerie;
        private System.Windows.Forms.CheckBox chckBxReadOnly;
        private System.Windows.Forms.CheckBox chckBxFilter;
        private System.Windows.Forms.TextBox txtBxFilter;
        private System.Windows.Forms.Label label9;
        private LocalComponents.NumericTextbox nmrcTxtbxDecimals;
        private System.Windows.Forms.GroupBox grpbxDecimals;
        private LocalComponents.NumericTextbox nmrcTxtbxLength;
        private System.Windows.Forms.Label label10;
        private LocalComponents.NumericTextbox nmrcTxtbxTaborder;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbBxXaxis;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chckBxGraphValue;
        private System.Windows.Forms.CheckBox chckBxXMeasureOnly;
        private System.Windows.Forms.GroupBox grpBxGraph;
        private System.Windows.Forms.GroupBox grpBxXaxis;
    }
}
