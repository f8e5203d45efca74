/*
 * Provides a row of buttons that act on a report list: save to file, add, copy, drop the table,
 * delete its contents and find text. The control learns its targets from two events.
 * DbReportList's InitList supplies the list control, whose Tag holds the PDList, and
 * DataBaseControl's DataControlChange supplies the InitData that does the database work. Each
 * button handler first checks that the references it needs are set and otherwise does nothing. Add
 * and Copy hand the item either to AddItem subscribers or to the report list's default edit form,
 * then append it to the view only if it came back saved.
 */
using System;
using System.Windows.Forms;
using Base;

namespace InitDatabase
{
    public class EditReportList : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Report list that announces its list control through InitList; Drop and Delete reload it
        /// afterwards.
        /// </summary>
        private DbReportList reportListControl = null;
        private DataBaseControl dataBaseControl = null;
        /// <summary>
        /// List control announced by InitList. Its Tag is expected to hold the PDList that the
        /// buttons work on.
        /// </summary>
        private System.Windows.Forms.Control ListControl = null;
        /// <summary>
        /// Set from the sender of DataControlChange. It stays null when the sender is not an
        /// InitData, which disables every button except Save.
        /// </summary>
        public InitData DataControl = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpBxControl;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDrop;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox grpBxFind;
        private System.Windows.Forms.TextBox txtBxFind;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Button btnCopy;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("None"),
            System.ComponentModel.Description("Data base control")
        ]
        public DataBaseControl DataBaseControl
        {
            get
            {
                return dataBaseControl;
            }
            set
            {
                dataBaseControl = value;
                // The handler is attached only for a non-null value. DataControl stays null until
                // that control raises DataControlChange.
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += new System.EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }

        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            DataControl = sender as InitData;
        }
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("None"),
            System.ComponentModel.Description("ReportList control")
        ]
        public DbReportList ReportListControl
        {
            get
            {
                return reportListControl;
            }
            set
            {
                reportListControl = value;
                if (reportListControl != null)
                {
                    // ListControl is known only after the report list raises InitList, so buttons
                    // do nothing before that.
                    reportListControl.InitList += new System.EventHandler(reportListControl_InitList);
                }
            }
        }

        private void reportListControl_InitList(object sender, EventArgs e)
        {
            // Senders that are not controls are ignored, which leaves any earlier list control in
            // place.
            if (sender is System.Windows.Forms.Control)
                ListControl = sender as System.Windows.Forms.Control;
        }

        #region Add _  ver_  Find
        bool addVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("AddVisible")
        ]
        public bool AddVisible
        {
            // Each visibility setter stores the flag, applies it to its button and repaints; the
            // same pattern holds for Copy, Save, Drop and Delete.
            set
            {
                addVisible = value;
                btnAdd.Visible = addVisible;
                Invalidate();
            }
            get { return addVisible; }
        }

        bool copyVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("CopyVisible")
        ]
        public bool CopyVisible
        {
            set
            {
                copyVisible = value;
                btnCopy.Visible = copyVisible;
                Invalidate();
            }
            get { return copyVisible; }
        }
        bool findVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("FindVisible")
        ]
        public bool FindVisible
        {
            set
            {
                findVisible = value;
                // Hides the whole find group, so the text box disappears together with the Find
                // button.
                grpBxFind.Visible = findVisible;
                Invalidate();
            }
            get { return findVisible; }
        }
        #endregion
        #region Save, Drop _  (ver_  Find)
        bool saveVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("SaveVisible")
        ]
        public bool SaveVisible
        {
            set
            {
                saveVisible = value;
                btnSave.Visible = saveVisible;
                Invalidate();
            }
            get { return saveVisible; }
        }
        bool dropVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("DropVisible")
        ]
        public bool DropVisible
        {
            set
            {
                dropVisible = value;
                btnDrop.Visible = dropVisible;
                Invalidate();
            }
            get { return dropVisible; }
        }
        #endregion

        bool deleteVisible = true;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(true),
            System.ComponentModel.Description("DeleteVisible")
        ]
        public bool DeleteVisible
        {
            set
            {
                deleteVisible = value;
                btnDelete.Visible = deleteVisible;
                Invalidate();
            }
            get { return deleteVisible; }
        }

        string tittle = "";
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(""),
            System.ComponentModel.Description("Tittle")
        ]
        public string Tittle
        {
            // Stores the title and shows it as the group box caption. It also serves as the
            // caption of the confirmation boxes for Drop and Delete.
            set
            {
                tittle = value;
                grpBxControl.Text = tittle;
                Invalidate();
            }
            get { return tittle; }
        }
        /// <summary>
        /// F1 and F2 open help files at the keyword "EditReportList" and return true to mark the
        /// key as handled. Other keys go to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                System.Windows.Forms.HelpNavigator navigator = new System.Windows.Forms.HelpNavigator();
                navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "EditReportList");
                return true;
            }
            else
            {
                if (keyData == Keys.F2)
                {
                    System.Windows.Forms.HelpNavigator navigator = new System.Windows.Forms.HelpNavigator();
                    navigator = HelpNavigator.KeywordIndex;
                    Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "EditReportList");
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks a Yes/No question with a question icon; Drop and Delete go ahead only when Yes is
        /// returned.
        /// </summary>
        private static DialogResult ShowQuestion(string text, string tittle)
        {
            return MessageBox.Show(text, tittle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        /// <summary>
        /// When it has subscribers, Add and Copy raise it with the item as sender instead of
        /// opening the report list's edit form. A handler signals success by setting the item's
        /// Saved flag.
        /// </summary>
        public event System.EventHandler AddItem;
        /// <summary>
        /// Raises AddItem with the given item as sender, and does nothing when no handler is
        /// attached.
        /// </summary>
        protected void OnAddItem(object Item, System.EventArgs e)
        {
            if (AddItem != null)
                AddItem(Item, e);
        }

        public EditReportList()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Save needs only the report list and its list control, not DataControl.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (reportListControl != null && ListControl != null)
            {
                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                // FilterIndex is one-based, so 2 preselects the all-files filter.
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;
                DialogResult dlgRes = dlg.ShowDialog();

                if (dlgRes == System.Windows.Forms.DialogResult.OK)
                {
                    // Nothing is written when the Tag is not a PDList, even after the user
                    // confirms the dialog.
                    PDList pdList = ListControl.Tag as PDList;
                    if (pdList != null)
                        pdList.SaveAsFile(dlg.FileName, "", null, false);
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool create = false;
            if (DataControl != null &&
                reportListControl != null &&
                ListControl != null &&
                ListControl.Tag != null)
            {
                PDList list = ListControl.Tag as PDList;

                // An empty list means no columns have been built yet, so the first new item also
                // creates the headers.
                if (list.pdBaseList.Count == 0)
                    create = true;

                PDBase item = list.NewItem();
                if (item != null)
                {
                    if (create)
                    {
                        // Builds one header from infoDisplay followed by one header per field in
                        // the query's report list; for example, three report fields give four
                        // columns.
                        item.populate();
                        (ListControl as ListView).Columns.Add(item.infoDisplay);
                        foreach (Base.Field field in item.DmObject.Query.fieldlist.ReportList())
                            (ListControl as ListView).Columns.Add(field.DisplayName);
                    }

                    if (item.Id != null && !item.Id.UniqueId)
                        item.Id.IsNull = true;

                    // Cleared before editing so that the check after the editor adds the item to
                    // the view only if the editor saved it.
                    item.Saved = false;

                    // Subscribers replace the default edit form, which otherwise opens with font
                    // size "9" and Times New Roman.
                    if (AddItem != null)
                    {
                        AddItem(item, e);
                    }
                    else
                        reportListControl.CreateEditForm(item, "9", "Times new roman");

                    if (DataControl != null && item.Saved)
                        DataControl.AddListViewItem(ListControl, item);
                }
            }
        }

        private void btnDrop_Click(object sender, EventArgs e)
        {
            if (DataControl != null &&
                reportListControl != null &&
                ListControl != null)
            {
                // After dropping, the report list is reinitialised so the view reflects the
                // emptied table.
                if (EditReportList.ShowQuestion("Are you sure?", Tittle) == DialogResult.Yes)
                {
                    DataControl.dropTableContents(ListControl);
                    reportListControl.init(true, "", false);
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (DataControl != null &&
                reportListControl != null &&
                ListControl != null)
            {
                if (EditReportList.ShowQuestion("Are you sure?", Tittle) == DialogResult.Yes)
                {
                    // Same confirm-then-reload sequence as Drop, but the contents are removed
                    // through DeleteListContents.
                    DataControl.DeleteListContents(ListControl);
                    reportListControl.init(true, "", false);
                }
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            if (DataControl != null &&
                reportListControl != null &&
                ListControl != null)
            {
                // Passes the find text exactly as typed to FindInBox, together with the announced
                // list control.
                DataControl.FindInBox(ListControl, txtBxFind.Text);
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Copy also requires the list control to be a ListView whose Tag is a PDList. Without
            // a selected item, nothing happens.
            if (DataControl != null &&
                reportListControl != null &&
                ListControl != null && ListControl.Tag != null &&
                ListControl is ListView && ListControl.Tag is PDList)
            {
                PDList list = ListControl.Tag as PDList;

                PDBase item = list.SelectedItem;
                if (item != null)
                {
                    // Clearing strId and Saved sends the selected item through the same edit flow
                    // as Add. After a successful save, the same AddListViewItem call runs.
                    item.Id.strId = "";
                    item.Saved = false;

                    if (AddItem != null)
                    {
                        AddItem(item, e);
                    }
                    else
                        reportListControl.CreateEditForm(item, "9", "Times new roman");

                    if (DataControl != null && item.Saved)
                        DataControl.AddListViewItem(ListControl, item);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the base class disposes the child
            // buttons.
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
            this.grpBxControl = new System.Windows.Forms.GroupBox();
            this.grpBxFind = new System.Windows.Forms.GroupBox();
            this.txtBxFind = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDrop = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.grpBxControl.SuspendLayout();
            this.grpBxFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBxControl
            // 
            this.grpBxControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grpBxControl.Controls.Add(this.btnCopy);
            this.grpBxControl.Controls.Add(this.grpBxFind);
            this.grpBxControl.Controls.Add(this.btnSave);
            this.grpBxControl.Controls.Add(this.btnDrop);
            this.grpBxControl.Controls.Add(this.btnDelete);
            this.grpBxControl.Controls.Add(this.btnAdd);
            this.grpBxControl.Location = new System.Drawing.Point(3, 3);
            this.grpBxControl.Name = "grpBxControl";
            this.grpBxControl.Size = new System.Drawing.Size(203, 97);
            this.grpBxControl.TabIndex = 0;
            this.grpBxControl.TabStop = false;
            // 
            // grpBxFind
            // 
            this.grpBxFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grpBxFind.Controls.Add(this.txtBxFind);
            this.grpBxFind.Controls.Add(this.btnFind);
            this.grpBxFind.Location = new System.Drawing.Point(6, 47);
            this.grpBxFind.Name = "grpBxFind";
            this.grpBxFind.Size = new System.Drawing.Size(193, 43);
            this.grpBxFind.TabIndex = 82;
            this.grpBxFind.TabStop = false;
            // 
            // txtBxFind
            // 
            this.txtBxFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtBxFind.Location = new System.Drawing.Point(6, 14);
            this.txtBxFind.Name = "txtBxFind";
            this.txtBxFind.Size = new System.Drawing.Size(127, 20);
            this.txtBxFind.TabIndex = 78;
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFind.Location = new System.Drawing.Point(147, 14);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(40, 23);
            this.btnFind.TabIndex = 79;
            this.btnFind.Text = "Find";
            this.btnFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnSave
            // 
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(4, 19);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(40, 23);
            this.btnSave.TabIndex = 81;
            this.btnSave.Text = "Save ";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDrop
            // 
            this.btnDrop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDrop.Location = new System.Drawing.Point(120, 19);
            this.btnDrop.Name = "btnDrop";
            this.btnDrop.Size = new System.Drawing.Size(40, 23);
            this.btnDrop.TabIndex = 80;
            this.btnDrop.Text = "Drop table";
            this.btnDrop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDrop.UseVisualStyleBackColor = true;
            this.btnDrop.Click += new System.EventHandler(this.btnDrop_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.Location = new System.Drawing.Point(162, 19);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(31, 23);
            this.btnDelete.TabIndex = 79;
            this.btnDelete.Text = "Del";
            this.btnDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdd.Location = new System.Drawing.Point(45, 19);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(34, 23);
            this.btnAdd.TabIndex = 78;
            this.btnAdd.Text = "Add";
            this.btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCopy.Location = new System.Drawing.Point(80, 19);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(39, 23);
            this.btnCopy.TabIndex = 83;
            this.btnCopy.Text = "Copy";
            this.btnCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // EditReportList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxControl);
            this.MinimumSize = new System.Drawing.Size(210, 110);
            this.Name = "EditReportList";
            this.Size = new System.Drawing.Size(210, 110);
            this.grpBxControl.ResumeLayout(false);
            this.grpBxFind.ResumeLayout(false);
            this.grpBxFind.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
