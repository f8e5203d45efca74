using System;
using System.Windows.Forms;

namespace InitDatabase
{
    /// <summary>
    /// Choice box that filters a DbReportList. DataSource is a value of an enum (e.g.
    /// Diagnose.Device), whose names are offered. Choosing one raises IndexChange with the
    /// report list's ListView as sender and the chosen value in FilterEventArgs.index; the
    /// handler fills the list.
    /// </summary>
    public class ReportFilter : System.Windows.Forms.UserControl
    {
        private DbReportList reportListControl = null;
        private object dataSource = null;
        private Array values = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpBxFilter;
        private System.Windows.Forms.ComboBox cmbBxFilter;

        public event System.EventHandler IndexChange;

        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("None"),
            System.ComponentModel.Description("ReportList control")
        ]
        public DbReportList ReportListControl
        {
            get { return reportListControl; }
            set { reportListControl = value; }
        }

        /// <summary>
        /// An enum value: its type's names fill the box, none chosen (CurrentIndex -1), so
        /// setting it raises no IndexChange.
        /// </summary>
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(null),
            System.ComponentModel.Description("DataSource")
        ]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                values = null;
                cmbBxFilter.Items.Clear();
                if (dataSource != null && dataSource.GetType().IsEnum)
                {
                    values = Enum.GetValues(dataSource.GetType());
                    cmbBxFilter.Items.AddRange(Enum.GetNames(dataSource.GetType()));
                }
            }
        }

        /// <summary>
        /// Position of the chosen name, -1 for none. Setting it to another name filters the list.
        /// </summary>
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(-1),
            System.ComponentModel.Description("CurrentIndex")
        ]
        public int CurrentIndex
        {
            get { return cmbBxFilter.SelectedIndex; }
            set
            {
                if (value < cmbBxFilter.Items.Count)
                    cmbBxFilter.SelectedIndex = value;
            }
        }

        string tittle = "";
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(""),
            System.ComponentModel.Description("Tittle")
        ]
        public string Tittle
        {
            set
            {
                tittle = value;
                grpBxFilter.Text = tittle;
                Invalidate();
            }
            get { return tittle; }
        }

        public ReportFilter()
        {
            InitializeComponent();
        }

        private void cmbBxFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbBxFilter.SelectedIndex >= 0 && values != null && reportListControl != null && IndexChange != null)
                IndexChange(reportListControl.ReportListView, new FilterEventArgs((int)values.GetValue(cmbBxFilter.SelectedIndex)));
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.grpBxFilter = new System.Windows.Forms.GroupBox();
            this.cmbBxFilter = new System.Windows.Forms.ComboBox();
            this.grpBxFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxFilter
            // 
            this.grpBxFilter.Controls.Add(this.cmbBxFilter);
            this.grpBxFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBxFilter.Location = new System.Drawing.Point(0, 0);
            this.grpBxFilter.Name = "grpBxFilter";
            this.grpBxFilter.Size = new System.Drawing.Size(280, 60);
            this.grpBxFilter.TabIndex = 0;
            this.grpBxFilter.TabStop = false;
            // 
            // cmbBxFilter
            // 
            this.cmbBxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cmbBxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxFilter.Location = new System.Drawing.Point(6, 22);
            this.cmbBxFilter.Name = "cmbBxFilter";
            this.cmbBxFilter.Size = new System.Drawing.Size(266, 21);
            this.cmbBxFilter.TabIndex = 0;
            this.cmbBxFilter.SelectedIndexChanged += new System.EventHandler(this.cmbBxFilter_SelectedIndexChanged);
            // 
            // ReportFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxFilter);
            this.MinimumSize = new System.Drawing.Size(280, 60);
            this.Name = "ReportFilter";
            this.Size = new System.Drawing.Size(280, 60);
            this.grpBxFilter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
