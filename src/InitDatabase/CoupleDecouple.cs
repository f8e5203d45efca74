/*
 * Links a source DbReportList to a target DbReportList. Setting the two properties attaches the
 * drag handlers, so both must be set before dragging or clicking does anything. Both the Couple
 * button and a drop end in couple(), which raises Couple and then calls UpdateSelectedItem(true)
 * on the target list. Nothing is coupled here: the subscribed handlers read the rows' Tag objects
 * and do the work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InitDatabase
{
    /// <summary>
    /// Couples an item of the source list (e.g. a Parameter) to an item of the target list (e.g.
    /// a CanLibRec): drag the source row onto the target row, or select both and press Couple.
    /// Couple and DeCouple are raised with the target's PDBase as sender; Couple carries the
    /// source's PDBase in CoupleEventArgs.Source. The handlers do the coupling.
    /// </summary>
    public class CoupleDecouple : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// While this is null, selected() returns null, so the buttons do nothing.
        /// </summary>
        private DbReportList sourceReportListControl = null;
        private DbReportList targetReportListControl = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpBxCouple;
        private System.Windows.Forms.Button btnCouple;
        private System.Windows.Forms.Button btnDecouple;

        /// <summary>
        /// Sender is the target row's Tag. Couple gets a CoupleEventArgs holding the source row's
        /// Tag, and DeCouple gets EventArgs.Empty.
        /// </summary>
        public event System.EventHandler Couple;
        public event System.EventHandler DeCouple;

        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("None"),
            System.ComponentModel.Description("Source ReportList control")
        ]
        public DbReportList SourceReportListControl
        {
            get { return sourceReportListControl; }
            set
            {
                // Every set adds another ItemDrag handler, and no handler is ever removed from an
                // earlier control.
                sourceReportListControl = value;
                if (sourceReportListControl != null)
                    sourceReportListControl.ReportListView.ItemDrag += new ItemDragEventHandler(source_ItemDrag);
            }
        }

        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("None"),
            System.ComponentModel.Description("Target ReportList control")
        ]
        public DbReportList TargetReportListControl
        {
            get { return targetReportListControl; }
            set
            {
                targetReportListControl = value;
                if (targetReportListControl != null)
                {
                    ListView target = targetReportListControl.ReportListView;
                    // Without AllowDrop, the target list never raises DragEnter or DragDrop.
                    target.AllowDrop = true;
                    target.DragEnter += new DragEventHandler(target_DragEnter);
                    target.DragDrop += new DragEventHandler(target_DragDrop);
                }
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
                // The title appears as the group box caption around the two buttons.
                grpBxCouple.Text = tittle;
                Invalidate();
            }
            get { return tittle; }
        }

        public CoupleDecouple()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the first selected row, or null when the list is unset or nothing is selected.
        /// With several rows selected, only the first is used.
        /// </summary>
        private static ListViewItem selected(DbReportList list)
        {
            if (list != null && list.ReportListView.SelectedItems.Count > 0)
                return list.ReportListView.SelectedItems[0];
            return null;
        }

        /// <summary>
        /// Raises Couple for two rows that both carry an item, then shows the target row again.
        /// </summary>
        private void couple(ListViewItem source, ListViewItem target)
        {
            // A row without a Tag, a missing row or no subscriber makes this a no-op, so the
            // target list is not refreshed either.
            if (source != null && source.Tag != null && target != null && target.Tag != null && Couple != null)
            {
                Couple(target.Tag, new CoupleEventArgs(source.Tag));
                targetReportListControl.UpdateSelectedItem(true);
            }
        }

        private void btnCouple_Click(object sender, EventArgs e)
        {
            couple(selected(sourceReportListControl), selected(targetReportListControl));
        }

        private void btnDecouple_Click(object sender, EventArgs e)
        {
            ListViewItem target = selected(targetReportListControl);
            // Decoupling needs only the target row. Its Tag is passed as the sender, the same as
            // for Couple.
            if (target != null && target.Tag != null && DeCouple != null)
            {
                DeCouple(target.Tag, EventArgs.Empty);
                targetReportListControl.UpdateSelectedItem(true);
            }
        }

        private void source_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged ListViewItem itself is the drag data, offered only as a link.
            sourceReportListControl.ReportListView.DoDragDrop(e.Item, DragDropEffects.Link);
        }

        private void target_DragEnter(object sender, DragEventArgs e)
        {
            // Any other kind of data leaves the effect at None, so the list refuses the drop.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
                e.Effect = DragDropEffects.Link;
        }

        /// <summary>
        /// The row under the drop point becomes the selected target and is coupled.
        /// </summary>
        private void target_DragDrop(object sender, DragEventArgs e)
        {
            ListView target = targetReportListControl.ReportListView;
            // DragEventArgs gives screen coordinates, and GetItemAt needs client coordinates.
            Point drop = target.PointToClient(new Point(e.X, e.Y));
            ListViewItem targetItem = target.GetItemAt(drop.X, drop.Y);
            if (targetItem != null)
            {
                // The selection is cleared first so that the dropped-on row is the only selected
                // one. UpdateSelectedItem then works on that row.
                target.SelectedItems.Clear();
                targetItem.Selected = true;
                // The cast yields null when the data is not a ListViewItem, and couple() then does
                // nothing.
                couple(e.Data.GetData(typeof(ListViewItem)) as ListViewItem, targetItem);
            }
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
            this.grpBxCouple = new System.Windows.Forms.GroupBox();
            this.btnCouple = new System.Windows.Forms.Button();
            this.btnDecouple = new System.Windows.Forms.Button();
            this.grpBxCouple.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxCouple
            // 
            this.grpBxCouple.Controls.Add(this.btnCouple);
            this.grpBxCouple.Controls.Add(this.btnDecouple);
            this.grpBxCouple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBxCouple.Location = new System.Drawing.Point(0, 0);
            this.grpBxCouple.Name = "grpBxCouple";
            this.grpBxCouple.Size = new System.Drawing.Size(153, 49);
            this.grpBxCouple.TabIndex = 0;
            this.grpBxCouple.TabStop = false;
            // 
            // btnCouple
            // 
            this.btnCouple.Location = new System.Drawing.Point(6, 19);
            this.btnCouple.Name = "btnCouple";
            this.btnCouple.Size = new System.Drawing.Size(65, 23);
            this.btnCouple.TabIndex = 0;
            this.btnCouple.Text = "Couple";
            this.btnCouple.UseVisualStyleBackColor = true;
            this.btnCouple.Click += new System.EventHandler(this.btnCouple_Click);
            // 
            // btnDecouple
            // 
            this.btnDecouple.Location = new System.Drawing.Point(77, 19);
            this.btnDecouple.Name = "btnDecouple";
            this.btnDecouple.Size = new System.Drawing.Size(70, 23);
            this.btnDecouple.TabIndex = 1;
            this.btnDecouple.Text = "Decouple";
            this.btnDecouple.UseVisualStyleBackColor = true;
            this.btnDecouple.Click += new System.EventHandler(this.btnDecouple_Click);
            // 
            // CoupleDecouple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxCouple);
            this.Name = "CoupleDecouple";
            this.Size = new System.Drawing.Size(153, 49);
            this.grpBxCouple.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
