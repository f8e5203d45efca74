/*
 * A WinForms panel for editing one diagnostic parameter record and the tables that belong to it.
 * initParameter copies the parameter's fields into the boxes and fills four list boxes: the enum
 * tables, the control components, the data list and the list fields. Save copies the boxes back,
 * parsing numbers with a fixed en-US culture, and stores the record only when text has changed.
 * The add, edit and delete handlers open a child editor inside a plain modal Form, save the child
 * object when the result is OK, then reload the matching list. The value-type combo box decides
 * which tab pages of the tab control are shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LocalComponents;

namespace ParameterControls
{
    /// <summary>
    /// Owns one Diagnose.Parameter at a time, held in localParameter. Handlers that read
    /// localParameter assume initParameter has already been given a non-null parameter.
    /// </summary>
    public class ParameterEditControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// A fixed identity built from a constant Guid; InitControl stores it in Tag, so code
        /// holding only a Control reference can recognise this panel.
        /// </summary>
        public readonly Base.IdBase Id = new Base.IdBase(new Guid("B1607F49-FB08-447B-A2A0-729496F966FB"));

        /// <summary>
        /// The parameter being edited. Every load and save path starts by checking it for null.
        /// </summary>
        private Diagnose.Parameter localParameter = null;
        /// <summary>
        /// Data-manager object handed to newly created enum tables as their DmObject. It stays null
        /// until fillEnumList receives a non-null table list, and btnAdd_Click checks it before
        /// doing anything.
        /// </summary>
        private Diagnose.DMEnumTable EnumTableld = null;
        /// <summary>
        /// Same role as EnumTableld, but for new control components created by btnBlockAdd_Click.
        /// </summary>
        private Diagnose.DMParameterComponent BlockTableld = null;
        /// <summary>
        /// Follows the enum list box selection through lstBxTable_SelectedIndexChanged, and is the
        /// item btnDelete_Click removes.
        /// </summary>
        private Diagnose.EnumTable SelEnumTable = null;
        /// <summary>
        /// Follows the control component list selection, and is the item btnBlockDelete_Click
        /// removes.
        /// </summary>
        private Diagnose.ParameterComponent SelParameterComponent = null;
        /// <summary>
        /// Dirty flag. Only c_TextChanged sets it, and Save reads it to decide whether to call
        /// localParameter.Save.
        /// </summary>
        bool FormChange = false;
        /// <summary>
        /// Receives whatever image is assigned through the BackgroundImage setter.
        /// </summary>
        private System.Drawing.Image logo;

        private System.ComponentModel.IContainer components = null;
        private NumericTextbox nmrcTxtbxDefault;
        private Label label29;
        private GroupBox groupBox3;
        private CheckBox chckBxImplemented;
        private Label label28;
        private Label label27;
        private RichTextBox rchTxtBxTransmissionRate;
        private Label label26;
        private NumericTextbox nmrcTxtbxMult;
        private TextBox txtBxResolution;
        private RichTextBox rchTxtBxDiscription;
        private Label label25;
        private TextBox txtBxSpnDatarange;
        private Label label24;
        private NumericTextbox TxtbxNumberOfBits;
        private Label label23;
        private NumericTextbox TxtbxOffset;
        private Label label22;
        private NumericTextbox TxtbxStartbit;
        private Label label21;
        private Label label20;
        private NumericTextbox TxtbxStartbyte;
        private TextBox txtBxCode;
        private Label label19;
        private GroupBox grpBxPositie;
        private Label label18;
        private Label label17;
        private NumericTextbox nmrcTxtbxY;
        private NumericTextbox nmrcTxtbxX;
        private GroupBox groupBox2;
        private NumericTextbox nmrcTxtbxBlockNr;
        private Label label16;
        private NumericTextbox nmrcTxtbxBlockParNr;
        private Label label15;
        private Label label14;
        private NumericTextbox nmrcTxtbxDiagUnit;
        private GroupBox groupBox1;
        private ComboBox cmbBxResType;
        private Label label13;
        private NumericUpDown nUpDwn;
        private Label label12;
        private CheckBox chckBxResponse;
        private TextBox txtBxExpected;
        private Label label10;
        private ComboBox cmbBxResponseType;
        private Label label9;
        private Button btnDelete;
        private Button btnAdd;
        private ListBox lstBxTable;
        private NumericTextbox nmrcTxtbxUpdateTime;
        private Label label8;
        private NumericTextbox nmrcTxtbxSave;
        private GroupBox grpBxInteractie;
        private RadioButton rdBtnTrackbar;
        private CheckBox chckBxStayInRange;
        private CheckBox chckBxValueVisible;
        private RadioButton radioButton1;
        private RadioButton rdBtnButton;
        private RadioButton rdBtnCheckbox;
        private Label label11;
        private TextBox txtBxCaption;
        private CheckBox chckBxVisual;
        private Label label7;
        private NumericTextbox txtBxMin;
        private NumericTextbox txtBxOrdernr;
        private NumericTextbox txtBxMax;
        private ComboBox cmbBxSoort;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private TextBox txtBxUnity;
        private Label label2;
        private Button btnOK;
        private Label label1;
        private TextBox txtBxName;
        private GroupBox grpControl;
        private GroupBox grpGeneral;
        private ColorDialog colorDialog;
        private GroupBox grpBxControls;
        private Button btnBlockDelete;
        private Button btnBlockAdd;
        private ListBox lstBxBlockTable;
        private CheckBox chckBxShowGraphics;
        private CheckBox chckBxLuaControl;
        private TabControl tbCntrlSelect;
        private TabPage tbPgEnumtable;
        private TabPage tbPgDataList;
        private ListBox lstBxList;
        private TabPage tbPgFields;
        private ListBox lstBxFields;
        /// <summary>
        /// Fixed to en-US so the decimal separator is always "." whatever the Windows locale,
        /// keeping load and save symmetric.
        /// </summary>
        private System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

        /// <summary>
        /// A single ToolTip shared by every button. setToolTips registers each button with it,
        /// using the button's own caption as text.
        /// </summary>
        ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// The getter always returns null and the base image is kept null. The assigned image is
        /// held only in logo.
        /// </summary>
        public override System.Drawing.Image BackgroundImage
        {
            get {return null;}
            set 
            {
                // Get the newly set value
                logo = value;

                // Don't let the control set it
                base.BackgroundImage = null;

                // Redraw...
                this.Invalidate();
            }
        }

        #region constructor
        public ParameterEditControl()
        {
            // InitializeComponent must run before InitControl, because InitControl walks the
            // Controls tree that the designer code builds.
            InitializeComponent();
            // InitControl must run first so the change and tooltip handlers are attached before
            // any values are loaded.
            InitControl();
        }

        /// <summary>
        /// Used when the parameter is known at construction time. It runs the same setup as the
        /// parameterless constructor, then loads the values.
        /// </summary>
        public ParameterEditControl(Diagnose.Parameter pm)
        {
            InitializeComponent();
            InitControl();
            // Called after InitControl, so every text assignment made during the load raises
            // c_TextChanged.
            this.initParameter(pm);
        }
        #endregion

        /// <summary>
        /// Public, so a host can run it again, but each call attaches another TextChanged handler
        /// to every control. Because the handler only sets a flag, the repeats change nothing
        /// visible.
        /// </summary>
        public void InitControl()
        {
            Tag = Id;
            toolTip1.ShowAlways = true;
            setToolTips(this);
            setChangeEvent(this);
        }

        /// <summary>
        /// A null parameter leaves every box and list as it is.
        /// </summary>
        public void initParameter(Diagnose.Parameter _parameter)
        {
            // The reference is stored even when it is null, so a later Save or fill call with no
            // parameter does nothing.
            localParameter = _parameter;

            if (localParameter != null)
            {
                // The four lists are filled before any scalar field. The spinner logic further
                // down depends on lstBxTable.Items.Count, so it needs the enum table list loaded
                // first.
                fillEnumList();
                fillBlockList();
                fillList();
                fillFields();

                chckBxLuaControl.Checked = localParameter.luaControl;
                chckBxImplemented.Checked = localParameter.spnImplemented;

                // Numbers are written with the en-US culture, so a multiplier of 1.5 shows as
                // "1.5" and not "1,5". ParseValue reads it back with the same culture.
                nmrcTxtbxMult.Text = localParameter.Multiplier.ToString(culture);
                rchTxtBxDiscription.Text = localParameter.discription;
                rchTxtBxTransmissionRate.Text = localParameter.TransmissionRate;

                txtBxSpnDatarange.Text = localParameter.spnDatarange;
                txtBxResolution.Text = localParameter.resolution;

                TxtbxStartbyte.Text = localParameter.spnStartByte.ToString(culture);
                TxtbxStartbit.Text = localParameter.spnStartBit.ToString(culture);
                TxtbxOffset.Text = localParameter.spnOffset.ToString(culture);
                TxtbxNumberOfBits.Text = localParameter.numberOfBits.ToString(culture);

                txtBxCode.Text = localParameter.OpCode;

                // The X box is loaded from the parameter's Y and the Y box from its X. Save at
                // 352-353 maps them back the same way, so the pair round-trips; changing only one
                // side would transpose the stored position.
                nmrcTxtbxX.Text = localParameter.Y.ToString(culture);
                nmrcTxtbxY.Text = localParameter.X.ToString(culture);

                // SelectedIndex accepts only -1 up to the item count minus one, which is 7 for
                // this combo box. A stored value outside that range throws
                // ArgumentOutOfRangeException.
                cmbBxResponseType.SelectedIndex = localParameter.TypeResponse;
                txtBxExpected.Text = localParameter.Response;
                chckBxResponse.Checked = localParameter.checkResponse;

                txtBxCaption.Text = localParameter.Caption;
                txtBxName.Text = localParameter.Name;
                txtBxUnity.Text = localParameter.Eenheid;
                txtBxOrdernr.Text = localParameter.Ordernummer.ToString(culture);
                txtBxMax.Text = localParameter.maxValue.ToString(culture);
                txtBxMin.Text = localParameter.minValue.ToString(culture);
                nmrcTxtbxSave.Text = localParameter.Average.ToString(culture);
                // Setting Text to one of the designer items also changes SelectedIndex. That fires
                // cmbBxSoort_SelectedIndexChanged during load, so the tab layout, and for "can"
                // the IsCommand flag, follow the stored type.
                cmbBxSoort.Text = localParameter.idUnit;
                chckBxVisual.Checked = localParameter.Visual;
                rdBtnButton.Checked = localParameter.Button;
                rdBtnTrackbar.Checked = localParameter.Trackbar;
                rdBtnCheckbox.Checked = localParameter.Checkbox;
                chckBxShowGraphics.Checked = localParameter.ShowGraphics;
                chckBxValueVisible.Checked = localParameter.ValueVisible;
                chckBxStayInRange.Checked = localParameter.StayInRange;
                nmrcTxtbxUpdateTime.Text = localParameter.Updatetime.ToString(culture);
                // The valid range here is -1 to 2, for the three items "Text", "Value" and
                // "Shuttdown".
                cmbBxResType.SelectedIndex = localParameter.ResponseType;
                nmrcTxtbxDiagUnit.Text = localParameter.BlockParamUnit.ToString(culture);
                nmrcTxtbxBlockParNr.Text = localParameter.BlockParamNumber.ToString(culture);
                nmrcTxtbxBlockNr.Text = localParameter.BlockNumber.ToString(culture);
                nmrcTxtbxDefault.Text = localParameter.DefaultValue.ToString(culture);

                // The spinner's upper bound follows the enum table size. With 3 entries, Maximum
                // becomes 3 and a stored index of 2 is shown. A stored index of 3 or more is not
                // applied, so the spinner keeps its previous value. With an empty table, the
                // spinner and its label are hidden.
                if(lstBxTable.Items.Count > 0)
                {
                    // Maximum is a decimal, and the int count converts to it implicitly. The bound
                    // is raised to the count before Value is assigned, because NumericUpDown
                    // rejects any value above Maximum. The designer's starting bound is 5.
                    this.nUpDwn.Maximum = lstBxTable.Items.Count;
                    if(localParameter.ResponseIndex < lstBxTable.Items.Count)
                    {
                        this.nUpDwn.Value = localParameter.ResponseIndex;
                    }
                }
                else
                {
                    // Hiding happens only in this branch. A later load that has enum tables does
                    // not set Visible back to true here.
                    this.nUpDwn.Visible = false;
                    this.label12.Visible = false;
                }

                // If no interaction flag is set, "None" is checked so the radio group always shows
                // a choice.
                if(!localParameter.Button && !localParameter.Checkbox && !localParameter.Trackbar)
                {
                    radioButton1.Checked = true;
                }
            }
        }

        /// <summary>
        /// refresh is passed on to GetTableList. initParameter passes false, while the add, edit
        /// and delete handlers pass true after their change has been stored.
        /// </summary>
        private void fillEnumList(bool refresh = false)
        {
            if (localParameter != null)
            {
                // The list is cleared before it is refilled, so repeated calls replace the items
                // instead of adding duplicates.
                lstBxTable.Items.Clear();
                // Items are the EnumTable objects themselves, and the list box shows their
                // Discription property. Because of this, the selection and double-click handlers
                // can cast SelectedItem straight back to EnumTable.
                lstBxTable.DisplayMember = "Discription";
                List<Base.PDBase> Elist = localParameter.GetTableList(refresh);
                if (Elist != null)
                {
                    // Every item must be a Diagnose.EnumTable. Any other element throws
                    // InvalidCastException.
                    foreach (Diagnose.EnumTable eT in Elist)
                    {
                        lstBxTable.Items.Add(eT);
                    }

                    // The data-manager object is created only when the table list is non-null.
                    // While it stays null, btnAdd does nothing.
                    EnumTableld = new Diagnose.DMEnumTable(localParameter.DmObject.Dbase, false);
                }
            }
        }

        /// <summary>
        /// Mirrors fillEnumList for control components. Items are shown by their Name property.
        /// </summary>
        private void fillBlockList(bool refresh = false)
        {
            if (localParameter != null)
            {
                lstBxBlockTable.Items.Clear();
                lstBxBlockTable.DisplayMember = "Name";
                List<Base.PDBase> Elist = localParameter.GetBlockTableList(refresh);
                if (Elist != null)
                {
                    // Each element must be a Diagnose.ParameterComponent; the foreach cast throws
                    // InvalidCastException for anything else.
                    foreach (Diagnose.ParameterComponent eT in Elist)
                    {
                        lstBxBlockTable.Items.Add(eT);
                    }

                    // The same rule applies here: btnBlockAdd does nothing until a block list has
                    // been loaded.
                    BlockTableld = new Diagnose.DMParameterComponent(localParameter.DmObject.Dbase, false);
                }
            }
        }

        private void fillList(bool refresh = false)
        {
            // Filled only when TypeList is Master (the value Normal shares) and a list object
            // exists. Otherwise the list box is not cleared and keeps earlier items.
            if (localParameter != null && localParameter.ParameterList != null && localParameter.TypeList == Diagnose.ListType.Master)
            {
                    lstBxList.Items.Clear();
                    // Items are the raw PDBase objects, shown through their Info property. No
                    // handler in this panel edits them.
                    lstBxList.DisplayMember = "Info";
                    if (localParameter.ParameterList.pdBaseList != null)
                    {
                        foreach (Base.PDBase l in localParameter.ParameterList.pdBaseList)
                        {
                            lstBxList.Items.Add(l);
                        }
                    }
            }
        }

        /// <summary>
        /// Loads list fields for the Fields tab. Unlike the other two table lists, it creates no
        /// data-manager object, and no add or delete button is wired to it.
        /// </summary>
        private void fillFields(bool refresh = false)
        {
            if (localParameter != null)
            {
                lstBxFields.Items.Clear();
                lstBxFields.DisplayMember = "Discription";
                List<Base.PDBase> Elist = localParameter.GetFieldTableList(refresh);
                if (Elist != null)
                {
                    // Every element must be a Diagnose.ListField, because lstBxFields_DoubleClick
                    // casts SelectedItem back to that type.
                    foreach (Diagnose.ListField eT in Elist)
                    {
                        lstBxFields.Items.Add(eT);
                    }
                }
            }
        }

        /// <summary>
        /// Recursive and including the control itself, so every nested box at any depth marks the
        /// form as changed.
        /// </summary>
        private void setChangeEvent(Control c)
        {
            // The handler is attached to every control, including labels and group boxes. A
            // programmatic Text change on any of them also counts as an edit.
            c.TextChanged += new EventHandler(c_TextChanged);

            if (c.Controls.Count > 0)
            {
                foreach (Control t in c.Controls)
                {
                    setChangeEvent(t);
                }
            }
        }

        void c_TextChanged(object sender, EventArgs e)
        {
            // The flag is never reset to false anywhere in this class.
            FormChange = true;
        }

        /// <summary>
        /// Only descendants are visited. Each button gets its own caption as tooltip text.
        /// </summary>
        private void setToolTips(Control c)
        {
            if (c.Controls.Count > 0)
            {
                foreach (Control t in c.Controls)
                {
                    // Buttons nested in group boxes or tab pages are found too, because the
                    // recursion on the next line goes below every child, not only below buttons.
                    if (t is System.Windows.Forms.Button)
                    {
                        toolTip1.SetToolTip(t, t.Text);
                    }
                    setToolTips(t);
                }
            }
        }

        #region Save
        /// <summary>
        /// Reached only through btnOK_Click. Every field is written to the in-memory parameter
        /// first; the persistent store is touched only by the final localParameter.Save call.
        /// </summary>
        private void Save()
        {
            if(localParameter != null)
            {
                // All numbers parse with the fixed en-US culture, matching the boxes'
                // numberNotation and the ToString(culture) calls in initParameter. An empty or
                // non-numeric box keeps the value the parameter had.
                localParameter.Multiplier = ParseValue(nmrcTxtbxMult.Text, localParameter.Multiplier);
                localParameter.OpCode = txtBxCode.Text;
                localParameter.discription = rchTxtBxDiscription.Text;
                localParameter.TransmissionRate = rchTxtBxTransmissionRate.Text;
                // The crossed mapping here is the reverse of the one in initParameter. Together
                // they give an identity round trip for X and Y.
                localParameter.X = nmrcTxtbxY.IntValue;
                localParameter.Y = nmrcTxtbxX.IntValue;
                localParameter.Caption = txtBxCaption.Text;
                localParameter.Name = txtBxName.Text;
                localParameter.Eenheid = txtBxUnity.Text;
                // The cast truncates toward zero: "12.7" becomes 12, and "-3.9" becomes -3. An
                // unparsable box keeps the current Ordernummer.
                localParameter.Ordernummer = (int)ParseValue(txtBxOrdernr.Text, localParameter.Ordernummer);
                localParameter.maxValue = ParseValue(txtBxMax.Text, localParameter.maxValue);
                localParameter.minValue = ParseValue(txtBxMin.Text, localParameter.minValue);
                localParameter.Average = ParseValue(nmrcTxtbxSave.Text, localParameter.Average);
                localParameter.DefaultValue = ParseValue(nmrcTxtbxDefault.Text, localParameter.DefaultValue);
                // The combo box allows typing, so any typed text is stored as idUnit as it is,
                // even when it matches none of the five items.
                localParameter.idUnit = cmbBxSoort.Text;
                localParameter.Visual = chckBxVisual.Checked;
                localParameter.ShowGraphics = chckBxShowGraphics.Checked;
                localParameter.Button = rdBtnButton.Checked;
                localParameter.Trackbar = rdBtnTrackbar.Checked;
                localParameter.Checkbox = rdBtnCheckbox.Checked;
                localParameter.ValueVisible = chckBxValueVisible.Checked;
                localParameter.StayInRange = chckBxStayInRange.Checked;
                localParameter.Updatetime = (int)ParseValue(nmrcTxtbxUpdateTime.Text, localParameter.Updatetime);
                // SelectedIndex is -1 when nothing is selected, or when the typed text matches no
                // item. That -1 is then stored as TypeResponse.
                localParameter.TypeResponse = cmbBxResponseType.SelectedIndex;                                
                localParameter.Response = txtBxExpected.Text;                
                localParameter.checkResponse = chckBxResponse.Checked;
                // Like TypeResponse, this is -1 when no item in "Text", "Value", "Shuttdown" is
                // selected.
                localParameter.ResponseType = cmbBxResType.SelectedIndex;
                localParameter.spnDatarange = txtBxSpnDatarange.Text;
                localParameter.spnStartByte = TxtbxStartbyte.IntValue;
                localParameter.spnStartBit = TxtbxStartbit.IntValue;
                localParameter.spnOffset = ParseValue(TxtbxOffset.Text, localParameter.spnOffset);
                localParameter.numberOfBits = TxtbxNumberOfBits.IntValue;
                localParameter.resolution = txtBxResolution.Text;
                localParameter.spnImplemented = chckBxImplemented.Checked;
                localParameter.luaControl = chckBxLuaControl.Checked;
                // With an empty enum table the spinner is hidden and ResponseIndex keeps its
                // stored value.
                if (lstBxTable.Items.Count > 0)
                {
                    // Converts the spinner's decimal value to int. Because of the Maximum set in
                    // initParameter, it lies between 0 and the enum table count.
                    localParameter.ResponseIndex = (int)nUpDwn.Value;
                } 
                // FormChange is raised only through TextChanged. A check box or radio button
                // toggle on its own does not set it. Because InitControl hooks the handlers before
                // initParameter fills the boxes, loading a non-empty parameter already sets it,
                // and nothing here clears it after a save.
                if(localParameter.DmObject != null && FormChange == true)
                {
                     // The store call also needs a data-manager object. Without DmObject, the
                     // edits stay only on the in-memory parameter.
                     localParameter.Save();               
                }
            }            
        }
        #endregion

        #region Button events

        /// <summary>
        /// The designer gives this button DialogResult.OK. When the control sits in a modal form,
        /// the click also closes that form with OK.
        /// </summary>
        private double ParseValue(string text, double current)
        {
            // Float allows a sign, a decimal point and an exponent, and AllowThousands adds the
            // comma group separator. For example, "1,234.5" gives 1234.5, "-3e2" gives -300, and
            // "" or "abc" returns current unchanged.
            double value;
            return Double.TryParse(text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, culture, out value) ? value : current;
        }

        /// <summary>
        /// Runs Save only. Closing a host dialog comes from the button's designer-set DialogResult,
        /// not from this method.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // Nothing happens until an enum table has been selected in the list box.
            if (SelEnumTable != null)
            {
                SelEnumTable.Delete();
                // Reloads with refresh true, so the list reflects the deletion.
                fillEnumList(true);
            }
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected, which turns the Delete button into a
        /// no-op.
        /// </summary>
        private void lstBxTable_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The cast fails if a non-EnumTable object is ever placed in lstBxTable. fillEnumList
            // adds only EnumTable objects.
            ListBox lstBx = (ListBox)sender;
            SelEnumTable = (Diagnose.EnumTable)lstBx.SelectedItem;
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Null until fillEnumList has seen a non-null table list. Before that, the Add button
            // does nothing.
            if (EnumTableld != null)
            {
                Diagnose.EnumTable eT = new Diagnose.EnumTable();
                // The new table gets its data-manager object before the editor sees it, so the
                // later eT.Save call has somewhere to write.
                eT.DmObject = EnumTableld;
                ParameterEnumEdit pM = new ParameterEnumEdit();
                pM.initEnumtable(eT);
                // The host form is sized to the embedded control plus a 20-pixel margin. Only an
                // OK result saves and reloads the list.
                System.Windows.Forms.Form Form1 = new Form();
                Form1.Width = pM.Width + 20;
                Form1.Height = pM.Height + 20;
                Form1.Controls.Add(pM);
                // The editor is the only control added to this form. Closing the form through its
                // window frame returns Cancel, so nothing is saved.
                Form1.ShowDialog();
                if (Form1.DialogResult == DialogResult.OK)
                {
                    // The parent link is set only after the dialog returns OK. A cancelled add
                    // leaves the new table unsaved and unattached.
                    eT.ParameterId = localParameter.Id.strId;
                    eT.Save();
                    fillEnumList(true);
                }
            }
        }

        /// <summary>
        /// Indexes follow the designer item order: 0 "enum", 3 "list", 4 "can". Each branch needs a
        /// loaded parameter with a non-null id; otherwise the tab control is hidden. The "list"
        /// branch only adds pages and keeps the enum page if present. The "can" branch marks the
        /// parameter as a command immediately, before any Save.
        /// </summary>
        private void cmbBxSoort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Setting cmbBxSoort.Text in initParameter also lands here. That is how the tab layout
            // is chosen for a freshly loaded parameter.
            ComboBox cmbBx = (ComboBox)sender;
            // A parameter whose Id reports nullid falls through every branch to the else branch,
            // so the tab control is hidden, for example for a record not yet stored.
            if(cmbBx.SelectedIndex == 0 && localParameter != null && !localParameter.Id.nullid())
            {
                // Visible is set again in each branch, because the else branch may have hidden the
                // tab control on an earlier change.
                tbCntrlSelect.Visible = true;
                if (!tbCntrlSelect.TabPages.Contains(this.tbPgEnumtable))
                {
                    tbCntrlSelect.TabPages.Add(this.tbPgEnumtable);
                }
                // Brings the enum page to the front before the other two pages are removed. With
                // "enum" selected, only the EnumTable page is left.
                tbCntrlSelect.SelectedTab = tbPgEnumtable;
                tbCntrlSelect.TabPages.Remove(this.tbPgDataList);
                tbCntrlSelect.TabPages.Remove(this.tbPgFields);
            }
            else if(cmbBx.SelectedIndex == 3 && localParameter != null && !localParameter.Id.nullid())
            {
                // For "list", the data list and fields pages are added when missing. No page is
                // removed, so switching from "enum" to "list" shows all three pages.
                tbCntrlSelect.Visible = true;
                if (!tbCntrlSelect.TabPages.Contains(this.tbPgDataList))
                {
                    tbCntrlSelect.TabPages.Add(this.tbPgDataList);                   
                }
                if (!tbCntrlSelect.TabPages.Contains(this.tbPgFields))
                {
                    tbCntrlSelect.TabPages.Add(this.tbPgFields);
                }

            }            
            else if(cmbBx.SelectedIndex == 4 && localParameter != null && !localParameter.Id.nullid())
            {
                // This is written on the live parameter, so it takes effect even if Save is never
                // called.
                localParameter.IsCommand = true;
                tbCntrlSelect.Visible = true;
                if (!tbCntrlSelect.TabPages.Contains(this.tbPgEnumtable))
                {
                    tbCntrlSelect.TabPages.Add(this.tbPgEnumtable);
                }
                tbCntrlSelect.SelectedTab = tbPgEnumtable;
                tbCntrlSelect.TabPages.Remove(this.tbPgDataList);
                tbCntrlSelect.TabPages.Remove(this.tbPgFields);
            }
            else
            {
                // Covers "boolean" (1), "value" (2), free text that matches no item, and any case
                // where the parameter or its id is missing.
                tbCntrlSelect.Visible = false;
            }
        }

        private void lstBxTable_DoubleClick(object sender, System.EventArgs e)
        {
            // SelectedItem is null when nothing is selected, and then the double-click does
            // nothing.
            Diagnose.EnumTable eT = (Diagnose.EnumTable)((ListBox)sender).SelectedItem;
            if (eT != null)
            {
                // Edits the existing table object in place. Its DmObject and ParameterId are
                // already set, so only Save is needed after OK.
                ParameterEnumEdit pM = new ParameterEnumEdit();
                pM.initEnumtable(eT);
                System.Windows.Forms.Form Form1 = new Form();
                Form1.Width = pM.Width + 20;
                Form1.Height = pM.Height + 20;
                Form1.Controls.Add(pM);
                Form1.ShowDialog();
                if (Form1.DialogResult == DialogResult.OK)
                {
                    eT.Save();
                    fillEnumList(true);
                }
            }
        }

        #endregion

        #region CheckBox events

        private void chckBxResponse_CheckedChanged(object sender, System.EventArgs e)
        {
           
        }

        #endregion

        #region Radio button events

        /// <summary>
        /// This runs on both check and uncheck, and it writes to the parameter at once rather than
        /// at Save. Save later overwrites all three flags from the radio buttons, so the stored
        /// result is the radio state at Save time.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            // With None checked, all three flags become false. If the user then picks Button, None
            // unchecks and all three become true until Save writes the radio states.
            localParameter.Checkbox = !((RadioButton)sender).Checked;
            localParameter.Button = !((RadioButton)sender).Checked;
            localParameter.Trackbar = !((RadioButton)sender).Checked;
        }

        #endregion

        #region visual events

        private void chckBxVisual_CheckedChanged(object sender, System.EventArgs e)
        {
            // The position group starts hidden in the designer. Loading a parameter with Visual
            // set to true checks this box and shows the X and Y boxes.
            CheckBox chkBx = (CheckBox)sender;
            this.grpBxPositie.Visible = chkBx.Checked;
        }

        #endregion

        private void btnBlockAdd_Click(object sender, EventArgs e)
        {
            // Null until fillBlockList has seen a non-null component list.
            if (BlockTableld != null)
            {
                Diagnose.ParameterComponent eT = new Diagnose.ParameterComponent();
                // A new control component is seeded from the parameter's current range and unit
                // values, not from what is typed in this panel and not yet saved.
                eT.greenMax = localParameter.Average;
                eT.maxValue = localParameter.maxValue;
                eT.minValue = localParameter.minValue;
                eT.idUnit = localParameter.idUnit;
                // This copy is overwritten by the assignment to 0.0 further down, so a new
                // component's DefaultValue starts at 0.0.
                eT.DefaultValue = localParameter.DefaultValue;

                eT.ControlBackColor = Color.Transparent;
                eT.ControlScaleColor = Color.Honeydew;
                eT.ControlDigitsColor = Color.Aqua;
                // The scale runs from 135 to 405 degrees, a 270-degree span.
                eT.ControlFromAngle = 135;
                eT.ControlNumberOfDiv = 10;
                eT.ControlNumberOfSubDiv = 3;
                eT.ControlPostRangeColor = Color.Red;
                eT.ControlPreRangeColor = Color.Red;
                eT.ControlScaleNumbersColor = Color.LemonChiffon;
                eT.ControlShowdigits = true;
                eT.ControlToAngle = 405;
                eT.DefaultValue = 0.0;
                eT.DmObject = BlockTableld;
                eT.ControlRimColor = Color.DarkRed;
                eT.ControlScaleRulerColor = Color.GreenYellow;

                // The editor also receives the owning parameter, while Init gives it the component
                // to edit.
                ParameterBlock pM = new ParameterBlock(localParameter);
                pM.Init(eT);
                System.Windows.Forms.Form Form1 = new Form();
                Form1.Width = pM.Width + 20;
                Form1.Height = pM.Height + 20;
                Form1.Controls.Add(pM);
                Form1.ShowDialog();
                if (Form1.DialogResult == DialogResult.OK)
                {
                    // The parameter id is written again on every OK, for both new and edited
                    // components.
                    eT.ParameterId = localParameter.Id.strId;
                    eT.Save();
                    fillBlockList(true);
                }
            }
        }

        private void lstBxBlockTable_DoubleClick(object sender, EventArgs e)
        {
            // Works on the selected component in place. A double-click with no selection does
            // nothing.
            Diagnose.ParameterComponent eT = (Diagnose.ParameterComponent)((ListBox)sender).SelectedItem;
            if (eT != null)
            {
                ParameterBlock pM = new ParameterBlock(localParameter);
                pM.Init(eT);
                System.Windows.Forms.Form Form1 = new Form();
                Form1.Width = pM.Width + 20;
                Form1.Height = pM.Height + 20;
                Form1.Controls.Add(pM);
                Form1.ShowDialog();
                if (Form1.DialogResult == DialogResult.OK)
                {
                    eT.ParameterId = localParameter.Id.strId;
                    eT.Save();
                    // Unlike the add and delete paths, this reload passes no argument, so refresh
                    // is false.
                    fillBlockList();
                }
            }
        }

        private void btnBlockDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens until a component has been selected in lstBxBlockTable.
            if (SelParameterComponent != null)
            {
                SelParameterComponent.Delete();
                fillBlockList(true);
            }
        }

        private void lstBxBlockTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox lstBx = (ListBox)sender;
            // The cast relies on fillBlockList adding only ParameterComponent objects.
            SelParameterComponent = (Diagnose.ParameterComponent)lstBx.SelectedItem;
        }

        /// <summary>
        /// F1 opens the help file's keyword index. Returning true keeps the key from being
        /// processed further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifier keys, so only a bare F1 matches. Shift+F1 or Ctrl+F1 fall
            // through to the base handling.
            if (keyData == (Keys.F1))
            {
                HelpNavigator h = HelpNavigator.KeywordIndex;
                // The help file is named without a path, and the last argument is the keyword
                // searched in its index.
                Help.ShowHelp(this, "Transvision.chm", h, "Parameters instellen");
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void lstBxFields_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selection leaves eT null, and the handler does nothing.
            Diagnose.ListField eT = (Diagnose.ListField)((ListBox)sender).SelectedItem;
            if (eT != null)
            {
                ParameterFieldEdit pM = new ParameterFieldEdit();
                // The X-axis field list is given to the editor before initListFieldTable loads the
                // field.
                pM.XaxisList = localParameter.GetXaxisFields();
                pM.initListFieldTable((Diagnose.ListField)eT);
                System.Windows.Forms.Form Form1 = new Form();
                Form1.Width = pM.Width + 20;
                // This host form gets a 100-pixel height margin, where the other editors get 20.
                Form1.Height = pM.Height + 100;
                Form1.Controls.Add(pM);
                Form1.ShowDialog();
                if (Form1.DialogResult == DialogResult.OK)
                {
                    eT.Save();
                    // After saving a field, this reloads the enum table list with refresh true.
                    fillEnumList(true);
                }
            }
        }


        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer's components container. Child controls are disposed by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            // disposing is false when this is called from a finalizer. The managed components are
            // then left alone, and only the base call runs.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the control tree that setChangeEvent and setToolTips later walk. Several event
        /// handlers are also wired here, including the combo box, list box and button handlers. The
        /// item order in cmbBxSoort, cmbBxResponseType and cmbBxResType fixes the index numbers
        /// that initParameter, Save and cmbBxSoort_SelectedIndexChanged depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.label29 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chckBxImplemented = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.rchTxtBxTransmissionRate = new System.Windows.Forms.RichTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.nmrcTxtbxMult = new LocalComponents.NumericTextbox();
            this.txtBxResolution = new System.Windows.Forms.TextBox();
            this.rchTxtBxDiscription = new System.Windows.Forms.RichTextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtBxSpnDatarange = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.TxtbxNumberOfBits = new LocalComponents.NumericTextbox();
            this.label23 = new System.Windows.Forms.Label();
            this.TxtbxOffset = new LocalComponents.NumericTextbox();
            this.label22 = new System.Windows.Forms.Label();
            this.TxtbxStartbit = new LocalComponents.NumericTextbox();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.TxtbxStartbyte = new LocalComponents.NumericTextbox();
            this.txtBxCode = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.grpBxPositie = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.nmrcTxtbxY = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxX = new LocalComponents.NumericTextbox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nmrcTxtbxBlockNr = new LocalComponents.NumericTextbox();
            this.label16 = new System.Windows.Forms.Label();
            this.nmrcTxtbxBlockParNr = new LocalComponents.NumericTextbox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nmrcTxtbxDiagUnit = new LocalComponents.NumericTextbox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbBxResType = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.nUpDwn = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.chckBxResponse = new System.Windows.Forms.CheckBox();
            this.txtBxExpected = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbBxResponseType = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstBxTable = new System.Windows.Forms.ListBox();
            this.label8 = new System.Windows.Forms.Label();
            this.grpBxInteractie = new System.Windows.Forms.GroupBox();
            this.chckBxShowGraphics = new System.Windows.Forms.CheckBox();
            this.rdBtnTrackbar = new System.Windows.Forms.RadioButton();
            this.chckBxStayInRange = new System.Windows.Forms.CheckBox();
            this.chckBxValueVisible = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.rdBtnButton = new System.Windows.Forms.RadioButton();
            this.rdBtnCheckbox = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.txtBxCaption = new System.Windows.Forms.TextBox();
            this.chckBxVisual = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbBxSoort = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBxUnity = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.grpControl = new System.Windows.Forms.GroupBox();
            this.grpGeneral = new System.Windows.Forms.GroupBox();
            this.nmrcTxtbxDefault = new LocalComponents.NumericTextbox();
            this.txtBxMax = new LocalComponents.NumericTextbox();
            this.txtBxOrdernr = new LocalComponents.NumericTextbox();
            this.txtBxMin = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxUpdateTime = new LocalComponents.NumericTextbox();
            this.nmrcTxtbxSave = new LocalComponents.NumericTextbox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.grpBxControls = new System.Windows.Forms.GroupBox();
            this.btnBlockDelete = new System.Windows.Forms.Button();
            this.btnBlockAdd = new System.Windows.Forms.Button();
            this.lstBxBlockTable = new System.Windows.Forms.ListBox();
            this.chckBxLuaControl = new System.Windows.Forms.CheckBox();
            this.tbCntrlSelect = new System.Windows.Forms.TabControl();
            this.tbPgEnumtable = new System.Windows.Forms.TabPage();
            this.tbPgDataList = new System.Windows.Forms.TabPage();
            this.lstBxList = new System.Windows.Forms.ListBox();
            this.tbPgFields = new System.Windows.Forms.TabPage();
            this.lstBxFields = new System.Windows.Forms.ListBox();
            this.groupBox3.SuspendLayout();
            this.grpBxPositie.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwn)).BeginInit();
            this.grpBxInteractie.SuspendLayout();
            this.grpControl.SuspendLayout();
            this.grpGeneral.SuspendLayout();
            this.grpBxControls.SuspendLayout();
            this.tbCntrlSelect.SuspendLayout();
            this.tbPgEnumtable.SuspendLayout();
            this.tbPgDataList.SuspendLayout();
            this.tbPgFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 186);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(76, 13);
            this.label29.TabIndex = 88;
            this.label29.Text = "Default value: ";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.chckBxImplemented);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.rchTxtBxTransmissionRate);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.nmrcTxtbxMult);
            this.groupBox3.Controls.Add(this.txtBxResolution);
            this.groupBox3.Controls.Add(this.rchTxtBxDiscription);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.txtBxSpnDatarange);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.TxtbxNumberOfBits);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.TxtbxOffset);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.TxtbxStartbit);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.TxtbxStartbyte);
            this.groupBox3.Location = new System.Drawing.Point(17, 581);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(700, 163);
            this.groupBox3.TabIndex = 86;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "SPN";
            // 
            // chckBxImplemented
            // 
            this.chckBxImplemented.AutoSize = true;
            this.chckBxImplemented.Location = new System.Drawing.Point(463, 42);
            this.chckBxImplemented.Name = "chckBxImplemented";
            this.chckBxImplemented.Size = new System.Drawing.Size(86, 17);
            this.chckBxImplemented.TabIndex = 62;
            this.chckBxImplemented.Text = "Implemented";
            this.chckBxImplemented.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(3, 105);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(63, 13);
            this.label28.TabIndex = 61;
            this.label28.Text = "Description:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(4, 59);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(89, 13);
            this.label27.TabIndex = 60;
            this.label27.Text = "Transmissionrate:";
            // 
            // rchTxtBxTransmissionRate
            // 
            this.rchTxtBxTransmissionRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rchTxtBxTransmissionRate.Location = new System.Drawing.Point(5, 75);
            this.rchTxtBxTransmissionRate.Name = "rchTxtBxTransmissionRate";
            this.rchTxtBxTransmissionRate.Size = new System.Drawing.Size(691, 25);
            this.rchTxtBxTransmissionRate.TabIndex = 59;
            this.rchTxtBxTransmissionRate.Text = "";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(561, 18);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(33, 13);
            this.label26.TabIndex = 58;
            this.label26.Text = "Mult.:";
            // 
            // nmrcTxtbxMult
            // 
            this.nmrcTxtbxMult.AllowSpace = false;
            this.nmrcTxtbxMult.Location = new System.Drawing.Point(609, 15);
            this.nmrcTxtbxMult.MaxValue = 0;
            this.nmrcTxtbxMult.Name = "nmrcTxtbxMult";
            this.nmrcTxtbxMult.numberNotation = "en-US";
            this.nmrcTxtbxMult.Size = new System.Drawing.Size(84, 20);
            this.nmrcTxtbxMult.TabIndex = 57;
            this.nmrcTxtbxMult.UseNegativeSign = true;
            // 
            // txtBxResolution
            // 
            this.txtBxResolution.Location = new System.Drawing.Point(282, 38);
            this.txtBxResolution.Name = "txtBxResolution";
            this.txtBxResolution.Size = new System.Drawing.Size(166, 20);
            this.txtBxResolution.TabIndex = 43;
            // 
            // rchTxtBxDiscription
            // 
            this.rchTxtBxDiscription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rchTxtBxDiscription.Location = new System.Drawing.Point(5, 121);
            this.rchTxtBxDiscription.Name = "rchTxtBxDiscription";
            this.rchTxtBxDiscription.Size = new System.Drawing.Size(691, 36);
            this.rchTxtBxDiscription.TabIndex = 56;
            this.rchTxtBxDiscription.Text = "";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(216, 41);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(60, 13);
            this.label25.TabIndex = 42;
            this.label25.Text = "Resolution:";
            // 
            // txtBxSpnDatarange
            // 
            this.txtBxSpnDatarange.Location = new System.Drawing.Point(69, 36);
            this.txtBxSpnDatarange.Name = "txtBxSpnDatarange";
            this.txtBxSpnDatarange.Size = new System.Drawing.Size(141, 20);
            this.txtBxSpnDatarange.TabIndex = 41;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(5, 39);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 13);
            this.label24.TabIndex = 40;
            this.label24.Text = "Datarange:";
            // 
            // TxtbxNumberOfBits
            // 
            this.TxtbxNumberOfBits.AllowSpace = false;
            this.TxtbxNumberOfBits.Location = new System.Drawing.Point(329, 15);
            this.TxtbxNumberOfBits.MaxValue = 0;
            this.TxtbxNumberOfBits.Name = "TxtbxNumberOfBits";
            this.TxtbxNumberOfBits.numberNotation = "en-US";
            this.TxtbxNumberOfBits.Size = new System.Drawing.Size(84, 20);
            this.TxtbxNumberOfBits.TabIndex = 39;
            this.TxtbxNumberOfBits.UseNegativeSign = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(291, 18);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(33, 13);
            this.label23.TabIndex = 38;
            this.label23.Text = "#bits:";
            // 
            // TxtbxOffset
            // 
            this.TxtbxOffset.AllowSpace = false;
            this.TxtbxOffset.Location = new System.Drawing.Point(463, 16);
            this.TxtbxOffset.MaxValue = 0;
            this.TxtbxOffset.Name = "TxtbxOffset";
            this.TxtbxOffset.numberNotation = "en-US";
            this.TxtbxOffset.Size = new System.Drawing.Size(84, 20);
            this.TxtbxOffset.TabIndex = 37;
            this.TxtbxOffset.UseNegativeSign = true;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(420, 18);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(38, 13);
            this.label22.TabIndex = 36;
            this.label22.Text = "Offset:";
            // 
            // TxtbxStartbit
            // 
            this.TxtbxStartbit.AllowSpace = false;
            this.TxtbxStartbit.Location = new System.Drawing.Point(201, 15);
            this.TxtbxStartbit.MaxValue = 0;
            this.TxtbxStartbit.Name = "TxtbxStartbit";
            this.TxtbxStartbit.numberNotation = "en-US";
            this.TxtbxStartbit.Size = new System.Drawing.Size(84, 20);
            this.TxtbxStartbit.TabIndex = 35;
            this.TxtbxStartbit.UseNegativeSign = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(157, 18);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 13);
            this.label21.TabIndex = 34;
            this.label21.Text = "Startbit:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 18);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(52, 13);
            this.label20.TabIndex = 33;
            this.label20.Text = "Startbyte:";
            // 
            // TxtbxStartbyte
            // 
            this.TxtbxStartbyte.AllowSpace = false;
            this.TxtbxStartbyte.Location = new System.Drawing.Point(69, 15);
            this.TxtbxStartbyte.MaxValue = 0;
            this.TxtbxStartbyte.Name = "TxtbxStartbyte";
            this.TxtbxStartbyte.numberNotation = "en-US";
            this.TxtbxStartbyte.Size = new System.Drawing.Size(84, 20);
            this.TxtbxStartbyte.TabIndex = 31;
            this.TxtbxStartbyte.UseNegativeSign = false;
            // 
            // txtBxCode
            // 
            this.txtBxCode.Location = new System.Drawing.Point(87, 38);
            this.txtBxCode.Name = "txtBxCode";
            this.txtBxCode.Size = new System.Drawing.Size(169, 20);
            this.txtBxCode.TabIndex = 61;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(11, 42);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(35, 13);
            this.label19.TabIndex = 84;
            this.label19.Text = "Code:";
            // 
            // grpBxPositie
            // 
            this.grpBxPositie.Controls.Add(this.label18);
            this.grpBxPositie.Controls.Add(this.label17);
            this.grpBxPositie.Controls.Add(this.nmrcTxtbxY);
            this.grpBxPositie.Controls.Add(this.nmrcTxtbxX);
            this.grpBxPositie.Location = new System.Drawing.Point(68, 8);
            this.grpBxPositie.Name = "grpBxPositie";
            this.grpBxPositie.Size = new System.Drawing.Size(177, 35);
            this.grpBxPositie.TabIndex = 74;
            this.grpBxPositie.TabStop = false;
            this.grpBxPositie.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 13);
            this.label18.TabIndex = 13;
            this.label18.Text = "X:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(95, 14);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(17, 13);
            this.label17.TabIndex = 12;
            this.label17.Text = "Y:";
            // 
            // nmrcTxtbxY
            // 
            this.nmrcTxtbxY.AllowSpace = false;
            this.nmrcTxtbxY.Location = new System.Drawing.Point(117, 11);
            this.nmrcTxtbxY.MaxValue = 0;
            this.nmrcTxtbxY.Name = "nmrcTxtbxY";
            this.nmrcTxtbxY.numberNotation = "en-US";
            this.nmrcTxtbxY.Size = new System.Drawing.Size(57, 20);
            this.nmrcTxtbxY.TabIndex = 7;
            this.nmrcTxtbxY.UseNegativeSign = false;
            // 
            // nmrcTxtbxX
            // 
            this.nmrcTxtbxX.AllowSpace = false;
            this.nmrcTxtbxX.Location = new System.Drawing.Point(31, 12);
            this.nmrcTxtbxX.MaxValue = 0;
            this.nmrcTxtbxX.Name = "nmrcTxtbxX";
            this.nmrcTxtbxX.numberNotation = "en-US";
            this.nmrcTxtbxX.Size = new System.Drawing.Size(57, 20);
            this.nmrcTxtbxX.TabIndex = 6;
            this.nmrcTxtbxX.UseNegativeSign = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.nmrcTxtbxBlockNr);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.nmrcTxtbxBlockParNr);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.nmrcTxtbxDiagUnit);
            this.groupBox2.Location = new System.Drawing.Point(17, 533);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(437, 42);
            this.groupBox2.TabIndex = 80;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Diagnose";
            // 
            // nmrcTxtbxBlockNr
            // 
            this.nmrcTxtbxBlockNr.AllowSpace = false;
            this.nmrcTxtbxBlockNr.Location = new System.Drawing.Point(69, 15);
            this.nmrcTxtbxBlockNr.MaxValue = 0;
            this.nmrcTxtbxBlockNr.Name = "nmrcTxtbxBlockNr";
            this.nmrcTxtbxBlockNr.numberNotation = "en-US";
            this.nmrcTxtbxBlockNr.Size = new System.Drawing.Size(58, 20);
            this.nmrcTxtbxBlockNr.TabIndex = 31;
            this.nmrcTxtbxBlockNr.UseNegativeSign = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(133, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(74, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "Block Par. nr.:";
            // 
            // nmrcTxtbxBlockParNr
            // 
            this.nmrcTxtbxBlockParNr.AllowSpace = false;
            this.nmrcTxtbxBlockParNr.Location = new System.Drawing.Point(213, 15);
            this.nmrcTxtbxBlockParNr.MaxValue = 0;
            this.nmrcTxtbxBlockParNr.Name = "nmrcTxtbxBlockParNr";
            this.nmrcTxtbxBlockParNr.numberNotation = "en-US";
            this.nmrcTxtbxBlockParNr.Size = new System.Drawing.Size(50, 20);
            this.nmrcTxtbxBlockParNr.TabIndex = 29;
            this.nmrcTxtbxBlockParNr.UseNegativeSign = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(11, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 13);
            this.label15.TabIndex = 26;
            this.label15.Text = "Block nr.:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(270, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(57, 13);
            this.label14.TabIndex = 24;
            this.label14.Text = "Unit Code:";
            // 
            // nmrcTxtbxDiagUnit
            // 
            this.nmrcTxtbxDiagUnit.AllowSpace = false;
            this.nmrcTxtbxDiagUnit.Location = new System.Drawing.Point(333, 15);
            this.nmrcTxtbxDiagUnit.MaxValue = 0;
            this.nmrcTxtbxDiagUnit.Name = "nmrcTxtbxDiagUnit";
            this.nmrcTxtbxDiagUnit.numberNotation = "en-US";
            this.nmrcTxtbxDiagUnit.Size = new System.Drawing.Size(56, 20);
            this.nmrcTxtbxDiagUnit.TabIndex = 25;
            this.nmrcTxtbxDiagUnit.UseNegativeSign = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbBxResType);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.nUpDwn);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.chckBxResponse);
            this.groupBox1.Controls.Add(this.txtBxExpected);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cmbBxResponseType);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Location = new System.Drawing.Point(17, 297);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(441, 96);
            this.groupBox1.TabIndex = 76;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Response";
            // 
            // cmbBxResType
            // 
            this.cmbBxResType.FormattingEnabled = true;
            this.cmbBxResType.Items.AddRange(new object[] {
            "Text",
            "Value",
            "Shuttdown"});
            this.cmbBxResType.Location = new System.Drawing.Point(206, 67);
            this.cmbBxResType.Name = "cmbBxResType";
            this.cmbBxResType.Size = new System.Drawing.Size(98, 21);
            this.cmbBxResType.TabIndex = 74;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(124, 70);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(81, 13);
            this.label13.TabIndex = 73;
            this.label13.Text = "Response type:";
            // 
            // nUpDwn
            // 
            this.nUpDwn.Location = new System.Drawing.Point(387, 68);
            this.nUpDwn.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUpDwn.Name = "nUpDwn";
            this.nUpDwn.Size = new System.Drawing.Size(48, 20);
            this.nUpDwn.TabIndex = 72;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(309, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "Default index:";
            // 
            // chckBxResponse
            // 
            this.chckBxResponse.AutoSize = true;
            this.chckBxResponse.Location = new System.Drawing.Point(11, 69);
            this.chckBxResponse.Name = "chckBxResponse";
            this.chckBxResponse.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chckBxResponse.Size = new System.Drawing.Size(100, 17);
            this.chckBxResponse.TabIndex = 16;
            this.chckBxResponse.Text = "Checkresponse";
            this.chckBxResponse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chckBxResponse.UseVisualStyleBackColor = true;
            this.chckBxResponse.CheckedChanged += new System.EventHandler(this.chckBxResponse_CheckedChanged);
            // 
            // txtBxExpected
            // 
            this.txtBxExpected.Location = new System.Drawing.Point(97, 40);
            this.txtBxExpected.Name = "txtBxExpected";
            this.txtBxExpected.Size = new System.Drawing.Size(340, 20);
            this.txtBxExpected.TabIndex = 15;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 40);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Expected:";
            // 
            // cmbBxResponseType
            // 
            this.cmbBxResponseType.FormattingEnabled = true;
            this.cmbBxResponseType.Items.AddRange(new object[] {
            "OK",
            "Comma delimited (Enum)",
            "Value",
            "1/0 (boolean)",
            "True/False (boolean)",
            "Degrees",
            "AjustValue",
            "OffsetValue"});
            this.cmbBxResponseType.Location = new System.Drawing.Point(97, 13);
            this.cmbBxResponseType.Name = "cmbBxResponseType";
            this.cmbBxResponseType.Size = new System.Drawing.Size(340, 21);
            this.cmbBxResponseType.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(34, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Type:";
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(69, 10);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(48, 23);
            this.btnDelete.TabIndex = 24;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(6, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(57, 23);
            this.btnAdd.TabIndex = 23;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstBxTable
            // 
            this.lstBxTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxTable.FormattingEnabled = true;
            this.lstBxTable.Location = new System.Drawing.Point(6, 40);
            this.lstBxTable.Name = "lstBxTable";
            this.lstBxTable.Size = new System.Drawing.Size(416, 173);
            this.lstBxTable.TabIndex = 22;
            this.lstBxTable.SelectedIndexChanged += new System.EventHandler(this.lstBxTable_SelectedIndexChanged);
            this.lstBxTable.DoubleClick += new System.EventHandler(this.lstBxTable_DoubleClick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 209);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 82;
            this.label8.Text = "Update time:";
            // 
            // grpBxInteractie
            // 
            this.grpBxInteractie.Controls.Add(this.chckBxShowGraphics);
            this.grpBxInteractie.Controls.Add(this.rdBtnTrackbar);
            this.grpBxInteractie.Controls.Add(this.chckBxStayInRange);
            this.grpBxInteractie.Controls.Add(this.chckBxValueVisible);
            this.grpBxInteractie.Controls.Add(this.radioButton1);
            this.grpBxInteractie.Controls.Add(this.rdBtnButton);
            this.grpBxInteractie.Controls.Add(this.rdBtnCheckbox);
            this.grpBxInteractie.Controls.Add(this.label11);
            this.grpBxInteractie.Controls.Add(this.txtBxCaption);
            this.grpBxInteractie.Location = new System.Drawing.Point(17, 449);
            this.grpBxInteractie.Name = "grpBxInteractie";
            this.grpBxInteractie.Size = new System.Drawing.Size(441, 78);
            this.grpBxInteractie.TabIndex = 78;
            this.grpBxInteractie.TabStop = false;
            this.grpBxInteractie.Text = "Interaction";
            // 
            // chckBxShowGraphics
            // 
            this.chckBxShowGraphics.AutoSize = true;
            this.chckBxShowGraphics.Location = new System.Drawing.Point(286, 19);
            this.chckBxShowGraphics.Name = "chckBxShowGraphics";
            this.chckBxShowGraphics.Size = new System.Drawing.Size(96, 17);
            this.chckBxShowGraphics.TabIndex = 28;
            this.chckBxShowGraphics.Text = "Show graphics";
            this.chckBxShowGraphics.UseVisualStyleBackColor = true;
            // 
            // rdBtnTrackbar
            // 
            this.rdBtnTrackbar.AutoSize = true;
            this.rdBtnTrackbar.Location = new System.Drawing.Point(155, 18);
            this.rdBtnTrackbar.Name = "rdBtnTrackbar";
            this.rdBtnTrackbar.Size = new System.Drawing.Size(68, 17);
            this.rdBtnTrackbar.TabIndex = 27;
            this.rdBtnTrackbar.TabStop = true;
            this.rdBtnTrackbar.Text = "Trackbar";
            this.rdBtnTrackbar.UseVisualStyleBackColor = true;
            // 
            // chckBxStayInRange
            // 
            this.chckBxStayInRange.AutoSize = true;
            this.chckBxStayInRange.Location = new System.Drawing.Point(228, 44);
            this.chckBxStayInRange.Name = "chckBxStayInRange";
            this.chckBxStayInRange.Size = new System.Drawing.Size(118, 17);
            this.chckBxStayInRange.TabIndex = 25;
            this.chckBxStayInRange.Text = "Stay in green range";
            this.chckBxStayInRange.UseVisualStyleBackColor = true;
            // 
            // chckBxValueVisible
            // 
            this.chckBxValueVisible.AutoSize = true;
            this.chckBxValueVisible.Location = new System.Drawing.Point(350, 44);
            this.chckBxValueVisible.Name = "chckBxValueVisible";
            this.chckBxValueVisible.Size = new System.Drawing.Size(85, 17);
            this.chckBxValueVisible.TabIndex = 24;
            this.chckBxValueVisible.Text = "Value visible";
            this.chckBxValueVisible.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(229, 18);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(51, 17);
            this.radioButton1.TabIndex = 23;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "None";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rdBtnButton
            // 
            this.rdBtnButton.AutoSize = true;
            this.rdBtnButton.Location = new System.Drawing.Point(93, 18);
            this.rdBtnButton.Name = "rdBtnButton";
            this.rdBtnButton.Size = new System.Drawing.Size(56, 17);
            this.rdBtnButton.TabIndex = 22;
            this.rdBtnButton.TabStop = true;
            this.rdBtnButton.Text = "Button";
            this.rdBtnButton.UseVisualStyleBackColor = true;
            // 
            // rdBtnCheckbox
            // 
            this.rdBtnCheckbox.AutoSize = true;
            this.rdBtnCheckbox.Location = new System.Drawing.Point(16, 18);
            this.rdBtnCheckbox.Name = "rdBtnCheckbox";
            this.rdBtnCheckbox.Size = new System.Drawing.Size(73, 17);
            this.rdBtnCheckbox.TabIndex = 21;
            this.rdBtnCheckbox.TabStop = true;
            this.rdBtnCheckbox.Text = "Checkbox";
            this.rdBtnCheckbox.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(13, 45);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(46, 13);
            this.label11.TabIndex = 19;
            this.label11.Text = "Caption:";
            // 
            // txtBxCaption
            // 
            this.txtBxCaption.Location = new System.Drawing.Point(60, 42);
            this.txtBxCaption.MaxLength = 10;
            this.txtBxCaption.Name = "txtBxCaption";
            this.txtBxCaption.Size = new System.Drawing.Size(163, 20);
            this.txtBxCaption.TabIndex = 20;
            // 
            // chckBxVisual
            // 
            this.chckBxVisual.AutoSize = true;
            this.chckBxVisual.CheckAlign = System.Drawing.ContentAlignment.TopRight;
            this.chckBxVisual.Location = new System.Drawing.Point(4, 19);
            this.chckBxVisual.Name = "chckBxVisual";
            this.chckBxVisual.Size = new System.Drawing.Size(59, 17);
            this.chckBxVisual.TabIndex = 73;
            this.chckBxVisual.Text = "Visible:";
            this.chckBxVisual.UseVisualStyleBackColor = true;
            this.chckBxVisual.CheckedChanged += new System.EventHandler(this.chckBxVisual_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 139);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 13);
            this.label7.TabIndex = 79;
            this.label7.Text = "Avarage:";
            // 
            // cmbBxSoort
            // 
            this.cmbBxSoort.FormattingEnabled = true;
            this.cmbBxSoort.Items.AddRange(new object[] {
            "enum",
            "boolean",
            "value",
            "list",
            "can"});
            this.cmbBxSoort.Location = new System.Drawing.Point(88, 227);
            this.cmbBxSoort.Name = "cmbBxSoort";
            this.cmbBxSoort.Size = new System.Drawing.Size(121, 21);
            this.cmbBxSoort.TabIndex = 72;
            this.cmbBxSoort.SelectedIndexChanged += new System.EventHandler(this.cmbBxSoort_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 232);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 77;
            this.label6.Text = "Value type:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 75;
            this.label5.Text = "Value Min:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 70;
            this.label4.Text = "Value Max:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 67;
            this.label3.Text = "Ordernumber:";
            // 
            // txtBxUnity
            // 
            this.txtBxUnity.Location = new System.Drawing.Point(87, 62);
            this.txtBxUnity.Name = "txtBxUnity";
            this.txtBxUnity.Size = new System.Drawing.Size(169, 20);
            this.txtBxUnity.TabIndex = 65;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 64;
            this.label2.Text = "Unit:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(642, 750);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 81;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 62;
            this.label1.Text = "Name:";
            // 
            // txtBxName
            // 
            this.txtBxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxName.Location = new System.Drawing.Point(99, 10);
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Size = new System.Drawing.Size(617, 20);
            this.txtBxName.TabIndex = 63;
            // 
            // grpControl
            // 
            this.grpControl.Controls.Add(this.chckBxVisual);
            this.grpControl.Controls.Add(this.grpBxPositie);
            this.grpControl.Location = new System.Drawing.Point(17, 395);
            this.grpControl.Name = "grpControl";
            this.grpControl.Size = new System.Drawing.Size(259, 48);
            this.grpControl.TabIndex = 89;
            this.grpControl.TabStop = false;
            this.grpControl.Text = "Control";
            // 
            // grpGeneral
            // 
            this.grpGeneral.Controls.Add(this.txtBxCode);
            this.grpGeneral.Controls.Add(this.label2);
            this.grpGeneral.Controls.Add(this.nmrcTxtbxDefault);
            this.grpGeneral.Controls.Add(this.txtBxUnity);
            this.grpGeneral.Controls.Add(this.label29);
            this.grpGeneral.Controls.Add(this.label3);
            this.grpGeneral.Controls.Add(this.label4);
            this.grpGeneral.Controls.Add(this.label5);
            this.grpGeneral.Controls.Add(this.label6);
            this.grpGeneral.Controls.Add(this.label19);
            this.grpGeneral.Controls.Add(this.cmbBxSoort);
            this.grpGeneral.Controls.Add(this.txtBxMax);
            this.grpGeneral.Controls.Add(this.txtBxOrdernr);
            this.grpGeneral.Controls.Add(this.txtBxMin);
            this.grpGeneral.Controls.Add(this.nmrcTxtbxUpdateTime);
            this.grpGeneral.Controls.Add(this.label7);
            this.grpGeneral.Controls.Add(this.label8);
            this.grpGeneral.Controls.Add(this.nmrcTxtbxSave);
            this.grpGeneral.Location = new System.Drawing.Point(17, 37);
            this.grpGeneral.Name = "grpGeneral";
            this.grpGeneral.Size = new System.Drawing.Size(258, 254);
            this.grpGeneral.TabIndex = 90;
            this.grpGeneral.TabStop = false;
            this.grpGeneral.Text = "General";
            // 
            // nmrcTxtbxDefault
            // 
            this.nmrcTxtbxDefault.AllowSpace = false;
            this.nmrcTxtbxDefault.Location = new System.Drawing.Point(87, 183);
            this.nmrcTxtbxDefault.MaxValue = 0;
            this.nmrcTxtbxDefault.Name = "nmrcTxtbxDefault";
            this.nmrcTxtbxDefault.numberNotation = "en-US";
            this.nmrcTxtbxDefault.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxDefault.TabIndex = 87;
            this.nmrcTxtbxDefault.UseNegativeSign = false;
            // 
            // txtBxMax
            // 
            this.txtBxMax.AllowSpace = false;
            this.txtBxMax.Location = new System.Drawing.Point(87, 86);
            this.txtBxMax.MaxValue = 0;
            this.txtBxMax.Name = "txtBxMax";
            this.txtBxMax.numberNotation = "en-US";
            this.txtBxMax.Size = new System.Drawing.Size(100, 20);
            this.txtBxMax.TabIndex = 66;
            this.txtBxMax.UseNegativeSign = false;
            // 
            // txtBxOrdernr
            // 
            this.txtBxOrdernr.AllowSpace = false;
            this.txtBxOrdernr.Location = new System.Drawing.Point(88, 16);
            this.txtBxOrdernr.MaxValue = 0;
            this.txtBxOrdernr.Name = "txtBxOrdernr";
            this.txtBxOrdernr.numberNotation = "en-US";
            this.txtBxOrdernr.Size = new System.Drawing.Size(84, 20);
            this.txtBxOrdernr.TabIndex = 60;
            this.txtBxOrdernr.UseNegativeSign = false;
            // 
            // txtBxMin
            // 
            this.txtBxMin.AllowSpace = false;
            this.txtBxMin.Location = new System.Drawing.Point(87, 111);
            this.txtBxMin.MaxValue = 0;
            this.txtBxMin.Name = "txtBxMin";
            this.txtBxMin.numberNotation = "en-US";
            this.txtBxMin.Size = new System.Drawing.Size(100, 20);
            this.txtBxMin.TabIndex = 68;
            this.txtBxMin.UseNegativeSign = false;
            // 
            // nmrcTxtbxUpdateTime
            // 
            this.nmrcTxtbxUpdateTime.AllowSpace = false;
            this.nmrcTxtbxUpdateTime.Location = new System.Drawing.Point(87, 206);
            this.nmrcTxtbxUpdateTime.MaxValue = 0;
            this.nmrcTxtbxUpdateTime.Name = "nmrcTxtbxUpdateTime";
            this.nmrcTxtbxUpdateTime.numberNotation = "en-US";
            this.nmrcTxtbxUpdateTime.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxUpdateTime.TabIndex = 71;
            this.nmrcTxtbxUpdateTime.UseNegativeSign = false;
            // 
            // nmrcTxtbxSave
            // 
            this.nmrcTxtbxSave.AllowSpace = false;
            this.nmrcTxtbxSave.Location = new System.Drawing.Point(87, 135);
            this.nmrcTxtbxSave.MaxValue = 0;
            this.nmrcTxtbxSave.Name = "nmrcTxtbxSave";
            this.nmrcTxtbxSave.numberNotation = "en-US";
            this.nmrcTxtbxSave.Size = new System.Drawing.Size(100, 20);
            this.nmrcTxtbxSave.TabIndex = 69;
            this.nmrcTxtbxSave.UseNegativeSign = false;
            // 
            // colorDialog
            // 
            this.colorDialog.AnyColor = true;
            this.colorDialog.Color = System.Drawing.Color.White;
            // 
            // grpBxControls
            // 
            this.grpBxControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxControls.Controls.Add(this.btnBlockDelete);
            this.grpBxControls.Controls.Add(this.btnBlockAdd);
            this.grpBxControls.Controls.Add(this.lstBxBlockTable);
            this.grpBxControls.Location = new System.Drawing.Point(464, 289);
            this.grpBxControls.Name = "grpBxControls";
            this.grpBxControls.Size = new System.Drawing.Size(253, 286);
            this.grpBxControls.TabIndex = 92;
            this.grpBxControls.TabStop = false;
            this.grpBxControls.Text = "ControlTable";
            // 
            // btnBlockDelete
            // 
            this.btnBlockDelete.Location = new System.Drawing.Point(66, 18);
            this.btnBlockDelete.Name = "btnBlockDelete";
            this.btnBlockDelete.Size = new System.Drawing.Size(48, 23);
            this.btnBlockDelete.TabIndex = 24;
            this.btnBlockDelete.Text = "Delete";
            this.btnBlockDelete.UseVisualStyleBackColor = true;
            this.btnBlockDelete.Click += new System.EventHandler(this.btnBlockDelete_Click);
            // 
            // btnBlockAdd
            // 
            this.btnBlockAdd.Location = new System.Drawing.Point(6, 18);
            this.btnBlockAdd.Name = "btnBlockAdd";
            this.btnBlockAdd.Size = new System.Drawing.Size(57, 23);
            this.btnBlockAdd.TabIndex = 23;
            this.btnBlockAdd.Text = "Add";
            this.btnBlockAdd.UseVisualStyleBackColor = true;
            this.btnBlockAdd.Click += new System.EventHandler(this.btnBlockAdd_Click);
            // 
            // lstBxBlockTable
            // 
            this.lstBxBlockTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxBlockTable.FormattingEnabled = true;
            this.lstBxBlockTable.Location = new System.Drawing.Point(6, 44);
            this.lstBxBlockTable.Name = "lstBxBlockTable";
            this.lstBxBlockTable.Size = new System.Drawing.Size(241, 225);
            this.lstBxBlockTable.TabIndex = 22;
            this.lstBxBlockTable.SelectedIndexChanged += new System.EventHandler(this.lstBxBlockTable_SelectedIndexChanged);
            this.lstBxBlockTable.DoubleClick += new System.EventHandler(this.lstBxBlockTable_DoubleClick);
            // 
            // chckBxLuaControl
            // 
            this.chckBxLuaControl.AutoSize = true;
            this.chckBxLuaControl.Location = new System.Drawing.Point(303, 413);
            this.chckBxLuaControl.Name = "chckBxLuaControl";
            this.chckBxLuaControl.Size = new System.Drawing.Size(77, 17);
            this.chckBxLuaControl.TabIndex = 63;
            this.chckBxLuaControl.Text = "LuaControl";
            this.chckBxLuaControl.UseVisualStyleBackColor = true;
            // 
            // tbCntrlSelect
            // 
            this.tbCntrlSelect.Controls.Add(this.tbPgEnumtable);
            this.tbCntrlSelect.Controls.Add(this.tbPgDataList);
            this.tbCntrlSelect.Controls.Add(this.tbPgFields);
            this.tbCntrlSelect.Location = new System.Drawing.Point(281, 40);
            this.tbCntrlSelect.Name = "tbCntrlSelect";
            this.tbCntrlSelect.SelectedIndex = 0;
            this.tbCntrlSelect.Size = new System.Drawing.Size(436, 251);
            this.tbCntrlSelect.TabIndex = 93;
            // 
            // tbPgEnumtable
            // 
            this.tbPgEnumtable.Controls.Add(this.lstBxTable);
            this.tbPgEnumtable.Controls.Add(this.btnDelete);
            this.tbPgEnumtable.Controls.Add(this.btnAdd);
            this.tbPgEnumtable.Location = new System.Drawing.Point(4, 22);
            this.tbPgEnumtable.Name = "tbPgEnumtable";
            this.tbPgEnumtable.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgEnumtable.Size = new System.Drawing.Size(428, 225);
            this.tbPgEnumtable.TabIndex = 0;
            this.tbPgEnumtable.Text = "EnumTable";
            this.tbPgEnumtable.UseVisualStyleBackColor = true;
            // 
            // tbPgDataList
            // 
            this.tbPgDataList.Controls.Add(this.lstBxList);
            this.tbPgDataList.Location = new System.Drawing.Point(4, 22);
            this.tbPgDataList.Name = "tbPgDataList";
            this.tbPgDataList.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgDataList.Size = new System.Drawing.Size(428, 225);
            this.tbPgDataList.TabIndex = 1;
            this.tbPgDataList.Text = "Data list";
            this.tbPgDataList.UseVisualStyleBackColor = true;
            // 
            // lstBxList
            // 
            this.lstBxList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxList.FormattingEnabled = true;
            this.lstBxList.Location = new System.Drawing.Point(5, 6);
            this.lstBxList.Name = "lstBxList";
            this.lstBxList.Size = new System.Drawing.Size(416, 212);
            this.lstBxList.TabIndex = 23;
            // 
            // tbPgFields
            // 
            this.tbPgFields.Controls.Add(this.lstBxFields);
            this.tbPgFields.Location = new System.Drawing.Point(4, 22);
            this.tbPgFields.Name = "tbPgFields";
            this.tbPgFields.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgFields.Size = new System.Drawing.Size(428, 225);
            this.tbPgFields.TabIndex = 2;
            this.tbPgFields.Text = "Fields";
            this.tbPgFields.UseVisualStyleBackColor = true;
            // 
            // lstBxFields
            // 
            this.lstBxFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxFields.FormattingEnabled = true;
            this.lstBxFields.Location = new System.Drawing.Point(6, 6);
            this.lstBxFields.Name = "lstBxFields";
            this.lstBxFields.Size = new System.Drawing.Size(416, 212);
            this.lstBxFields.TabIndex = 24;
            this.lstBxFields.DoubleClick += new System.EventHandler(this.lstBxFields_DoubleClick);
            // 
            // ParameterEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbCntrlSelect);
            this.Controls.Add(this.chckBxLuaControl);
            this.Controls.Add(this.grpBxControls);
            this.Controls.Add(this.grpGeneral);
            this.Controls.Add(this.grpControl);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBxInteractie);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBxName);
            this.Name = "ParameterEditControl";
            this.Size = new System.Drawing.Size(733, 776);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpBxPositie.ResumeLayout(false);
            this.grpBxPositie.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDwn)).EndInit();
            this.grpBxInteractie.ResumeLayout(false);
            this.grpBxInteractie.PerformLayout();
            this.grpControl.ResumeLayout(false);
            this.grpControl.PerformLayout();
            this.grpGeneral.ResumeLayout(false);
            this.grpGeneral.PerformLayout();
            this.grpBxControls.ResumeLayout(false);
            this.tbCntrlSelect.ResumeLayout(false);
            this.tbPgEnumtable.ResumeLayout(false);
            this.tbPgDataList.ResumeLayout(false);
            this.tbPgFields.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
