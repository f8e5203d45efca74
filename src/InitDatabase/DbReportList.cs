using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Base;

namespace InitDatabase
{
    /// <summary>
    /// Report list: a ListView whose Tag is the PDList it shows and whose rows carry their PDBase
    /// as Tag. The owner fills the ListView in its InitList handler; this control sorts it by
    /// column, opens, finds, exports and prints its rows.
    /// </summary>
    public class DbReportList : System.Windows.Forms.UserControl
    {
        private DataBaseControl dataBaseControl = null;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpBxReport;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ContextMenu cmReport;
        private System.Windows.Forms.MenuItem mItmExport;
        private System.Windows.Forms.MenuItem mItmExportcsv;
        private System.Windows.Forms.MenuItem mItmPrint;
        private System.Windows.Forms.MenuItem mItmPrintPreview;
        private PrintDocument prnDocument = new PrintDocument();
        private int lijstCount = 0;

        /// <summary>
        /// 1-based column numbers, negative for descending, as ListViewSorter reads them.
        /// </summary>
        private ArrayList sortColumns = new ArrayList();
        /// <summary>
        /// One IListViewSorter per column; columns without one sort as text.
        /// </summary>
        private ArrayList comparers = new ArrayList();

        public event System.EventHandler InitList;
        public event System.EventHandler OpenItem;
        public event System.EventHandler SelectedListItemsChanged;
        public event System.EventHandler SortChange;
        public event System.EventHandler InsertItem;
        public event System.EventHandler ModifyItem;
        public event System.EventHandler CopyItem;
        public event System.EventHandler PasteItem;
        public event System.EventHandler StatusChange;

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
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += new System.EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }

