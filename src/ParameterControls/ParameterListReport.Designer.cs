using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ParameterControls
{
    public partial class ParameterListReport : UserControl
    {
        #region propfields
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("C128ADFF-EE78-4407-9749-9BEF97E68B1E"));
        private InitDatabase.DbReportList dbReportList1;
        private TextBox txtBxFind;
        private GroupBox grpBxFind;
        private Button btnFind;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (pmMenu != null)
                    pmMenu.Dispose();
                if (backgroundImg != null)
                    backgroundImg.Dispose();
                if (backGroundBrush != null)
                    backGroundBrush.Dispose();
                if (RimColorBrush != null)
                    RimColorBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBxFind = new System.Windows.Forms.TextBox();
            this.grpBxFind = new System.Windows.Forms.GroupBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.dbReportList1 = new InitDatabase.DbReportList();
            this.grpBxFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtBxFind
            // 
            this.txtBxFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxFind.Location = new System.Drawing.Point(58, 11);
            this.txtBxFind.Name = "txtBxFind";
            this.txtBxFind.Size = new System.Drawing.Size(265, 20);
            this.txtBxFind.TabIndex = 79;
            // 
            // grpBxFind
            // 
            this.grpBxFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxFind.Controls.Add(this.btnFind);
            this.grpBxFind.Controls.Add(this.txtBxFind);
            this.grpBxFind.Location = new System.Drawing.Point(7, 0);
            this.grpBxFind.Name = "grpBxFind";
            this.grpBxFind.Size = new System.Drawing.Size(329, 32);
            this.grpBxFind.TabIndex = 81;
            this.grpBxFind.TabStop = false;
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(6, 8);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(46, 23);
            this.btnFind.TabIndex = 80;
            this.btnFind.Text = "Find:";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // dbReportList1
            // 
            this.dbReportList1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dbReportList1.DataBaseControl = null;
            this.dbReportList1.Field = "info";
            this.dbReportList1.Location = new System.Drawing.Point(10, 37);
            this.dbReportList1.Name = "dbReportList1";
            this.dbReportList1.PrintImage = null;
            this.dbReportList1.Size = new System.Drawing.Size(326, 440);
            this.dbReportList1.TabIndex = 0;
            this.dbReportList1.UseSingleColumnSorter = true;
            this.dbReportList1.SelectedListItemsChanged += new System.EventHandler(this.dbReportList1_SelectedListItemsChanged_1);
            this.dbReportList1.OpenItem += new System.EventHandler(this.dbReportList1_OpenItem);
            // 
            // ParameterListReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxFind);
            this.Controls.Add(this.dbReportList1);
            this.Name = "ParameterListReport";
            this.Size = new System.Drawing.Size(347, 496);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParameterListReport_MouseUp);
            this.grpBxFind.ResumeLayout(false);
            this.grpBxFind.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
