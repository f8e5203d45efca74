/*
 * Shows the records of a list-type Parameter in an inner DbReportList and adds find, printing,
 * print preview, PDF output and CSV or plain export and import. init wires the control to a
 * Parameter: for a Master list, the inner list's InitList runs dbReportList1_InitList over
 * ParameterList; for a detail list, dbReportDetailList_InitList runs over the selected master
 * item's DetailList. Both load the columns into listColumns and the records into localList, then
 * fill the ListView row by row through ShowList or ShowInfoList, UpdateLine and setLineData. Find,
 * PDF, printing and row refreshes read those two fields, so they have nothing to work on until a
 * fill has run. Insert, modify, copy, paste, open and status events of the inner list are raised
 * again as this control's own events, and paging state for printing is kept on the Parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Base;
using Diagnose;
using InitDatabase;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
namespace ParameterControls
{
    public partial class ParameterListReport : UserControl
    {
        #region Control Properties
        /// <summary>
        /// Set only by init with a non-null parameter; most handlers below use it directly and so
        /// need init to have run first.
        /// </summary>
        private Parameter _parameter;
        private int oldWidth = 0;
        private int oldHeight = 0;
        private int width = 0;
        private Boolean findVisible = false;
        /// <summary>
        /// Raised by the property setters and by Resize; OnPaintBackground rebuilds the cached rim
        /// bitmap while it is true and then clears it.
        /// </summary>
        private Boolean requiresRedraw = false;
        private Boolean ShowPreview = false;
        /// <summary>
        /// Cached bitmap of the rim, owned by this control: it is disposed when rebuilt and in
        /// Dispose, and is also handed to the edit form when an item is opened.
        /// </summary>
        private Image backgroundImg = null;
        /// <summary>
        /// Holds whatever is assigned to BackgroundImage; it is drawn in the print and PDF report
        /// headers, not behind the control.
        /// </summary>
        private Image logo = null;
        private Rectangle rectImg = new Rectangle(0, 0, 0, 0);
        private Color dialColor = Color.Transparent;
        private Brush backGroundBrush = new SolidBrush(Color.FromArgb(255, Color.Transparent));
        private Color rimColor = Color.SlateGray;
        /// <summary>
        /// Alpha 100 makes the wide rim band partly transparent; it is disposed and rebuilt on
        /// every RimColor change.
        /// </summary>
        private Brush RimColorBrush = new SolidBrush(Color.FromArgb(100, Color.SlateGray));
        private Color fontColor = Color.Black;
        private Boolean expertMode = false;
        /// <summary>
        /// Rebuilt on every mode change; OpenItem and SaveItem go through the newest instance.
        /// </summary>
        private ParameterPopupMenu pmMenu;
        /// <summary>
        /// Row last selected or opened; after the menu saves its record, this row is redrawn from
        /// its Tag.
        /// </summary>
        private ListViewItem SelectedListViewItem = null;
        /// <summary>
        /// Row background for non-info mode; each fill replaces it with the first list column's
        /// MarkerColor when that column's Marker is 8.
        /// </summary>
        private Color lineBackColor = Color.White;
        /// <summary>
        /// Chooses ShowInfoList, whose first column is each record's info, over ShowList, whose
        /// columns come only from listColumns.
        /// </summary>
        private Boolean showInfo = false;
        private Boolean readOnly = false;
        private Boolean showBackground = true;
        public ParameterComponent pc = null;
        /// <summary>
        /// The list being shown: ParameterList for a Master list, the selected item's DetailList
        /// for a detail list; null until the first fill.
        /// </summary>
        private PDBList localList = null;
        private PrintPreviewDialog prnPreview;
        private PrintDocument prnDocument;
        /// <summary>
        /// ListField columns from GetListFields, set on each fill; column i of ShowList shows
        /// listColumns[i], while ShowInfoList shifts them to column i + 1.
        /// </summary>
        private List<PDBase> listColumns = null;
        public event EventHandler InitList;
        public event EventHandler SelectedListItemsChanged;
        public event EventHandler InsertItem;
        public event EventHandler OpenItem;
        public event EventHandler CopyItem;
        public event EventHandler PasteItem;
        public event EventHandler ModifyItem;
        public event EventHandler StatusChange;
        /// <summary>
        /// The getter returns null and the setter clears the base image, so the base control never
        /// paints it; the value is kept only as the report logo.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return null;
            }
            set
            {
                logo = value;
                base.BackgroundImage = null;
                requiresRedraw = true;
                Invalidate();
            }
        }

        /// <summary>
        /// The brush is rebuilt only when the colour really changes, and the old brush is disposed
        /// first; it is always fully opaque.
        /// </summary>
        [Category("Scale"), Description("Digital scale color")]
        public Color DailColor
        {
            get
            {
                return dialColor;
            }
            set
            {
                if (dialColor != value)
                {
                    dialColor = value;

                    if (backGroundBrush != null)
                        backGroundBrush.Dispose();

                    backGroundBrush = new SolidBrush(Color.FromArgb(255, dialColor));
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Only stored here; the next fill may overwrite it from the first column's MarkerColor.
        /// </summary>
        [Category("Custom"), Description("Line background color")]
        public Color LinebackgroundColor
        {
            get
            {
                return lineBackColor;
            }
            set
            {
                lineBackColor = value;
            }
        }
        /// <summary>
        /// Rebuilds the rim brush and marks the cached bitmap for redraw on every set, even with
        /// the same colour.
        /// </summary>
        [Category("Scale"), Description("Rimcolor")]
        public Color RimColor
        {
            get
            {
                return rimColor;
            }
            set
            {
                rimColor = value;

                if (RimColorBrush != null)
                    RimColorBrush.Dispose();

                RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));

                requiresRedraw = true;
                Invalidate();
            }
        }
        /// <summary>
        /// Passed straight on to the inner report list, which needs InitializeComponent to have
        /// run.
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("ReadOnly")]
        public Boolean ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
                dbReportList1.ReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Read only when the list is filled, so a change shows after the next InitList.
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("Show info field")]
        public Boolean ShowInfo
        {
            get
            {
                return showInfo;
            }
            set
            {
                showInfo = value;
            }
        }

        /// <summary>
        /// At design time the find box keeps its designer visibility; init applies the stored value
        /// again at run time.
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("Show find box")]
        public Boolean FindVisible
        {
            get { return findVisible; }
            set
            {
                findVisible = value;
                if (!DesignMode)
                {
                    grpBxFind.Visible = findVisible;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Builds the child controls and the paint styles only; the list stays empty until init
        /// gets a Parameter.
        /// </summary>
        public ParameterListReport()
        {
            InitializeComponent();
            InitControl();
        }

        /// <summary>
        /// Same as the plain constructor, followed at once by init with the given parameter.
        /// </summary>
        public ParameterListReport(Parameter pm)
        {
            InitializeComponent();
            InitControl();
            init(pm);

        }
        #endregion
        #region Init
        /// <summary>
        /// A null parameter leaves the control unwired. Otherwise it subscribes to the parameter's
        /// print, mode, component, index and change events, creates the print preview and document,
        /// and forwards the inner list's events; which fill handler is attached depends on the list
        /// type.
        /// </summary>
        public void init(Parameter SelectedParameter)
        {
            if (SelectedParameter != null)
            {
                grpBxFind.Visible = findVisible;
                _parameter = SelectedParameter;
                _parameter.PrintData += _parameter_PrintData;
                _parameter.ModeChange += _parameter_ModeChange;
                prnPreview = new PrintPreviewDialog();
                prnPreview.WindowState = FormWindowState.Maximized;
                prnDocument = new PrintDocument();
                prnDocument.PrintPage += prnDocument_PrintPage;
                dbReportList1.Tittle = _parameter.Name;
                dbReportList1.SortChange += dbReportList1_SortChange;
                dbReportList1.InsertItem += DbReportList1_InsertItem;
                dbReportList1.ModifyItem += DbReportList1_ModifyItem;
                dbReportList1.CopyItem += DbReportList1_CopyItem;
                dbReportList1.PasteItem += DbReportList1_PasteItem;
                dbReportList1.StatusChange += DbReportList1_StatusChange;
                _parameter.ParameterComponentChange += _parameter_ParameterComponentChange;
                _parameter.CurrentIndexChanged += _parameter_CurrentIndexChanged;
                // Runs after the ParameterComponentChange handler is attached, so a change it
                // raises for this control's id is handled at once.
                _parameter.UpdateParameterComponent(Id.strId);
                _parameter.ChangeTrue += _parameter_ChangeTrue;

                // Only parameters whose unit is LIST in any letter case, and that have a
                // ParameterList, get a fill handler; others leave the list empty.
                if (_parameter.idUnit.ToUpper() == "LIST"
                    && _parameter.ParameterList != null
                    )
                {
                    switch (_parameter.TypeList)
                    {
                        // Only master lists push the selected row back into
                        // ParameterList.SelectedItem, and a ListUpdate on the list starts a new
                        // fill.
                        case ListType.Master:
                            dbReportList1.SelectedListItemsChanged += dbReportList1_SelectedListItemsChanged;
                            dbReportList1.InitList += dbReportList1_InitList;
                            dbReportList1.init(false, "", true);
                            _parameter.ParameterList.ListUpdate += ParameterList_ListUpdate;
                            break;
                        // A detail list is refilled each time the master list reports a new
                        // selected item.
                        case ListType.detail:
                            {
                                _parameter.ParameterList.ChangedSelectedItem += ParameterDetailList_ChangedSelectedItem;
                                dbReportList1.InitList += dbReportDetailList_InitList;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Raises ModifyItem with the inner list's sender and arguments; the copy, paste, insert
        /// and status handlers below work the same way, and each does nothing when it has no
        /// subscriber.
        /// </summary>
        private void DbReportList1_ModifyItem(object sender, EventArgs e)
        {
            if (ModifyItem != null)
            {
                ModifyItem(sender, e);
            }

        }

        private void DbReportList1_StatusChange(object sender, EventArgs e)
        {
            if (StatusChange != null)
            {
                StatusChange(sender, e);
            }
        }

        private void DbReportList1_PasteItem(object sender, EventArgs e)
        {
            if (PasteItem != null)
            {
                PasteItem(sender, e);
            }
        }

        private void DbReportList1_CopyItem(object sender, EventArgs e)
        {
            if (CopyItem != null)
            {
                CopyItem(sender, e);
            }
        }

        /// <summary>
        /// Rebuilds the selected row in the inner list; createSubitems is passed on unchanged.
        /// </summary>
        public void UpdateSelectedItem(Boolean createSubitems = false)
        {
            dbReportList1.UpdateSelectedItem(createSubitems);
        }

        public void FindInfo(string info)
        {
            dbReportList1.FindInfo(info);
        }
        private void DbReportList1_InsertItem(object sender, EventArgs e)
        {
            if (InsertItem != null)
            {
                InsertItem(sender, e);
            }
        }
        private void dbReportList1_SortChange(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The sender is cast to bool as the new expert mode, so it must be a boxed Boolean.
        /// ContextMenu and the print and export clicks are wired only while ContextMenu is still
        /// null, so the first menu attached stays in use while pmMenu moves to the newest one.
        /// </summary>
        private void _parameter_ModeChange(object sender, EventArgs e)
        {
            pmMenu = new ParameterPopupMenu(_parameter, Id.strId);
            pmMenu.SaveItem += pmMenu_SaveItem;
            expertMode = (bool)sender;

            if (expertMode || _parameter.ShowMenuInList)
            {
                if (ContextMenu == null)
                {
                    ContextMenu = pmMenu.PmMenu;
                    pmMenu.mItmPrint.Click += mItmPrint_Click;
                    pmMenu.mItmPrintPreview.Click += mItmPrintPreview_Click;
                    pmMenu.mItmPrintPDF.Click += mItmPrintPDF_Click;
                    pmMenu.mItmExport.Click += mItmExport_Click;
                    pmMenu.mItmExportCsv.Click += mItmExportCsv_Click;
                    pmMenu.mItmImport.Click += mItmImport_Click;
                }
            }
        }

        /// <summary>
        /// The true argument selects the CSV form of the export; mItmExport_Click passes false.
        /// </summary>
        private void mItmExportCsv_Click(object sender, EventArgs e)
        {
            dbReportList1.Export(true);
        }

        /// <summary>
        /// Builds a PDF of the list: the cursor is reset to the top left with 40-unit margins, the
        /// page header and table header are drawn, then the rows of localList, the filtered rows
        /// when a filter is on. If no list has been filled yet, it returns after the headers and no
        /// file is written.
        /// </summary>
        private void mItmPrintPDF_Click(object sender, EventArgs e)
        {
            PdfDocument document = new PdfDocument();

            document.Info.Author = "TORRELIX";
            document.Language = "English";
            document.Info.Title = "PDF";
            PdfPage page = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);
            // PDFsharp 6 finds no fonts on its own off Windows: a fallback resolver is set once.
            if (PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver == null)
                PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            XFont tf = new XFont("Arial", 10, XFontStyleEx.Regular);

            _parameter.CurrentX = 0;
            _parameter.CurrentY = 0;
            _parameter.leftMargin = 40;
            _parameter.rightMargin = 40;
            // The page count a preview or print left: the PDF starts on page 1.
            _parameter.PageCount = 0;

            _parameter.ReportPDFHeader(gfx, logo, page, tf);
            _parameter.SetPDFTableHeader(gfx, page, tf);

            if (localList == null)
                return;

            List<PDBase> Data = localList.pdBaseList;

            if (localList.IsFiltered)
                Data = localList.pdBFilterList;

            // Starts the table at the first record, whatever offset an earlier report left behind.
            _parameter.RecordsOffset = 0;

            _parameter.SetPDFTableData(gfx, Data, page, tf);

            // A relative path, so the file lands in the current working directory and is named
            // after the list title.
            string path = dbReportList1.Tittle + ".pdf";
            document.Save(path);
        }

        private void mItmImport_Click(object sender, EventArgs e)
        {
            dbReportList1.Import();
        }

        private void mItmExport_Click(object sender, EventArgs e)
        {
            dbReportList1.Export(false);
        }

        /// <summary>
        /// The sender's PrintPreview flag chooses between the preview dialog and direct printing.
        /// </summary>
        private void _parameter_PrintData(object sender, EventArgs e)
        {
            PrintReports((sender as Parameter).PrintPreview);
        }
        /// <summary>
        /// Starts a new fill of the inner list when the parameter's list reports a change.
        /// </summary>
        private void ParameterList_ListUpdate(object sender, EventArgs e)
        {
            dbReportList1.init(false, "", false);
        }

        /// <summary>
        /// Both handlers go through PrintReports: with the preview dialog here, straight to the
        /// printer below.
        /// </summary>
        private void dbReportList1_EPrintPreview(object sender, EventArgs e)
        {
            PrintReports();
        }

        private void dbReportList1_EPrint(object sender, EventArgs e)
        {
            PrintReports(false);
        }

        /// <summary>
        /// Called by prnDocument for each page; the heading is the parameter name, a slash and the
        /// selected item's info.
        /// </summary>
        private void prnDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (_parameter != null)
            {
                // The info text of the selected item on the parameter list, when there is one, is
                // part of the page heading.
                string selectedInfo = _parameter.ParameterList.SelectedItem != null ? _parameter.ParameterList.SelectedItem.info : "";
                _parameter.prnDocument_ReportSettings(e, _parameter.Name + " / " + selectedInfo);
                prnDocument_PrintReport(e);
            }
        }
        /// <summary>
        /// LijstCount and PageCount on the parameter are reset so numbering starts again for each
        /// job. prnDocument exists only after init, which the _parameter check also ensures. An
        /// exception from the preview dialog is shown in a message box and ends the job.
        /// </summary>
        private void PrintReports(Boolean preview = true)
        {
            if (_parameter != null)
            {
                _parameter.LijstCount = 0;
                _parameter.PageCount = 0;
                // A preview leaves its own controller on the document: each job starts afresh.
                prnDocument.PrintController = new StandardPrintController();
                if (preview)
                {
                    prnPreview.Document = prnDocument;

                    if (prnPreview.Document != null)
                    {
                        try
                        {
                            prnPreview.ShowDialog();
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.ToString());
                            return;
                        }
                    }
                }
                else
                {
                    prnDocument.Print();
                }
            }
        }
        /// <summary>
        /// The sender must be a PDBase; the row is redrawn only if the record is marked saved and a
        /// row, a parameter and columns are all set.
        /// </summary>
        private void pmMenu_SaveItem(object sender, EventArgs e)
        {
            if ((sender as PDBase).Saved && SelectedListViewItem != null && _parameter != null && listColumns != null)
            {
                UpdateLine(SelectedListViewItem, listColumns);
            }
        }

        /// <summary>
        /// The sender is the selected ListViewItem; its PDBase Tag becomes the list's SelectedItem
        /// before the event is raised again.
        /// </summary>
        private void dbReportList1_SelectedListItemsChanged(object sender, EventArgs e)
        {
            
            if (sender != null)
            {
                SelectedListViewItem = sender as ListViewItem;
                if ((sender as ListViewItem).Tag != null)
                    _parameter.ParameterList.SelectedItem = (sender as ListViewItem).Tag as PDBase;

                if (SelectedListItemsChanged != null)
                    SelectedListItemsChanged(sender, e);
            }
        }

        private void mItmPrintPreview_Click(object sender, EventArgs e)
        {
            PrintReports();
        }

        private void mItmPrint_Click(object sender, EventArgs e)
        {
            PrintReports(false);
        }
        /// <summary>
        /// Highlights the records whose x-axis property equals the parameter's CurrentIndex, read
        /// by reflection. The property type is taken from the first record: only Int32 and Double
        /// are compared, so with any other type nothing is highlighted. For example, with
        /// CurrentIndex 5 and x values 3, 5 and 5, two rows light up. A detail list needs a
        /// selected master item.
        /// </summary>
        private void _parameter_CurrentIndexChanged(object sender, EventArgs e)
        {
            List<PDBase> hList = null;
            ListField Xaxis = _parameter.GetXAxisField() as ListField;
            if (Xaxis != null)
            {
                List<PDBase> Data = null;
                switch (_parameter.TypeList)
                {
                    case ListType.Master:
                        Data = _parameter.ParameterList.pdBaseList;
                        break;
                    case ListType.detail:
                        Data = _parameter.ParameterList.SelectedItem.DetailList.pdBaseList;
                        break;
                }

                if (Data != null && Data.Count > 0)
                {

                    if (Data[0].GetType().GetProperty(Xaxis.PropName).PropertyType == typeof(Int32))
                    {

                        hList = Data.FindAll(pdb => (int)pdb.GetType().GetProperty(Xaxis.PropName).GetValue(pdb, null) == _parameter.CurrentIndex);
                    }

                    if (Data[0].GetType().GetProperty(Xaxis.PropName).PropertyType == typeof(Double))
                    {
                        hList = Data.FindAll(pdb => (double)pdb.GetType().GetProperty(Xaxis.PropName).GetValue(pdb, null) == _parameter.CurrentIndex);
                    }
                }

                if (hList != null)
                {
                    dbReportList1.HighlightElements(hList);
                }
            }
        }

        /// <summary>
        /// Refills the list for the newly selected master record whenever the sender is a PDBase.
        /// </summary>
        private void ParameterDetailList_ChangedSelectedItem(object sender, EventArgs e)
        {
            if (sender != null && sender is PDBase)
            {
                dbReportList1.init(false, "", false);
            }

            // The title is taken from the info of the sender only when the sender is a PDBase.
            if (sender is PDBase && !String.IsNullOrEmpty((sender as PDBase).info))
                dbReportList1.Tittle = (sender as PDBase).info;
        }

        /// <summary>
        /// Nothing happens unless a master item is selected and has a detail list. The detail
        /// list's report columns are set, listColumns and the marker colour are read as for a
        /// master list, then the list is filled and InitList is raised.
        /// </summary>
        private void dbReportDetailList_InitList(object sender, EventArgs e)
        {
            if (_parameter.ParameterList.SelectedItem != null && _parameter.ParameterList.SelectedItem.DetailList != null)
            {
                _parameter.ParameterList.SelectedItem.DetailList.Columns = _parameter.GetreportFields();

                listColumns = _parameter.GetListFields();
                if (listColumns.Count > 0)
                { 
                    ListField kf = listColumns[0] as ListField;
                    if (kf.Marker == 8)
                    {
                        lineBackColor = kf.MarkerColor;
                    }
                }

                localList = _parameter.ParameterList.SelectedItem.DetailList;
                if (showInfo)
                {
                    ShowInfoList(sender as Control);
                }
                else
                {
                    ShowList(sender as Control);
                }

                if (InitList != null)
                    InitList(sender, e);
            }
        }

        /// <summary>
        /// For a Custom field, the enum type is copied from the query's field of the same property
        /// name so the value can be shown as text. With mainItem the item's own text and colours
        /// are set; otherwise a cell is added, and i must be the index that cell gets.
        /// </summary>
        private void setLineData(ListField lf, ListViewItem lvPdb, PDBase pdb, int i, Color backColor, Boolean mainItem = false)
        {
            if (lf.FieldType == Fieldtype.Custom)
            {
                Field f = pdb.DmObject.Query.fieldlist.getFieldByPropName(lf.PropName) as Field;
                if (f != null && f.EnumTypeField != null)
                {
                    lf.EnumTypeField = f.EnumTypeField;
                }
            }

            if (mainItem)
            {
                lvPdb.Text = lf.GetFieldStringValue(pdb);
                lvPdb.ForeColor = lf.CurrentColor(pdb);
                lvPdb.BackColor = backColor;
            }
            else
            {
                lvPdb.SubItems.Add(lf.GetFieldStringValue(pdb));
                lvPdb.SubItems[i].ForeColor = lf.CurrentColor(pdb);
                lvPdb.SubItems[i].BackColor = backColor;
                // Without this, the item's colours would override the per-cell colours just set.
                lvPdb.UseItemStyleForSubItems = false;
            }
        }

        /// <summary>
        /// Rebuilds every cell of a row from its PDBase Tag; rows without a PDBase Tag are left as
        /// they are. Setting the item text after the clear gives cell 0 again, so the i-th added
        /// cell lands at index i.
        /// </summary>
        private void UpdateLine(ListViewItem lvPdb, List<PDBase> Columns)
        {
            
            if (lvPdb.Tag != null && lvPdb.Tag is PDBase)
            {
                Color backColor = Color.White;

                PDBase pdb = lvPdb.Tag as PDBase;

                lvPdb.SubItems.Clear();

                // Info mode puts the record's info in cell 0 and every list column after it, all
                // on white.
                if (showInfo)
                {
                    Int32 i = 0;
                    lvPdb.Text = pdb.info;

                    foreach (ListField lf in Columns)
                    {
                        i++;
                        setLineData(lf, lvPdb, pdb, i, backColor, false);
                    }
                }
                else
                {
                    // Non-info mode needs at least one column. When the first column's Marker is 8
                    // the row takes lineBackColor, unless that column is Boolean and true, which
                    // keeps it white: a true flag gives white, a false one the marker colour.
                    int i = 0;                // get sometimes used color and set as background
                    ListField lf = Columns[i] as ListField;
                    if (lf.Marker == 8)
                    {
                        backColor = lineBackColor;

                        if (lf.FieldType == Fieldtype.Boolean && lf.GetFieldBoolValue(pdb))
                            backColor = Color.White;
                    }

                    setLineData(lf, lvPdb, pdb, i, backColor, true);

                    for (i = 1; i < Columns.Count; i++)
                    {
                        lf = Columns[i] as ListField;
                        setLineData(lf, lvPdb, pdb, i, backColor);
                    }


                }
            }
        }

        /// <summary>
        /// Maps a field type to the sorter class of its column; types not listed sort as text.
        /// </summary>
        private Type getFieldType(Fieldtype ft)
        {
            Type sorter = typeof(ListViewTextSort);
            switch (ft)
            {
                case Fieldtype.Boolean:
                    sorter = typeof(ListViewBoolSort);
                    break;
                case Fieldtype.String:
                case Fieldtype.Integer:
                    sorter = typeof(ListViewTextSort);
                    break;
                case Fieldtype.Double:
                case Fieldtype.DynEnum:
                    sorter = typeof(ListViewDoubleSort);
                    break;
                case Fieldtype.Date:
                    sorter = typeof(ListViewDateSort);
                    break;
                case Fieldtype.Identity:
                case Fieldtype.Enum:
                case Fieldtype.EnumExtended:
                    sorter = typeof(ListViewInt32Sort);
                    break;
            }
            return sorter;
        }

        /// <summary>
        /// Filters are set up again on each fill: IsFiltered is cleared, then every filter field
        /// with Filter set is applied. The sorter array has one slot more than listColumns because
        /// column 0 holds info and sorts as text. With no data the view stays empty and its Tag
        /// null; with data, listColumns must already be set.
        /// </summary>
        private void ShowInfoList(Control Box)
        {
            if (Box != null
                && Box is ListView
                && localList != null)
            {
                localList.IsFiltered = false;

                foreach (ListField fl in _parameter.GetFilterFields())
                {
                    if (fl.Filter)
                    {
                        localList.FilterPDBaseList(fl.PropName, fl.FilterValue);
                    }
                }

                List<PDBase> Data = localList.pdBaseList;

                if (localList.IsFiltered)
                    Data = localList.pdBFilterList;

                Box.Tag = null;
                (Box as ListView).Items.Clear();
                (Box as ListView).Columns.Clear();

                if (Data != null && Data.Count > 0)
                {
                    Box.Tag = localList;
                    PDBase pdb = Data[0];
                    (Box as ListView).Columns.Add(pdb.infoDisplay);

                    setHeader();
                    Type[] xSorter = new Type[listColumns.Count + 1];
                    xSorter[0] = typeof(ListViewTextSort);

                    int i = 1;

                    foreach (ListField lf in listColumns)
                    {
                        (Box as ListView).Columns.Add(lf.Discription);
                        xSorter[i] = getFieldType(lf.FieldType);
                        i++;
                    }
                    dbReportList1.SetSortManager(xSorter);

                    foreach (PDBase pb in Data)
                    {
                        ListViewItem lvPdb = new ListViewItem(pb.info);
                        lvPdb.Tag = pb;
                        UpdateLine(lvPdb, listColumns);

                        (Box as ListView).Items.Add(lvPdb);
                    }

                    
                }
            }
        }

        /// <summary>
        /// Same filtering as ShowInfoList, but the columns and sorters come only from listColumns,
        /// one each, and rows are added only when columns exist.
        /// </summary>
        private void ShowList(Control Box)
        {
            if (Box != null
                && Box is ListView
                && localList != null)
            {
                localList.IsFiltered = false;
                foreach (ListField fl in _parameter.GetFilterFields())
                {
                    if (fl.Filter)
                    {
                        localList.FilterPDBaseList(fl.PropName, fl.FilterValue);
                    }
                }

                List<PDBase> Data = localList.pdBaseList;

                if (localList.IsFiltered)
                    Data = localList.pdBFilterList;

                Box.Tag = null;
                (Box as ListView).Items.Clear();
                (Box as ListView).Columns.Clear();

                if (Data != null && Data.Count > 0)
                {
                    Box.Tag = localList;

                    PDBase pdb = Data[0];



                    if (listColumns != null && listColumns.Count > 0)
                    {
                        setHeader();

                        Type[] xSorter = new Type[listColumns.Count];
                        ListField lf = listColumns[0] as ListField;
                        (Box as ListView).Columns.Add(lf.Discription);
                        xSorter[0] = getFieldType(lf.FieldType);

                        for (int i = 1; i < listColumns.Count; i++)
                        {
                            ListField lf1 = listColumns[i] as ListField;
                            (Box as ListView).Columns.Add(lf1.Discription);
                            xSorter[i] = getFieldType(lf1.FieldType);
                        }
                        dbReportList1.SetSortManager(xSorter);
                        

                        foreach (PDBase pb in Data)
                        {
                            ListViewItem lvPdb = new ListViewItem(pb.info);

                            lvPdb.Tag = pb;
                            UpdateLine(lvPdb, listColumns);

                            (Box as ListView).Items.Add(lvPdb);
                        }

                        // Columns from 1 up to the count of index fields become sort columns when
                        // their ListField Index is 1 or more; column 0 is never added here.
                        List<PDBase> indexList = _parameter.GetIndexListFields();

                        for (int i = 1; i < indexList.Count; i++)
                        {
                            if ((listColumns[i] as ListField).Index >= 1)
                                dbReportList1.AddSortColumn(i);
                        }
                        dbReportList1.SortColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the report columns on ParameterList, reads the list columns and the marker colour,
        /// fills the view in the chosen mode and raises InitList to subscribers.
        /// </summary>
        private void dbReportList1_InitList(object sender, EventArgs e)
        {
            _parameter.ParameterList.Columns = _parameter.GetreportFields();
            listColumns = _parameter.GetListFields();
            if (listColumns.Count > 0)
            {
                ListField kf = listColumns[0] as ListField;
                if (kf.Marker == 8)
                {
                    lineBackColor = kf.MarkerColor;
                }
            }
            localList = _parameter.ParameterList;
            if (showInfo)
            {
                ShowInfoList(sender as Control);
            }
            else
            {
                ShowList(sender as Control);
            }
            if (InitList != null)
                InitList(sender, e);

        }

        private void _parameter_ChangeTrue(object sender, EventArgs e)
        {
            Parameter pm = sender as Parameter;

            Boolean GreenChanged =
                               pm.CurrentValue == "0";

            Boolean RedChanged = !pm.Red;

            Boolean YellowChanged = RedChanged && !pm.Yellow;


        }

        /// <summary>
        /// The Id is kept as Tag; the styles give double-buffered user painting with a transparent
        /// back colour, and a resize handler is attached.
        /// </summary>
        private void InitControl()
        {
            Tag = Id;
            ResizeRedraw = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Resize += ParameterTree_Resize;
        }
        /// <summary>
        /// Keeps width and height between 50 and 2000; a width of 2500 becomes 2000. Setting Width
        /// here raises Resize again, which then passes the checks. Each resize flags a redraw.
        /// </summary>
        private void ParameterTree_Resize(object sender, EventArgs e)
        {
            if (this.Width > 2000)
                this.Width = 2000;

            if (this.Width < 50)
                this.Width = 50;

            if (this.Height > 2000)
                this.Height = 2000;

            if (this.Height < 50)
                this.Height = 50;

            if (oldWidth != this.Width)
            {

                oldWidth = Width;
            }

            if (oldHeight != Height)
            {
                oldHeight = this.Height;
            }

            requiresRedraw = true;
        }

        /// <summary>
        /// The inner list's header follows listColumns, converted to a FieldList by the parameter.
        /// </summary>
        private void setHeader()
        {
            if (listColumns != null)
            {
                FieldList fl = _parameter.ListFieldToFieldList(listColumns);
                dbReportList1.FList = fl;
            }
        }

        /// <summary>
        /// Only components whose ControlId is this control's id are taken over and applied.
        /// </summary>
        private void _parameter_ParameterComponentChange(object sender, EventArgs e)
        {
            ParameterComponent pc = sender as ParameterComponent;

            if (pc != null && pc.ControlId == Id.strId)
            {
                this.pc = pc;
                UpdateParam(this.pc);
            }

        }

        /// <summary>
        /// Size, position and colours come from the component. Top is read from X and Left from Y,
        /// matching how MouseUp stores them, so a round trip keeps the position.
        /// </summary>
        private void UpdateParam(ParameterComponent pc)
        {
            if (pc != null)
            {
                width = pc.ControlSize;
                this.Height = pc.ControlHeight;
                this.Top = pc.X;
                this.Left = pc.Y;
                BackColor = Color.Transparent;
                RimColor = pc.ControlRimColor;

                if (RimColorBrush != null)
                    RimColorBrush.Dispose();

                RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
                showBackground = pc.ControlDefaultScale;
                fontColor = pc.ControlScaleNumbersColor;
                ShowPreview = pc.ControlShowdigits;
                Invalidate();
            }
        }
        /// <summary>
        /// F1 and F2 open a help file at a keyword; returning true keeps the key from reaching the
        /// base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                const HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "Listview");
                return true;
            }

            if (keyData == Keys.F2)
            {
                const HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "Informatie");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
        #region Graphicspaint

        /// <summary>
        /// A new fore colour marks the cached background for rebuild.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                requiresRedraw = true;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The bitmap is rebuilt only on first paint or after a redraw flag, at the control's size
        /// then. The rim pen width uses integer division first: width 347 gives 347 / 5 = 69, times
        /// 0.03 = 2.07. A one-pixel line in the full rim colour is drawn over it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (backgroundImg == null || requiresRedraw)
            {
                if (backgroundImg != null)
                    backgroundImg.Dispose();

                backgroundImg = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(backgroundImg);
                g.SmoothingMode = SmoothingMode.HighQuality;

                rectImg = new Rectangle(0, 0, this.Width, this.Height);

                if (showBackground)
                {

                    if (RimColorBrush == null)
                    {
                        RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
                    }
                    Pen PenRimColor = new Pen(RimColorBrush, (float)((this.Width / 5) * 0.03));

                    g.DrawRectangle(PenRimColor, rectImg);


                    Pen pen = new Pen(rimColor);

                    g.DrawRectangle(pen, rectImg);

                }
                requiresRedraw = false;
            }


            e.Graphics.DrawImage(backgroundImg, rectImg);
        }
        /// <summary>
        /// Only in expert mode and after a component has been applied: the current position and
        /// size are written back to the component, which is saved when it has a DmObject.
        /// </summary>
        private void ParameterListReport_MouseUp(object sender, MouseEventArgs e)
        {
            if (_parameter != null
                && pc != null
                && _parameter.ExpertMode)
            {
                pc = _parameter.FindParameterComponent(Id.strId, 0);
                pc.X = this.Top;
                pc.Y = this.Left;
                pc.ControlSize = this.Width;
                pc.ControlHeight = this.Height;

                if (pc.DmObject != null)
                    pc.Save();
            }
        }



        #endregion
        /// <summary>
        /// With OpenItem subscribers they handle the item and the row is then redrawn. Otherwise,
        /// in expert mode or when the parameter allows a double click, the menu opens an edit form
        /// for the row's record.
        /// </summary>
        private void dbReportList1_OpenItem(object sender, EventArgs e)
        {
            if (OpenItem != null)
            {
                OpenItem(sender, e);
                UpdateLine(sender as ListViewItem, listColumns);
                return;
            }
            if (expertMode || (_parameter != null && _parameter.DoubleClickInList))//Open if expert mode or item only if _parameter.DoubbleClickInList 
            {
                SelectedListViewItem = sender as ListViewItem;
                pmMenu.CreateEditForm(SelectedListViewItem.Tag as PDBase,
                    backgroundImg, true, "9", "Times new roman");
            }
        }

        /// <summary>
        /// Header and footer are drawn on every page; the table only when PrintGraphOnly is off,
        /// and its return value decides whether another page follows, so a graph-only report is one
        /// page.
        /// </summary>
        private void CreatePages(PrintPageEventArgs e, List<PDBase> Data, List<PDBase> Columns)
        {
            if (Data != null
                && _parameter != null)
            {
                _parameter.ReportHeader(e.Graphics, logo);

                if (!_parameter.PrintGraphOnly)
                {
                    _parameter.SetTableHeader(e.Graphics, Columns);
                    e.HasMorePages = _parameter.SetTableData(e.Graphics, Data, Columns);
                }

                _parameter.ReportFooter(e.Graphics);
            }
        }

        /// <summary>
        /// Passes null to the inner list's AddItem.
        /// </summary>
        public void AddItem()
        {
            dbReportList1.AddItem(null);
        }

        /// <summary>
        /// True when any list column's text holds the search text, ignoring case, and stops at the
        /// first match; with empty search text every record matches, since any string contains the
        /// empty string.
        /// </summary>
        private Boolean textInFields(PDBase pdb, string text)
        {
            Boolean upperCheck = false;
            foreach (PDBase field in listColumns)
            {
                upperCheck = (field as ListField).GetFieldStringValue(pdb).ToUpper().Contains(text.ToUpper());
                if (upperCheck)
                    break;
            }
            return upperCheck;
        }
        /// <summary>
        /// Needs at least one list column. It searches all of localList's records, filtered or not,
        /// and highlights the matches.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            ListField fListField = null;

            if (listColumns != null && listColumns.Count > 0)
                fListField = listColumns[0] as ListField;
            
            if (fListField != null)
            {
                List<PDBase> hList = localList.pdBaseList.FindAll(pdb => textInFields(pdb, txtBxFind.Text));

                if (hList != null)
                {
                    dbReportList1.HighlightElements(hList);
                }
            }
        }

        /// <summary>
        /// Filters are applied again for each page and the report fields, not the list columns,
        /// become the printed columns.
        /// </summary>
        public void prnDocument_PrintReport(PrintPageEventArgs e)
        {
            if (localList != null
                     && _parameter != null)
            {
                List<PDBase> filterFields = _parameter.GetFilterFields();

                localList.IsFiltered = false;

                foreach (ListField fl in filterFields)
                {
                    if (fl.Filter)
                    {
                        localList.FilterPDBaseList(fl.PropName, fl.FilterValue);
                    }
                }

                List<PDBase> Data = localList.pdBaseList;

                if (localList.IsFiltered)
                    Data = localList.pdBFilterList;

                List<PDBase> Columns = _parameter.GetreportFields();
                CreatePages(e, Data, Columns);
            }
        }

        /// <summary>
        /// Attached in the designer, so it runs for master and detail lists alike and records the
        /// row's PDBase as the parameter's selected object.
        /// </summary>
        private void dbReportList1_SelectedListItemsChanged_1(object sender, EventArgs e)
        {
            if (sender != null && sender is ListViewItem && (sender as ListViewItem).Tag != null)
            {
                _parameter.SelectedPdObject = (sender as ListViewItem).Tag as PDBase;
            }
        }
    }
}