        /// <summary>
        /// A newly opened database reloads the list through InitList.
        /// </summary>
        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            if (sender is InitData)
                init(true, "", true);
        }

        /// <summary>
        /// The rows have this list's menu only while it offers an item; otherwise a right-click on
        /// them opens the owner's menu. Import is the owner's, which gives FList.
        /// </summary>
        bool exportVisible = false;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(false),
            System.ComponentModel.Description("ExportVisible")
        ]
        public bool ExportVisible
        {
            set
            {
                exportVisible = value;
                mItmExport.Visible = exportVisible;
                mItmExportcsv.Visible = exportVisible;
                listView1.ContextMenu = exportVisible || printVisible ? cmReport : null;
            }
            get { return exportVisible; }
        }

        bool printVisible = false;
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(false),
            System.ComponentModel.Description("PrintVisible")
        ]
        public bool PrintVisible
        {
            set
            {
                printVisible = value;
                mItmPrint.Visible = printVisible;
                mItmPrintPreview.Visible = printVisible;
                listView1.ContextMenu = exportVisible || printVisible ? cmReport : null;
            }
            get { return printVisible; }
        }

        /// <summary>
        /// Name of the PDBase property FindInfo searches.
        /// </summary>
        string reportField = "info";
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue("info"),
            System.ComponentModel.Description("Field")
        ]
        public string Field
        {
            set { reportField = value; }
            get { return reportField; }
        }

        /// <summary>
        /// Logo printed centred above the report.
        /// </summary>
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.Description("PrintImage")
        ]
        public Image PrintImage { get; set; }

        /// <summary>
        /// Also the report title and the name of the export file.
        /// </summary>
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
                grpBxReport.Text = tittle;
                Invalidate();
            }
            get { return tittle; }
        }

        /// <summary>
        /// A column click sorts on that column alone; otherwise the column joins the sort columns.
        /// </summary>
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(false),
            System.ComponentModel.Description("UseSingleColumnSorter")
        ]
        public bool UseSingleColumnSorter { get; set; }

        /// <summary>
        /// A read-only list adds, inserts, pastes and imports nothing.
        /// </summary>
        [System.ComponentModel.Category("Custom"),
            System.ComponentModel.DefaultValue(false),
            System.ComponentModel.Description("ReadOnly")
        ]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Fields of the shown columns (PropertyName, FieldType): header of the text export and
        /// column map of the import.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FieldList FList { get; set; }

        internal ListView ReportListView
        {
            get { return listView1; }
        }

        public DbReportList()
        {
            InitializeComponent();
            prnDocument.BeginPrint += new PrintEventHandler(prnDocument_BeginPrint);
            prnDocument.PrintPage += new PrintPageEventHandler(prnDocument_PrintPage);
        }

        protected void OnStatusChange(object status, System.EventArgs e)
        {
            if (StatusChange != null)
                StatusChange(status, e);
        }

        /// <summary>
        /// Raises InitList with the ListView, whose handler fills it. clear empties it first;
        /// resetSort forgets the sort columns; a non-empty info is looked up afterwards.
        /// </summary>
        public void init(bool clear, string info, bool resetSort)
        {
            if (clear)
            {
                listView1.Items.Clear();
                listView1.Columns.Clear();
                listView1.Tag = null;
            }
            if (resetSort)
                sortColumns.Clear();
            if (InitList != null)
                InitList(listView1, EventArgs.Empty);
            if (!string.IsNullOrEmpty(info))
                FindInfo(info);
            OnStatusChange(tittle + ": " + listView1.Items.Count.ToString() + " items", EventArgs.Empty);
        }

        /// <summary>
        /// Adds a new item to the shown PDList (the caller passes null). The InsertItem handler,
        /// or else the edit form, edits it; only a saved item gets a row.
        /// </summary>
        public void AddItem(object item)
        {
            PDList list = listView1.Tag as PDList;
            if (ReadOnly || list == null)
                return;
            PDBase pdb = list.NewItem();
            if (pdb != null)
            {
                pdb.Saved = false;
                if (InsertItem != null)
                    InsertItem(pdb, EventArgs.Empty);
                else
                    CreateEditForm(pdb, "9", "Times new roman");
                if (pdb.Saved)
                {
                    ListViewItem lvit = new ListViewItem(pdb.info);
                    lvit.Tag = pdb;
                    listView1.Items.Add(lvit);
                    lvit.Selected = true;
                    UpdateSelectedItem(true);
                }
            }
        }

        /// <summary>
        /// Sets the comparer of each column, in column order.
        /// </summary>
        public void SetSortManager(Type[] sorters)
        {
            comparers.Clear();
            foreach (Type t in sorters)
                comparers.Add(Activator.CreateInstance(t));
        }

        /// <summary>
        /// Adds column (0-based) ascending to the sort columns, once.
        /// </summary>
        public void AddSortColumn(int column)
        {
            if (!sortColumns.Contains(column + 1) && !sortColumns.Contains(-(column + 1)))
                sortColumns.Add(column + 1);
        }

        /// <summary>
        /// Sorts the rows on the sort columns with the column comparers.
        /// </summary>
        public void SortColumns()
        {
            if (sortColumns.Count > 0)
            {
                // Columns the sort manager did not cover compare as text.
                while (comparers.Count < listView1.Columns.Count)
                    comparers.Add(new ParameterControls.ListViewTextSort());
                listView1.ListViewItemSorter = new ListViewSorter(sortColumns, comparers);
                listView1.Sort();
                if (SortChange != null)
                    SortChange(listView1, EventArgs.Empty);
            }
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = e.Column + 1;
            // A second click on the first sort column turns its direction.
            if (sortColumns.Count > 0 && Math.Abs((int)sortColumns[0]) == column)
                column = -(int)sortColumns[0];
            if (UseSingleColumnSorter)
                sortColumns.Clear();
            sortColumns.Remove(column);
            sortColumns.Remove(-column);
            sortColumns.Insert(0, column);
            SortColumns();
        }

        /// <summary>
        /// Selects the rows whose Field property contains info (any case).
        /// </summary>
        public void FindInfo(string info)
        {
            ListManipulation lm = new ListManipulation();
            List<PDBase> found = new List<PDBase>();
            foreach (ListViewItem lvit in listView1.Items)
            {
                PDBase pdb = lvit.Tag as PDBase;
                if (pdb != null)
                {
                    object value = lm.GetDynamicSortProperty(pdb, reportField);
                    if (value != null && value.ToString().ToUpper().Contains(info.ToUpper()))
                        found.Add(pdb);
                }
            }
            HighlightElements(found);
        }

        /// <summary>
        /// Selects exactly the rows of these elements and scrolls the first into view.
        /// </summary>
        public void HighlightElements(List<PDBase> elements)
        {
            ListViewItem first = null;
            listView1.SelectedItems.Clear();
            foreach (ListViewItem lvit in listView1.Items)
            {
                if (lvit.Tag is PDBase && elements.Contains(lvit.Tag as PDBase))
                {
                    lvit.Selected = true;
                    if (first == null)
                        first = lvit;
                }
            }
            if (first != null)
            {
                first.Focused = true;
                first.EnsureVisible();
            }
        }

        /// <summary>
        /// Shows the selected rows' PDBase again: its info, and with createSubitems its report
        /// fields, as InitData.AddListViewItem shows them.
        /// </summary>
        public void UpdateSelectedItem(bool createSubitems = false)
        {
            foreach (ListViewItem lvit in listView1.SelectedItems)
            {
                PDBase pdb = lvit.Tag as PDBase;
                if (pdb != null)
                {
                    lvit.Text = pdb.info;
                    if (createSubitems && pdb.populate())
                    {
                        lvit.SubItems.Clear();
                        lvit.Text = pdb.info;
                        foreach (BField bf in pdb.DmObject.Query.fieldlist.ReportList())
                            lvit.SubItems.Add(bf.DisplayValue.Trim(new char[] { '"' }));
                    }
                    if (ModifyItem != null)
                        ModifyItem(lvit, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Modal editor of all public properties of item. Save stores it and closes with OK, the
        /// way ParameterPopupMenu.CreateEditForm saves a record.
        /// </summary>
        public bool CreateEditForm(PDBase item, string fontSize, string fontName)
        {
            Form frm = new Form();
            frm.Text = tittle;
            frm.Tag = item;
            frm.Font = new System.Drawing.Font(fontName, float.Parse(fontSize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = item;
            Button btnsav = new Button();
            btnsav.Dock = DockStyle.Bottom;
            btnsav.Text = "&Save";
            btnsav.DialogResult = DialogResult.OK;
            btnsav.Click += new System.EventHandler(btnSave_Click);
            frm.Controls.Add(grid);
            frm.Controls.Add(btnsav);
            return frm.ShowDialog() == DialogResult.OK;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            PDBase pdb = (sender as Control).FindForm().Tag as PDBase;
            pdb.Saved = false;
            pdb.Save();
            pdb.populate();
        }

        /// <summary>
        /// Writes the list to "Tittle.csv" (the shown columns, ';'-separated) or "Tittle.txt"
        /// (PDList.SaveAsFile) in the current directory.
        /// </summary>
        public void Export(bool csv)
        {
            string path = tittle + (csv ? ".csv" : ".txt");
            if (csv)
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    List<string> cells = new List<string>();
                    foreach (ColumnHeader ch in listView1.Columns)
                        cells.Add(ch.Text);
                    writer.WriteLine(string.Join(";", cells.ToArray()));
                    foreach (ListViewItem lvit in listView1.Items)
                    {
                        cells.Clear();
                        foreach (ListViewItem.ListViewSubItem si in lvit.SubItems)
                            cells.Add(si.Text.Trim());
                        writer.WriteLine(string.Join(";", cells.ToArray()));
                    }
                }
            }
            else
            {
                PDList list = listView1.Tag as PDList;
                if (list == null)
                    return;
                list.SaveAsFile(path, "", FList, false);
            }
            OnStatusChange(path, EventArgs.Empty);
        }

        /// <summary>
        /// Reads a csv file written by Export(true): each row becomes a new, saved item of the
        /// list, its cells written to the FList fields named by the header. Then the list is
        /// shown again.
        /// </summary>
        public void Import()
        {
            PDList list = listView1.Tag as PDList;
            if (ReadOnly || list == null || FList == null)
                return;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            string[] lines = File.ReadAllLines(dlg.FileName);
            if (lines.Length == 0)
                return;
            string[] header = lines[0].Split(';');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(';');
                PDBase pdb = list.NewItem();
                for (int c = 0; c < header.Length && c < cells.Length; c++)
                {
                    BField bf = FList.getFieldByName(header[c]);
                    if (bf != null)
                        bf.setFieldStrValue(pdb, cells[c]);
                }
                pdb.Save();
            }
            init(false, "", false);
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                ListViewItem lvit = listView1.SelectedItems[0];
                // The list's SelectedItem is what EditReportList copies.
                PDList list = listView1.Tag as PDList;
                if (list != null && lvit.Tag is PDBase && list.SelectedItem != lvit.Tag)
                    list.SelectedItem = lvit.Tag as PDBase;
                if (SelectedListItemsChanged != null)
                    SelectedListItemsChanged(lvit, e);
            }
        }

        /// <summary>
        /// Opens the selected row; with none selected nothing happens.
        /// </summary>
        private void openSelected(EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0 && OpenItem != null)
                OpenItem(listView1.SelectedItems[0], e);
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            openSelected(e);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                openSelected(e);
        }

        private void mItmExport_Click(object sender, EventArgs e)
        {
            Export(false);
        }

        private void mItmExportcsv_Click(object sender, EventArgs e)
        {
            Export(true);
        }

        private void mItmPrint_Click(object sender, EventArgs e)
        {
            if (listView1.Tag is PDList)
            {
                prnDocument.PrintController = new StandardPrintController();
                prnDocument.Print();
            }
        }

        private void mItmPrintPreview_Click(object sender, EventArgs e)
        {
            if (listView1.Tag is PDList)
            {
                // A preview leaves its own controller on the document: each job starts afresh.
                prnDocument.PrintController = new StandardPrintController();
                PrintPreviewDialog prnPreview = new PrintPreviewDialog();
                prnPreview.Document = prnDocument;
                prnPreview.ShowDialog();
            }
        }

        private void prnDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            lijstCount = 0;
        }

        /// <summary>
        /// PDList prints one page per call and sets HasMorePages.
        /// </summary>
        private void prnDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PDList list = listView1.Tag as PDList;
            if (list != null)
                lijstCount = list.prnDocument_PrintReport(lijstCount, e, PrintImage, tittle);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                prnDocument.Dispose();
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
            this.grpBxReport = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.cmReport = new System.Windows.Forms.ContextMenu();
            this.mItmExport = new System.Windows.Forms.MenuItem("Export");
            this.mItmExportcsv = new System.Windows.Forms.MenuItem("Export csv");
            this.mItmPrint = new System.Windows.Forms.MenuItem("Print");
            this.mItmPrintPreview = new System.Windows.Forms.MenuItem("Print preview");
            this.grpBxReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmReport
            // 
            this.cmReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mItmExport,
            this.mItmExportcsv,
            this.mItmPrint,
            this.mItmPrintPreview});
            this.mItmExport.Visible = false;
            this.mItmExportcsv.Visible = false;
            this.mItmPrint.Visible = false;
            this.mItmPrintPreview.Visible = false;
            this.mItmExport.Click += new System.EventHandler(this.mItmExport_Click);
            this.mItmExportcsv.Click += new System.EventHandler(this.mItmExportcsv_Click);
            this.mItmPrint.Click += new System.EventHandler(this.mItmPrint_Click);
            this.mItmPrintPreview.Click += new System.EventHandler(this.mItmPrintPreview_Click);
            // 
            // grpBxReport
            // 
            this.grpBxReport.Controls.Add(this.listView1);
            this.grpBxReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBxReport.Location = new System.Drawing.Point(0, 0);
            this.grpBxReport.Name = "grpBxReport";
            this.grpBxReport.Size = new System.Drawing.Size(300, 200);
            this.grpBxReport.TabIndex = 0;
            this.grpBxReport.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // DbReportList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBxReport);
            this.Name = "DbReportList";
            this.Size = new System.Drawing.Size(300, 200);
            this.grpBxReport.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
