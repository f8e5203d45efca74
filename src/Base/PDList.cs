/*
 * Prints the PDBase records in _pdBaseList as a paged table. The caller invokes
 * prnDocument_PrintReport once per PrintPage event, passing back the record index it returned the
 * last time (0 for the first page). That method copies the margin box and font heights into fields
 * and hands over to CreatePages. CreatePages draws an optional centred logo, the page number and
 * title, ruled lines, a header row and up to 50 data rows, moving the shared CurrentY and
 * LijstCount, then sets HasMorePages. Column widths come from MeasureFields and are stored on each
 * Field, so the header and the data rows use the same x offsets.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Base
{
    public class PDList : PDBList, IDisposable
    {
        private DMBase PdBaseload;
        private Type PdBaseType;
        /// <summary>
        /// Raises OnSaveSelectedItem for the current selectedItem, not for the sender that raised
        /// the event.
        /// </summary>
        private void selectedItem_SaveItem(Object sender, EventArgs e)
        {
            this.OnSaveSelectedItem(this.selectedItem, e);
        }
        /// <summary>
        /// Adds every field value followed by one space, so values "A" and "B" give "A B " and an
        /// empty field list gives an empty string.
        /// </summary>
        public override string makeTextRecord(FieldList Fields, FieldList SelectedFields = null)
        {
            string txt = "";
            foreach (Field field in Fields.fieldList)
                txt += field.Value + " ";
            return txt;
        }
        private Font RepTitleFont = new Font("Arial", 24, FontStyle.Regular);
        private Font RepSubTitleFont = new Font("Arial", 14, FontStyle.Regular);
        protected Font ReportFont = new Font("Arial", 10, FontStyle.Regular);
        private SolidBrush BlueBrush = new SolidBrush(Color.Blue);
        private SolidBrush RedBrush = new SolidBrush(Color.Red);
        private SolidBrush BlackBrush = new SolidBrush(Color.Black);
        protected SolidBrush CustomBrush = new SolidBrush(Color.Black);
        /// <summary>
        /// CurrentY is the vertical pen position on the page; each drawn row or rule moves it down
        /// by whole font heights.
        /// </summary>
        protected int CurrentY; private int CurrentX;
        private int leftMargin, rightMargin, topMargin, bottomMargin;
        private int ReportWidth, ReportHeight, ImageHeight;
        /// <summary>
        /// Graphics of the page being printed, assigned in CreatePages; MeasureFields,
        /// SetTableHeader and SetTableData measure or draw through it, so overrides work only while
        /// a page is being printed.
        /// </summary>
        protected Graphics g;
        private Image Logo;
        private int RepTitleHeight, RepSubTitleHeight;
        private int ReportFontHeight;
        /// <summary>
        /// Rows per page; the page number is also derived from this value, since PageCount is the
        /// start index divided by it.
        /// </summary>
        private int RecordsPerPage = 50;
        /// <summary>
        /// LijstCount is the index of the next record to print and is carried from page to page
        /// through the return value of prnDocument_PrintReport.
        /// </summary>
        public int LijstCount, PageCount;
        public PDList(DMBase dbload)
            : base(dbload)
        {

        }
        public PDList(Type t, DMBase dmObject, DMBase dbload)
            : base(t, dmObject, dbload)
        {

        }
        /// <summary>
        /// Fills _pdBaseList by asking dmObject for successive records. Each pass builds a fresh
        /// PDBase for type t, and the one for which nextObject returns false is discarded, which
        /// ends the loop. A null dmObject leaves the list unchanged.
        /// </summary>
        private void BuildList(Type t, DMBase dmObject, DMBase dbload)
        {
            PdBaseload = dbload;
            PdBaseType = t;

            if (dmObject != null)
            {
                while (true)
                {
                    PDBase PdList = FactoryClass.ConstructPdBase(t);
                    PdList.DmObject = dbload;
                    if (!dmObject.nextObject(PdList))
                        break;
                    _pdBaseList.Add(PdList);
                }
            }
        }
        /// <summary>
        /// Returns the index after the last row drawn; pass it back on the next PrintPage call.
        /// When lijstcount is already at or past the end of the list, nothing is drawn and
        /// e.HasMorePages is not set.
        /// </summary>
        public int prnDocument_PrintReport(int lijstcount, PrintPageEventArgs e, Image logo = null, string Tittle = "")
        {
            Logo = logo;
            LijstCount = lijstcount;
            this.leftMargin = e.MarginBounds.Left;
            this.rightMargin = e.MarginBounds.Right;
            this.topMargin = e.MarginBounds.Top;
            this.bottomMargin = e.MarginBounds.Bottom;
            this.ReportWidth = e.MarginBounds.Width;
            this.ReportHeight = e.MarginBounds.Height;
            this.ReportFontHeight = (int)this.ReportFont.GetHeight(e.Graphics);
            this.RepTitleHeight = (int)this.RepTitleFont.GetHeight(e.Graphics);
            this.RepSubTitleHeight = (int)this.RepSubTitleFont.GetHeight(e.Graphics);
            // Layout restarts at the top-left of the margin box on every page.
            this.CurrentY = topMargin;
            this.CurrentX = leftMargin;

            this.CreatePages(e,Tittle);
            return LijstCount;
        }
        private void CreatePages(PrintPageEventArgs e, string Tittle = "")
        {
            if (_pdBaseList != null)
            {
                if (LijstCount < _pdBaseList.Count)
                {
                    g = e.Graphics;
                    if (Logo != null)
                    {
                        // The logo is centred in the margin box: with a width of 600 and a bitmap
                        // 200 wide, picX is leftMargin + 200.
                        Bitmap bitmap1 = new Bitmap(Logo);
                        int picX = CurrentX + (ReportWidth - bitmap1.Width) / 2;
                        ImageHeight = bitmap1.Height;
                        g.DrawImage(bitmap1, picX, CurrentY);
                        CurrentY += ImageHeight;
                    }

                    // Column widths are measured from the record in the first row of this page,
                    // which MeasureFields also populates.
                    PDBase datarecord = _pdBaseList[LijstCount];
                    MeasureFields(datarecord);
#region TableData
                    int recordcount = 0;
                    int leftmargin = this.leftMargin;
                    // The page number comes from the start index: starting at record 100 with 50
                    // rows per page gives page 3.
                    PageCount = LijstCount / RecordsPerPage + 1;
                    CurrentY += ReportFontHeight;
                    g.DrawString("Page: " + PageCount.ToString(),ReportFont,RedBrush, leftmargin, CurrentY);

                    if(Tittle!="")
                    {                       
                        // The title goes 10 units to the right of the measured page label, on the
                        // same line.
                        int offs = (int)g.MeasureString("Page: " + PageCount.ToString(),ReportFont).Width;
                        g.DrawString(Tittle,ReportFont,BlueBrush, leftmargin+offs+10, CurrentY);
                    }
                    CurrentY += ReportFontHeight;

                    CurrentY += ReportFontHeight;
                    g.DrawLine(new Pen(Brushes.Black, 2f), CurrentX, CurrentY, rightMargin , CurrentY);
                    CurrentY += ReportFontHeight;
                    SetTableHeader(datarecord, leftmargin);

                    CurrentY = CurrentY + (ReportFontHeight);
                    CurrentY += ReportFontHeight;
                    g.DrawLine(new Pen(Brushes.Black, 2f), CurrentX, CurrentY, rightMargin , CurrentY);
                    CurrentY = CurrentY + (ReportFontHeight) + 8;
                    while (recordcount < RecordsPerPage)
                    {
                        // Stops early when the list runs out, which leaves recordcount below
                        // RecordsPerPage and later ends printing.
                        if (LijstCount >= _pdBaseList.Count)
                        {
                            //Last Line(s)
                            break;
                        }
                        else
                        {
                            datarecord = _pdBaseList[LijstCount];

                            SetTableData(datarecord, leftmargin);
                            CurrentY += ReportFontHeight;
                        }
                        recordcount++;
                        LijstCount++;
                    }
                    CurrentY += ReportFontHeight;
                    g.DrawLine(new Pen(Brushes.Black,2f), CurrentX, CurrentY, rightMargin, CurrentY);
#endregion TableData
                    #region More pages
                    // if more lines exist, print another page.
                    if (recordcount < RecordsPerPage)
                    {
                        // A page with fewer than 50 rows ends the document. A full page always
                        // asks for another, even when its last row was the final record.
                        e.HasMorePages = false;
                    }
                    else
                    {
                        e.HasMorePages = true;
                    }
                    #endregion More pages
                }
            }

        }
        /// <summary>
        /// A column's width is the drawn width of the first Displaylength characters of a fixed
        /// sample string, at most the whole sample. Substring throws if Displaylength is negative.
        /// </summary>
        protected virtual void MeasureFields(PDBase pdb)
        {
            pdb.populate();
            string Dummy = "ABCDEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZ";
            var fieldlist = pdb.DmObject.Query.fieldlist.ReportList();
            foreach (Field field in fieldlist)
            {
                int width = (int)g.MeasureString(Dummy.Substring(0, Math.Min(field.Displaylength, Dummy.Length)), ReportFont).Width;
                field.ReportWidth = width;
            }
        }
        /// <summary>
        /// Draws each field's DisplayName at leftmargin plus the ReportWidth of all earlier fields:
        /// widths of 80 and 120 put the columns at leftmargin, +80 and +200.
        /// </summary>
        protected virtual void SetTableHeader(PDBase pdb, int leftmargin)
        {
            var fieldlist = pdb.DmObject.Query.fieldlist.ReportList();
            int x = leftmargin;
            int extrapix = 0;
            foreach (Field field in fieldlist)
            {
                x += extrapix;
                g.DrawString(field.DisplayName, ReportFont, BlackBrush, x, CurrentY);
                extrapix = field.ReportWidth;
            }
        }
        protected virtual void SetTableData(PDBase pdb, int leftmargin)
        {
            // Each record is populated before its DisplayValue is read. The same x stepping as in
            // SetTableHeader keeps the values under their headings.
            pdb.populate();
            var fieldlist = pdb.DmObject.Query.fieldlist.ReportList();
            int x = leftmargin;
            int extrapix = 0;
            foreach (Field field in fieldlist)
            {
                x += extrapix;
                g.DrawString(field.DisplayValue, ReportFont, BlackBrush, x, CurrentY);
                extrapix = field.ReportWidth;
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Releases only the fonts and brushes this class creates; g belongs to the print event and
        /// is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (CustomBrush != null)
                CustomBrush.Dispose();
            if (BlueBrush != null)
                BlueBrush.Dispose();
            if (BlackBrush != null)
                BlackBrush.Dispose();
            if (RedBrush != null)
                RedBrush.Dispose();
            if (RepSubTitleFont != null)
                RepSubTitleFont.Dispose();
            if (RepTitleFont != null)
                RepTitleFont.Dispose();
            if (ReportFont != null)
                ReportFont.Dispose();
        }
        #endregion
    }
}
