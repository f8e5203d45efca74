/*
 * Builds the right-click menu for a parameter and, when asked, a modal form that edits the fields
 * of a PDBase object. The menu always offers "Edit Parameter"; the component id chooses the other
 * items. CreateEditForm keeps its generated form in frm and puts the edited object in the form's
 * Tag. Each editor control's Validated handler and the Save button read both back: the handlers
 * write values into the object, and Save saves it, raises SaveItem, repopulates it and closes the
 * form. Dispose releases the menu, its items and the last form built.
 */
using Base;
using Diagnose;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ParameterControls
{
    internal class ParameterPopupMenu : IDisposable
    {
        /// <summary>
        /// Parameter whose edit fields, name and component update drive both the menu actions and
        /// the generated edit form.
        /// </summary>
        private Parameter _parameter;
        /// <summary>
        /// Form from the latest CreateEditForm call; each call replaces it, and the Validated and
        /// Save handlers rely on its Tag holding the PDBase being edited.
        /// </summary>
        private Form frm;
        /// <summary>
        /// Culture name whose decimal, group and negative-sign characters aTextBox_KeyPress
        /// accepts.
        /// </summary>
        string _numberNotation = "en-US";
        public event EventHandler SaveItem;
        /// <summary>
        /// Raises SaveItem with the saved PDBase passed as the sender argument; nothing happens
        /// when no handler is attached.
        /// </summary>
        protected void OnSaveItem(object Item, EventArgs e)
        {
            if (SaveItem != null)
                SaveItem(Item, e);
        }

        /// <summary>
        /// Context menu that the caller shows; the items below are added to it by the constructor
        /// according to the component id.
        /// </summary>
        public ContextMenu PmMenu = new ContextMenu();
        private MenuItem mItmEditParameter = new MenuItem("Edit Parameter");
        public MenuItem mItmPInfo = new MenuItem("Info");
        public MenuItem mItmPrint = new MenuItem("Print");
        public MenuItem mItmPrintPreview = new MenuItem("Print preview");
        public MenuItem mItmPrintPDF = new MenuItem("Print PDF");
        public MenuItem mItmAdd = new MenuItem("Add");
        public MenuItem mItmAddRoot = new MenuItem("Add Root node");
        public MenuItem mItmExport = new MenuItem("Export");
        public MenuItem mItmExportCsv = new MenuItem("Export cvs");
        public MenuItem mItmImport = new MenuItem("IMport");
        public MenuItem mItmEdit = new MenuItem("Edit");
        public MenuItem mItmSelect = new MenuItem("Select");
        public MenuItem mItmReset = new MenuItem("Reset");
        /// <summary>
        /// Upper-cased in the constructor to pick the extra menu items, and passed back to
        /// UpdateParameterComponent after the parameter editor closes.
        /// </summary>
        string ComponentId = "";
        /// <summary>
        /// Starts false and is not changed here, so both key filters reject the space key.
        /// </summary>
        bool allowSpace = false;

        public ParameterPopupMenu(Parameter pm, string Id)
        {
            this._parameter = pm;
            this.ComponentId = Id;

            // Edit Parameter goes in first, so it heads the menu for every id, including ids that
            // match no case and get no other item.
            PmMenu.MenuItems.Clear();
            PmMenu.MenuItems.Add(this.mItmEditParameter);


            // Only Info and Edit Parameter get click handlers here; the other items are public
            // fields with no handler attached in this class.
            mItmPInfo.Click += new EventHandler(mItmPInfo_Click);
            mItmEditParameter.Click += new EventHandler(mItmEditParameter_Click);

            switch (ComponentId.ToUpper())
            {
                case "042FE266E06C49329AB2B1F29CF806BA":
                    PmMenu.MenuItems.Add(mItmPInfo);
                    PmMenu.MenuItems.Add(mItmPrintPreview);
                    PmMenu.MenuItems.Add(mItmPrint);
                    break;
                case "1FFDF19E981D49CC928C5E7DAED2F834":
                    PmMenu.MenuItems.Add(mItmAdd);
                    PmMenu.MenuItems.Add(mItmSelect);
                    PmMenu.MenuItems.Add(mItmAddRoot);
                    PmMenu.MenuItems.Add(mItmExport);
                    PmMenu.MenuItems.Add(mItmImport);
                    break;
                case "C128ADFFEE78440797499BEF97E68B1E":
                    PmMenu.MenuItems.Add(mItmPrintPreview);
                    PmMenu.MenuItems.Add(mItmPrint);
                    PmMenu.MenuItems.Add(mItmPrintPDF);
                    PmMenu.MenuItems.Add(mItmExport);
                    PmMenu.MenuItems.Add(mItmExportCsv);
                    PmMenu.MenuItems.Add(mItmImport);
                    break;
            }

        }


        /// <summary>
        /// Shows the parameter editor in a modal form sized to the control plus 20 pixels each way,
        /// then updates the component once the dialog closes, whatever the dialog result.
        /// </summary>
        private void mItmEditParameter_Click(object sender, EventArgs e)
        {
            ParameterEditControl fedit = new ParameterEditControl();
            fedit.initParameter(_parameter);
            fedit.Dock = DockStyle.Fill;


            Form formedit = new Form();
            formedit.Width = fedit.Width + 20;
            formedit.Height = fedit.Height + 20;

            formedit.Controls.Add(fedit);
            formedit.ShowDialog();
            this._parameter.UpdateParameterComponent(this.ComponentId);
        }


        /// <summary>
        /// Each field is checked for null before disposal, so a partly built instance can still be
        /// disposed; frm is disposed only if CreateEditForm has run.
        /// </summary>
        public void Dispose()
        {
            if (this.PmMenu != null)
                this.PmMenu.Dispose();
            if (this.mItmPInfo != null)
                this.mItmPInfo.Dispose();
            if (this.mItmEditParameter != null)
                this.mItmEditParameter.Dispose();
            if (this.mItmPrintPreview != null)
                this.mItmPrintPreview.Dispose();
            if (this.mItmPrint != null)
                this.mItmPrint.Dispose();
            if (this.mItmAdd != null)
                this.mItmAdd.Dispose();
            if (this.mItmEdit != null)
                this.mItmEdit.Dispose();
            if (this.mItmImport != null)
                this.mItmImport.Dispose();
            if (this.mItmReset != null)
                this.mItmReset.Dispose();
            if (this.mItmSelect != null)
                this.mItmSelect.Dispose();
            if (this.mItmPrintPDF != null)
                this.mItmPrintPDF.Dispose();
            if (this.mItmExport != null)
                this.mItmExport.Dispose();
            if (this.mItmAddRoot != null)
                this.mItmAddRoot.Dispose();

            if (this.mItmExportCsv != null)
                this.mItmExportCsv.Dispose();
            if (this.frm != null)
                this.frm.Dispose();
        }

        /// <summary>
        /// Shows parameter information in a modal form sized the same way as the editor; nothing is
        /// written back afterwards.
        /// </summary>
        private void mItmPInfo_Click(object sender, EventArgs e)
        {
            ParameterInfo fedit = new ParameterInfo();
            fedit.init(this._parameter);
            fedit.Dock = DockStyle.Fill;


            Form formedit = new Form();
            formedit.Width = fedit.Width + 20;
            formedit.Height = fedit.Height + 20;

            formedit.Controls.Add(fedit);
            formedit.ShowDialog();
        }



        /// <summary>
        /// Lays out a label column and an editor column, one row per field, shows the form modally
        /// and returns true only when it closes with OK. Only the Save button sets OK, so closing
        /// the window any other way returns false.
        /// </summary>
        public bool CreateEditForm(PDBase pdb, Image backgroundImg, bool readOnly = true, string fontsize = "9", string FontType = "Times new roman")
        {
            int ytop = 0;
            int lblmaxwidth = 0;
            int txtmaxwidth = 0;
            int height = 0;
            String txt = "";
            Font TempFont = null;
            SizeF TempResult = new SizeF();
            int tabadd = 0;
            // Widths are measured on a slice of this string instead of the real text, so a column
            // is as wide as that many of these sample letters. A description or Displaylength
            // longer than the string is measured at the full string length.
            String Characters = "ABCDEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZ".ToString();

            // Used only to measure strings in the chosen font; the image's content is not drawn
            // on.
            Graphics tmpgraph = Graphics.FromImage(backgroundImg);

            // A TextBox in the requested font is never shown, but its default height becomes the
            // row height for every label and editor.
            TextBox commonHeight = new TextBox();
            commonHeight.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            int wInFont = int.Parse(fontsize);
            int charsizehalf = wInFont / 2;

            commonHeight.Name = "TextBoxDummy";
            height = (int)commonHeight.Height;


            frm = new Form();
            // Lets the Validated handlers and the Save click reach the edited object without
            // another field.
            frm.Tag = pdb;
            frm.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            frm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            frm.Name = "frm";
            frm.ClientSize = new System.Drawing.Size(10, 10);
            List<PDBase> dblist = null;

            if (readOnly)
            {
                dblist = _parameter.GetEditFields();
            }
            else
            {
                dblist = _parameter.GetReadFields();
            }
            frm.Text = _parameter.Name;
         
            // First pass: labels stacked at x = 5, each as wide as its measured sample;
            // lblmaxwidth ends as the widest label, which sets where the editor column begins.
            foreach (ListField lf in dblist)
            {
                Label lbl = new Label();
                lbl.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lbl.Location = new System.Drawing.Point(5, ytop);
                txt = lf.Discription;
                TempFont = new Font(FontType, float.Parse(fontsize));
                TempResult = new SizeF();
                // For example, the description "Name" has length 4, so it is measured as "ABCD";
                // the real text does not affect the width.
                TempResult = tmpgraph.MeasureString(Characters.Substring(0, Math.Min(txt.Length, Characters.Length)), TempFont);
                // Formatting with "####0" rounds to a whole number before parsing, so a measured
                // width of 87.6 gives 88.
                int tempwidth = int.Parse(TempResult.Width.ToString("####0"));
                if (tempwidth > lblmaxwidth)
                    lblmaxwidth = tempwidth;
                lbl.Size = new System.Drawing.Size(tempwidth, height);
                lbl.Name = "LabelTitle";
                lbl.Text = lf.Discription;
                // Rows advance by the shared height, so label n sits at y = n * height.
                ytop = ytop + height;
                this.frm.SuspendLayout();
                lbl.SuspendLayout();

                this.frm.Controls.Add(lbl);
            }

            TempFont = new Font(FontType, float.Parse(fontsize));
            TempResult = new SizeF();

            // The second pass starts again at the top, so each editor sits on the same row as the
            // label from the first pass. Entries whose type is not handled below still get a label
            // but no editor.
            ytop = 0;
            int txtwidthmax = 0;

            foreach (ListField lf in dblist)
            {
                // The width comes from a slice of Displaylength sample letters: for a
                // Displaylength of 10 the slice is "ABCDEEEEEE". txtmaxwidth sizes this row's
                // editor, and txtwidthmax tracks the widest row for the form and Save button
                // placement.
                TempResult = tmpgraph.MeasureString(Characters.Substring(0, Math.Min(lf.Displaylength, Characters.Length)), TempFont);
                txtmaxwidth = int.Parse(TempResult.Width.ToString("####0"));
                if (txtmaxwidth > txtwidthmax)
                  txtwidthmax = txtmaxwidth;

                switch (lf.FieldType)
                {
                    case Fieldtype.UInt64Value:
                    case Fieldtype.StringValue:
                    case Fieldtype.UInt32Value:
                    case Fieldtype.Int32Value:
                    case Fieldtype.HexValue:
                    case Fieldtype.ByteValue:
                        TextBox txt1 = new TextBox();

                        // Only Int32 and Hex fields get a key filter; the other text types accept
                        // any typed key.
                        switch (lf.FieldType)
                        {
                            case Fieldtype.Int32Value:
                                txt1.KeyPress += new KeyPressEventHandler(this.aTextBox_KeyPress);
                                break;
                            case Fieldtype.HexValue:
                                txt1.KeyPress += new KeyPressEventHandler(this.aTextBox_HexKeyPress);
                                break;
                        }
                        txt1.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        txt1.Location = new System.Drawing.Point(5 + lblmaxwidth, ytop);
                        // Editors start just right of the widest label, and each is 10 pixels
                        // wider than its own measured sample.
                        txt1.Size = new System.Drawing.Size(txtmaxwidth + 10, height);
                        txt1.Name = lf.PropName;
                        txt1.Text = lf.GetFieldStringValue(pdb);
                        // Typing is capped at the field's Displaylength, the same count that sized
                        // the box.
                        txt1.MaxLength = lf.Displaylength;
                        txt1.TabIndex = tabadd;

                        // The ListField in Tag tells the shared Validated handler which field to
                        // write, so one handler serves every text box.
                        txt1.Tag = lf;
                        txt1.Validated += new System.EventHandler(this.aTextBox_Validated);
                        tabadd++;
                        ytop = ytop + height;
                        this.frm.SuspendLayout();
                        txt1.SuspendLayout();
                        // Read-only fields are disabled rather than hidden, so the row still shows
                        // the current value.
                        if (lf.Readonly)
                            txt1.Enabled = false;
                        else
                            txt1.Enabled = true;
                        this.frm.Controls.Add(txt1);

                        break;
                    case Fieldtype.BoolValue:
                        CheckBox chk = new CheckBox();
                        chk.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        chk.Location = new System.Drawing.Point(5 + lblmaxwidth, ytop);
                        chk.Size = new System.Drawing.Size(txtmaxwidth + 10, height);
                        chk.Name = lf.PropName;
                        // A check box is written back through aCheckBox_Validated, using the same
                        // Tag lookup as text boxes.
                        chk.Checked = lf.GetFieldBoolValue(pdb);
                        chk.TabIndex = tabadd;

                        chk.Tag = lf;
                        chk.Validated += new System.EventHandler(this.aCheckBox_Validated);
                        tabadd++;
                        ytop = ytop + height;
                        this.frm.SuspendLayout();
                        chk.SuspendLayout();
                        if (lf.Readonly)
                            chk.Enabled = false;
                        else
                            chk.Enabled = true;
                        this.frm.Controls.Add(chk);
                        break;

                    // Colour fields get a button filled with the stored colour and labelled with
                    // the property name; it has no Validated handler, so nothing is written back
                    // from it here.
                    case Fieldtype.ColorValue:
                        Button btn = new Button();
                        btn.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        btn.Location = new System.Drawing.Point(5 + lblmaxwidth, ytop);
                        btn.Size = new System.Drawing.Size(txtmaxwidth + 10, height);
                        btn.Name = lf.PropName;
                        btn.Text = lf.PropName;
                        btn.Tag = lf;
                        btn.BackColor = lf.GetFieldColor(pdb);
                        btn.TabIndex = tabadd;
                        tabadd++;
                        ytop = ytop + height;
                        this.frm.SuspendLayout();
                        btn.SuspendLayout();
                        if (lf.Readonly)
                            btn.Enabled = false;
                        else
                            btn.Enabled = true;
                        this.frm.Controls.Add(btn);

                        break;
                    case Fieldtype.EnumValue:
                        // The enum type comes from the object's query field list; when it has no
                        // matching field or no enum type, no control is made, but the row still
                        // advances so later editors stay level with their labels.
                        BField BF = pdb.DmObject.Query.fieldlist.getFieldByPropName(lf.PropName);
                        if (BF != null && BF.EnumTypeField != null)
                        {
                            lf.EnumTypeField = BF.EnumTypeField;
                            ComboBox cmb = new ComboBox();
                            cmb.Font = new System.Drawing.Font(FontType, float.Parse(fontsize), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                            cmb.Location = new System.Drawing.Point(5 + lblmaxwidth, ytop);
                            cmb.Size = new System.Drawing.Size(txtmaxwidth + 10, height);
                            cmb.Name = lf.PropName;
                            cmb.Items.Clear();
                            cmb.Items.AddRange(Enum.GetNames(lf.EnumTypeField));
                            cmb.Tag = lf;
                            // The stored value is used directly as the list position, which holds
                            // only when the enum's values run 0, 1, 2… in the order Enum.GetNames
                            // returns them.
                            cmb.SelectedIndex = (int) lf.GetFieldValue(pdb);
                            cmb.Validated += new System.EventHandler(this.aCmbBox_Validated);
                            cmb.TabIndex = tabadd;
                            tabadd++;
                            ytop = ytop + height;
                            this.frm.SuspendLayout();
                            cmb.SuspendLayout();
                            if (lf.Readonly)
                                cmb.Enabled = false;
                            else
                                cmb.Enabled = true;
                            this.frm.Controls.Add(cmb);
                        }
                        else
                            ytop = ytop + height;
                        break;
                }

            }
            // One extra row of space below the last editor before the form height is set.
            ytop = ytop + height;

            Button btnsav = new Button();
            // Placed at the top of the form, 20 pixels right of the widest label plus the widest
            // editor sample.
            btnsav.Location = new System.Drawing.Point(lblmaxwidth + txtwidthmax + 20, 0);
            btnsav.Name = "btnSave";
            btnsav.Size = new System.Drawing.Size(60, 23);

            btnsav.TabIndex = tabadd;

            btnsav.Text = "&Save";
            btnsav.Click += new System.EventHandler(this.btnFill_Click);
            // Setting DialogResult on the button makes a click end ShowDialog with OK, which is
            // what makes CreateEditForm return true.
            btnsav.DialogResult = DialogResult.OK;
            this.frm.Controls.Add(btnsav);

            // 95 pixels beyond the two columns leaves room for the 20-pixel gap, the 60-pixel Save
            // button and a margin.
            frm.Width = lblmaxwidth + txtwidthmax + 95;
            frm.Height = ytop + 20;
            // Only a warning against the primary screen's working area; the form is still shown at
            // full size.
            if ((frm.Height > Screen.PrimaryScreen.WorkingArea.Height) || (frm.Width > Screen.PrimaryScreen.WorkingArea.Width))
              MessageBox.Show("Beware! The size of the window is bigger than your actual definitions...", "Warning", MessageBoxButtons.OK);
            return frm.ShowDialog() == DialogResult.OK;
        }


        /// <summary>
        /// Writes the selected list position back as the enum value; it runs when the combo box is
        /// validated as focus leaves it.
        /// </summary>
        private void aCmbBox_Validated(object sender, EventArgs e)
        {
            if (frm != null && frm.Tag != null &&
                sender is ComboBox && ((ComboBox)sender).Tag != null)
                (((ComboBox)sender).Tag as ListField).setFieldEnumValue((frm.Tag as PDBase), ((ComboBox)sender).SelectedIndex);
        }


        /// <summary>
        /// Writes the checked state back into the object on validation.
        /// </summary>
        private void aCheckBox_Validated(object sender, EventArgs e)
        {
            if (frm != null && frm.Tag != null &&
                sender is CheckBox && ((CheckBox)sender).Tag != null)
                (((CheckBox)sender).Tag as ListField).setFieldBoolValue((frm.Tag as PDBase), ((CheckBox)sender).Checked);
        }

        /// <summary>
        /// Writes the raw text back on validation; any conversion to the field's type is left to
        /// setFieldStrValue.
        /// </summary>
        private void aTextBox_Validated(object sender, EventArgs e)
        {
            if (frm != null && frm.Tag != null &&
                sender is TextBox && ((TextBox)sender).Tag != null)
                (((TextBox)sender).Tag as ListField).setFieldStrValue((frm.Tag as PDBase), ((TextBox)sender).Text);
        }
        /// <summary>
        /// True only when the whole string is one or more hex digits, in either case; an empty
        /// string fails.
        /// </summary>
        public bool OnlyHexInString(string test)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z");
        }
        /// <summary>
        /// Tests each typed character on its own, so pasted text is not filtered; for example 'G'
        /// is swallowed while 'f' and backspace (code 8) pass.
        /// </summary>
        private void aTextBox_HexKeyPress(object sender, KeyPressEventArgs e)
        {
            string s = e.KeyChar.ToString();
            if (!this.OnlyHexInString(s) && (e.KeyChar != 8))
            {
                if (!allowSpace || e.KeyChar != ' ')
                {
                    e.Handled = true;
                }
            }
        }
        private void aTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Separators come from the fixed _numberNotation culture, not from the user's own
            // settings.
            System.Globalization.NumberFormatInfo numberFormatInfo =
               new System.Globalization.CultureInfo(_numberNotation).NumberFormat;
            string decimalSeperator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeperator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;

            // A non-breaking space group separator is swapped for an ordinary space, since the
            // space key types ' ' and would never match it.
            if (groupSeperator == '\u00A0'.ToString())
                groupSeperator = " ";

            string keyInput = e.KeyChar.ToString();

          // Only the characters accepted below reach the box; with en-US that is digits, '.', ',',
          // '-' and backspace. Order and count of these characters are not checked, so "--1.2.3"
          // can still be typed.
          if (Char.IsDigit(e.KeyChar))
          {
            // Digits are OK

          }
          else if (keyInput.Equals(decimalSeperator) || keyInput.Equals(groupSeperator) ||
                   keyInput.Equals(negativeSign))
          {
            // Decimal seperator is OK
          }
          else if (e.KeyChar == '\b')
          {
            // Backspace key is OK
          }
          else if ((this.allowSpace) && (e.KeyChar == ' '))
          {
            // Space key is OK
          }
          else
          {
            // Swallow this invalid key
            e.Handled = true;
          }
        }
        /// <summary>
        /// Save stores whatever the Validated handlers have already written into the object. Saved
        /// is cleared first, then Save runs, listeners are told, and populate reloads the object
        /// before the form closes.
        /// </summary>
        private void btnFill_Click(object sender, EventArgs e)
        {
            if (frm != null)
            {
                if (frm.Tag is PDBase)
                {
                    (frm.Tag as PDBase).Saved = false;
                    (frm.Tag as PDBase).Save();
                    // Listeners receive the saved object as the sender argument rather than this
                    // menu.
                    this.OnSaveItem(frm.Tag as PDBase, e);
                    ((PDBase)frm.Tag).populate();

                }
                frm.Close();
            }
        }
    }

}
