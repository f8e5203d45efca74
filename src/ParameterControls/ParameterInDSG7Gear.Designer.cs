namespace ParameterControls
{
    public partial class ParameterInDSG7Gear
    {

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ParameterRoundControl pRC6;
        private ParameterRoundControl pRC5;
        private ParameterRoundControl pRC4;
        private ParameterRoundControl pRC3;
        private ParameterRoundControl pRC2;
        private ParameterRoundControl pRC1;
        private ParameterRoundControl pRC0;
        private ParameterRoundControl pRC7;
        private ParameterRoundControl pRC9;

        #region Windows Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pRC6 = new ParameterRoundControl();
            this.pRC5 = new ParameterRoundControl();
            this.pRC4 = new ParameterRoundControl();
            this.pRC3 = new ParameterRoundControl();
            this.pRC2 = new ParameterRoundControl();
            this.pRC1 = new ParameterRoundControl();
            this.pRC0 = new ParameterRoundControl();
            this.pRC7 = new ParameterRoundControl();
            this.pRC9 = new ParameterRoundControl();
            this.SuspendLayout();
            // 
            // pRC6
            // 
            this.pRC6.BackColor = System.Drawing.Color.Transparent;
            this.pRC6.ControlTag = 8;
            this.pRC6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC6.Glossiness = 80F;
            this.pRC6.Location = new System.Drawing.Point(339, 50);
            this.pRC6.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC6.Name = "pRC6";
            this.pRC6.RimColor = System.Drawing.Color.White;
            this.pRC6.RoundColor = System.Drawing.Color.Blue;
            this.pRC6.Size = new System.Drawing.Size(50, 50);
            this.pRC6.TabIndex = 38;
            this.pRC6.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC6.ValueText = "6";
            this.pRC6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC5
            // 
            this.pRC5.BackColor = System.Drawing.Color.Transparent;
            this.pRC5.ControlTag = 5;
            this.pRC5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC5.Glossiness = 80F;
            this.pRC5.Location = new System.Drawing.Point(292, 50);
            this.pRC5.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC5.Name = "pRC5";
            this.pRC5.RimColor = System.Drawing.Color.White;
            this.pRC5.RoundColor = System.Drawing.Color.Blue;
            this.pRC5.Size = new System.Drawing.Size(50, 50);
            this.pRC5.TabIndex = 37;
            this.pRC5.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC5.ValueText = "5";
            this.pRC5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC4
            // 
            this.pRC4.BackColor = System.Drawing.Color.Transparent;
            this.pRC4.ControlTag = 4;
            this.pRC4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC4.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC4.Glossiness = 80F;
            this.pRC4.Location = new System.Drawing.Point(247, 50);
            this.pRC4.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC4.Name = "pRC4";
            this.pRC4.RimColor = System.Drawing.Color.White;
            this.pRC4.RoundColor = System.Drawing.Color.Blue;
            this.pRC4.Size = new System.Drawing.Size(50, 50);
            this.pRC4.TabIndex = 36;
            this.pRC4.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC4.ValueText = "4";
            this.pRC4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC3
            // 
            this.pRC3.BackColor = System.Drawing.Color.Transparent;
            this.pRC3.ControlTag = 3;
            this.pRC3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC3.Glossiness = 80F;
            this.pRC3.Location = new System.Drawing.Point(198, 50);
            this.pRC3.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC3.Name = "pRC3";
            this.pRC3.RimColor = System.Drawing.Color.White;
            this.pRC3.RoundColor = System.Drawing.Color.Blue;
            this.pRC3.Size = new System.Drawing.Size(50, 50);
            this.pRC3.TabIndex = 35;
            this.pRC3.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC3.ValueText = "3";
            this.pRC3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC2
            // 
            this.pRC2.BackColor = System.Drawing.Color.Transparent;
            this.pRC2.ControlTag = 2;
            this.pRC2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC2.Glossiness = 80F;
            this.pRC2.Location = new System.Drawing.Point(151, 50);
            this.pRC2.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC2.Name = "pRC2";
            this.pRC2.RimColor = System.Drawing.Color.White;
            this.pRC2.RoundColor = System.Drawing.Color.Blue;
            this.pRC2.Size = new System.Drawing.Size(50, 50);
            this.pRC2.TabIndex = 34;
            this.pRC2.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC2.ValueText = "2";
            this.pRC2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC1
            // 
            this.pRC1.BackColor = System.Drawing.Color.Transparent;
            this.pRC1.ControlTag = 1;
            this.pRC1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC1.Glossiness = 80F;
            this.pRC1.Location = new System.Drawing.Point(102, 50);
            this.pRC1.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC1.Name = "pRC1";
            this.pRC1.RimColor = System.Drawing.Color.White;
            this.pRC1.RoundColor = System.Drawing.Color.Blue;
            this.pRC1.Size = new System.Drawing.Size(50, 50);
            this.pRC1.TabIndex = 33;
            this.pRC1.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC1.ValueText = "1";
            this.pRC1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC0
            // 
            this.pRC0.BackColor = System.Drawing.Color.Transparent;
            this.pRC0.ControlTag = 0;
            this.pRC0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC0.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC0.Glossiness = 80F;
            this.pRC0.Location = new System.Drawing.Point(55, 50);
            this.pRC0.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC0.Name = "pRC0";
            this.pRC0.RimColor = System.Drawing.Color.White;
            this.pRC0.RoundColor = System.Drawing.Color.DarkGreen;
            this.pRC0.Size = new System.Drawing.Size(50, 50);
            this.pRC0.TabIndex = 32;
            this.pRC0.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC0.ValueText = "N";
            this.pRC0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC7
            // 
            this.pRC7.BackColor = System.Drawing.Color.Transparent;
            this.pRC7.ControlTag = 7;
            this.pRC7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC7.Glossiness = 80F;
            this.pRC7.Location = new System.Drawing.Point(10, 50);
            this.pRC7.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC7.Name = "pRC7";
            this.pRC7.RimColor = System.Drawing.Color.White;
            this.pRC7.RoundColor = System.Drawing.Color.DarkGoldenrod;
            this.pRC7.Size = new System.Drawing.Size(50, 50);
            this.pRC7.TabIndex = 31;
            this.pRC7.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC7.ValueText = "R";
            this.pRC7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // pRC9
            // 
            this.pRC9.BackColor = System.Drawing.Color.Transparent;
            this.pRC9.ControlTag = 9;
            this.pRC9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRC9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.pRC9.Glossiness = 80F;
            this.pRC9.Location = new System.Drawing.Point(386, 50);
            this.pRC9.Margin = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.pRC9.Name = "pRC9";
            this.pRC9.RimColor = System.Drawing.Color.White;
            this.pRC9.RoundColor = System.Drawing.Color.Blue;
            this.pRC9.Size = new System.Drawing.Size(50, 50);
            this.pRC9.TabIndex = 39;
            this.pRC9.Tag = new Base.IdBase { Id = "\"4a317102a6e54e03881340da6ca64a17\"", IntId = 1, strId = "4a317102a6e54e03881340da6ca64a17" };
            this.pRC9.ValueText = "7";
            this.pRC9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pRC1_MouseClick);
            // 
            // ParameterInDSG7Gear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pRC9);
            this.Controls.Add(this.pRC6);
            this.Controls.Add(this.pRC5);
            this.Controls.Add(this.pRC4);
            this.Controls.Add(this.pRC3);
            this.Controls.Add(this.pRC2);
            this.Controls.Add(this.pRC1);
            this.Controls.Add(this.pRC0);
            this.Controls.Add(this.pRC7);
            this.Name = "ParameterInDSG7Gear";
            this.Size = new System.Drawing.Size(450, 117);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
