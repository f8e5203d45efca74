/*
 * Holds one diagnostic parameter: its raw and formatted value, its range and response settings,
 * and the red, yellow and green status flags derived from them, and reports changes to listeners
 * through its events. Data comes in through Value, CurrentValue, blnValue, ControlResponse or
 * UpdateBlockValue, which fill the shared fields _value and _CurrentValue and set the status flags
 * and _OutOfRange; TriggerThreadsaveBinding later re-raises the change events so bound controls
 * refresh. Three detail lists (parameter components, list fields and enum table rows) load lazily
 * from the database, and the Find and Get helpers filter them. The last part prints list data as
 * pages, through System.Drawing or as PDF, keeping its position in CurrentY and its row cursor in
 * LijstCount across calls.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Globalization;
using System.Timers;
using System.Linq;
using System.Windows.Forms;

using Base;
using Logging;
using NLua;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
#endregion
namespace Diagnose
{
    /// <summary>
    /// Summary description for Parameter.
    /// </summary>
    public class Parameter : PDBase,IDisposable
	{
		#region declaration
        /// <summary>
        /// Fixed en-US culture for the numeric parsing and formatting below (intValue excepted), so
        /// '.' is the decimal separator whatever the machine's locale; Value formats with it and
        /// dblValue, CurrentValue and ControlResponse parse with it, so all of these must keep
        /// using the same culture.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");
		/// <summary>
		/// Cached copy of rootNode.info, refreshed when RootNode is set to a non-null node; it can
		/// also be written directly through RootNodeName.
		/// </summary>
		string rootNodeName = "";
		ListType typeList = ListType.detail;
		#region Parameter variables
		private bool dateFilter;
		private bool collapse;		
		/// <summary>
		/// Backing field of Range; assigning Range raises RangeChange.
		/// </summary>
		private int range = 0;
        /// <summary>
        /// Log used only while _logging is true, to record failed number conversions.
        /// </summary>
        Log log = new Log("DSGlog.txt", false);
        /// <summary>
        /// Script file run by decodeBlockData; a non-empty lualoc argument there replaces this
        /// value, and the replacement stays in effect for later calls.
        /// </summary>
        string Lualoc = "VAGUNIT.LUA";
        int _GaugeDevider = 1;
		/// <summary>
		/// Page number drawn in the headers; each header call adds one, so the caller resets it to
		/// 0 before the first page, and ReportHeader draws the graph only when it reaches 1.
		/// </summary>
		public int PageCount;
		/// <summary>
		/// Index of the next data row to print, kept across pages by SetTableData and
		/// SetPDFTableData and also advanced by ReportFooter; the caller resets it to 0 before a
		/// print run.
		/// </summary>
		public Int32 LijstCount;
		/// <summary>
		/// Vertical drawing cursor; prnDocument_ReportSettings resets it to topMargin and the
		/// header, table and footer methods move it down as they draw.
		/// </summary>
		public int CurrentY;
		public int CurrentX;
		public int leftMargin, rightMargin, topMargin, bottomMargin;
		public int ReportWidth, ReportHeight; 
		public int ImageHeight;
		public int RepTitleHeight;
		public int RepSubTitleHeight;
		public int ReportFontHeight;
		/// <summary>
		/// Rows taken away from RecordsPerPage on a page that carries the graph image; the header
		/// methods set it, 0 when no graph is drawn.
		/// </summary>
		public int RecordsOffset;
        string printHeader = "";
        bool printPreview = true;
        bool printGraphOnly = true;
		public List<string> FooterList = new List<string>();
		public Bitmap GraphImage;
		public string ReportTittle = "";
        public Font RepTitleFont = new Font("Arial", 24, FontStyle.Regular);
        public Font RepSubTitleFont = new Font("Arial", 14, FontStyle.Regular);
        public Font ReportFont = new Font("Arial", 10, FontStyle.Regular);
        public SolidBrush BlueBrush = new SolidBrush(Color.Blue);
        public SolidBrush RedBrush = new SolidBrush(Color.Red);
        public SolidBrush BlackBrush = new SolidBrush(Color.Black);
        public SolidBrush CustomBrush = new SolidBrush(Color.Black);
		/// <summary>
		/// Upper bound of rows on one page before RecordsOffset is subtracted; ReportFooter also
		/// stops once LijstCount reaches it.
		/// </summary>
		public int RecordsPerPage=50;
        string _ModbusValue="";
        string _CanMessage = "";
        string _LabjackPort = "";
        string _ParentId = "";
        /// <summary>
        /// Sorts field lists by a named property for GetListFields, GetIndexListFields and
        /// GetGraphFields.
        /// </summary>
        ListManipulation listManipulation = new ListManipulation();
        // On screen tooltip
        public ToolTip toolTip1 = new ToolTip();
        public bool init = true;
        /// <summary>
        /// Status flags; setRed, setGreen and setYellow each set one of Red, Green and Yellow and
        /// clear the other two.
        /// </summary>
        public bool Green = true;
        public string[] DataseriesText;
        /// <summary>
        /// Optional control showing this parameter; Selected, X and Y write its colour and position
        /// only when it is set.
        /// </summary>
        public Control Parametercontrol = null;
        /// <summary>
        /// indicated that in an generic property has been set.
        /// </summary>
        public bool ValueValid = false;
        public bool Red = false;
        public bool Yellow = false;
        /// <summary>
        /// Last response received for this parameter
        /// </summary>
        public string CurrentResponse = "";
        /// <summary>
        /// Texts for the boolean values false and true
        /// </summary>
        public string[] Boolean = new string[2];
        public DMDQuery EnumTableQry;
        public DMDQuery FieldTableQry;
        public DMDQuery BlockTableQry;
        #endregion
        #endregion

        #region handles
        /// <summary>
        /// Previous text of _CurrentValue, saved only by the strValue setter; starts as a single
        /// space.
        /// </summary>
        string oldValue = " ";
        string scriptFile = "";
        /// <summary>
        /// Start of the current update cycle used by Update(); reset when Update() returns true.
        /// </summary>
        DateTime timestamp = DateTime.Now;
        public DateTime ParameterTime = DateTime.Now;
        public event EventHandler CurrentValueChanged;
        public event EventHandler ModeChange;
        public event EventHandler CurrentBlnValueChanged;
        public event EventHandler CurrentIndexChanged;
        public event EventHandler ValueOutOfRange;
        public event EventHandler SilendChange;
		public event EventHandler ChangeTrue;
        public event EventHandler ParameterComponentChange;
        public event EventHandler ParameterExecLuaScript;
        public event EventHandler ParameterInit;
        public event EventHandler ParameterIndexChanged;
		public event EventHandler ScaleChanged;
		public event EventHandler PrintData;
		public event EventHandler UpdateSelectedItem;
		public event EventHandler RangeChange;
		public event EventHandler ScriptFileChange;
		public event EventHandler DoubleClickChange;
		public event EventHandler DateFilterChange;
		public event EventHandler CollapseChange;
		public event EventHandler UpdateTimeExpired;
       
        #endregion

        #region triggers
		/// <summary>
		/// Each trigger raises its event only when it has subscribers. Several pass a value instead
		/// of this as sender: the collapse and date filter triggers pass the new bool, so handlers
		/// must cast sender to bool.
		/// </summary>
		protected void OnCollapseChange(Object Item,EventArgs e)
		{
			if (CollapseChange != null)
				CollapseChange(Item, e);
		}
		protected void OnDateFilterChange(Object Item, EventArgs e)
		{
			if (DateFilterChange != null)
				DateFilterChange(Item, e);
		}
		protected void OnScriptFileChange(object file, EventArgs e)
		{
			if (ScriptFileChange != null)
				ScriptFileChange(file, e);
		}
		protected void OnUpdateSelectedItem(EventArgs e)
		{
			if (UpdateSelectedItem != null)
				UpdateSelectedItem(this, e);
		}
		protected void OnPrintData(EventArgs e)
		{
			if (PrintData != null)
				PrintData(this, e);
		}
		protected void OnScaleChanged(EventArgs e)
		{
			if (ScaleChanged != null)
				ScaleChanged(this, e);
		}
		protected void OnSilendValueChanged(EventArgs e)
        {
            if (SilendChange != null)
                SilendChange(this, e);
        }
        protected void OnCurrentIndexChanged(EventArgs e)
        {
            if (CurrentIndexChanged != null)
                CurrentIndexChanged(this, e);
        }
        protected void OnParameterIndexChanged(EventArgs e)
        {
            if (ParameterIndexChanged != null)
                ParameterIndexChanged(this, e);
        }
		protected void OnCurrentValueChanged(EventArgs e)
        {
            if (CurrentValueChanged != null)
                CurrentValueChanged(this, e);
        }
        protected void OnCurrentBlnValueChanged(EventArgs e)
        {
            if (CurrentBlnValueChanged != null)
                CurrentBlnValueChanged(this, e);
        }
        protected void OnValueOutOfRange(EventArgs e)
        {
            if (ValueOutOfRange != null)
                ValueOutOfRange(this, e);
        }
        /// <summary>
        /// The sender handed on is the ParameterComponent found by UpdateParameterComponent, not
        /// this parameter.
        /// </summary>
        protected void OnParameterComponentChange(Object pc, EventArgs e)
        {
            if (ParameterComponentChange != null)
                ParameterComponentChange(pc, e);
        }
        /// <summary>
        /// ExecuteLuaScript passes this parameter as sender; handlers read the script to run from
        /// ScriptFile.
        /// </summary>
        protected void OnParameterExecLuaScript(Object scriptfile, EventArgs e)
        {
            if (ParameterExecLuaScript != null)
                ParameterExecLuaScript(scriptfile, e);
        }
        /// <summary>
        /// ParameterInitialise calls this with a null sender.
        /// </summary>
        protected void OnParameterInit(Object init, EventArgs e)
        {
            if (ParameterInit != null)
                ParameterInit(init, e);
        }
        /// <summary>
        /// Sender is a bool: ExpertMode passes its new value and ShowMenuInList passes the current
        /// ExpertMode.
        /// </summary>
        protected void OnParameterModeChange(object mode, EventArgs e)
        {
            if (ModeChange != null)
                ModeChange(mode, e);
        }
        /// <summary>
        /// Sender is the bool true, as DoubleClickInList raises it only when set to true.
        /// </summary>
        protected void OnParameterDoubleClickChange(object mode, EventArgs e)
        {
            if (DoubleClickChange != null)
                DoubleClickChange(mode, e);
        }
        protected void OnChangeTrue(EventArgs e) 
        {
            if (ChangeTrue != null)
                ChangeTrue(this, e);
        }
        #endregion

        #region properties
        /// <summary>
        /// Old Value
        /// </summary>
        public string OldValue
        {
            // Changes only through the strValue setter; the Value and CurrentValue setters leave
            // it untouched.
            get { return oldValue; }
        }
		/// <summary>
		/// RootNode of the Parameter
		/// </summary>
		public PDBase RootNode
        {
            get { return rootNode; }
            set
            {
                // Null is stored as well, but then rootNodeName keeps the name of the previous
                // root.
                rootNode = value;
                if (rootNode != null)
                    if (rootNode != null)
                        rootNodeName = rootNode.info;
            }
        }
        public string RootNodeName
        {
            get { return rootNodeName; }
            set { rootNodeName = value; }
        }
        public string ScriptFile
        {
            get { return scriptFile; }
            set { scriptFile = value; }
        }
        public string PrintHeader
        {
            get { return printHeader; }
            set { printHeader = value; }
        }
        /// <summary>
        /// Only print the graph and not detail
        /// </summary>
        public bool PrintGraphOnly
        {
            get { return printGraphOnly; }
            set { printGraphOnly = value; }
        }
        /// <summary>
		/// Indicates the Doubleclick is in the list 
		/// </summary>
		public bool DoubleClickInList
        {
            // Setting false is stored silently; only a true value raises DoubleClickChange.
            get { return doubleClickInList; }
            set
            {
                doubleClickInList = value;
                if (doubleClickInList) OnParameterDoubleClickChange(doubleClickInList, EventArgs.Empty);
            }
        }
		/// <summary>
		/// Indicates the menu is shown in the list 
		/// </summary>
		public bool ShowMenuInList
		{
			get { return showMenuInList; }
			set
			{
				// Only a true value raises ModeChange, with the current ExpertMode as sender, so
				// listeners re-read the mode when the menu is shown.
				showMenuInList = value;
				if (showMenuInList) OnParameterModeChange(ExpertMode, EventArgs.Empty);
			}
		}
        public double ScaleOffset 
        {
            get { return scaleOffset; }
            set { scaleOffset = value; }
        }
        public double InitGauge
        {
            get { return initGauge; }
            set { initGauge = value; }
        }
        /// <summary>
        /// Print Preview
        /// </summary>
        public bool PrintPreview
        {
            get { return printPreview; }
            set { printPreview = value; }
        }
		/// <summary>
		/// only the root node is displayed
		/// </summary>
		public bool ShowRootnodeOnly
		{
			get { return showRootnodeOnly; }
			set { showRootnodeOnly = value; }
		}
		public PDBase RootNodeDetail
        {
            get { return rootNodeDetail; }
            set { rootNodeDetail = value; }
        }
		/// <summary>
		/// Determines what type of Parameter List should be displayed (detail or tree)
		/// </summary>
        public ListType TypeList
        {
            get { return typeList; }
            set { typeList = value; }
        }
		/// <summary>
		/// EnumTable Items in Parameter list
		/// </summary>
        public EnumTable SelectedEnumTable
        {
            get { return selectedEnumTable; }
            set { selectedEnumTable = value; }
        }

		#region Parameter properties
		public bool logging
		{
			get { return _logging; }
			set { _logging = value; }
		}

		public bool DateFilter
		{
			get { return dateFilter; }
			set { dateFilter = value;}
		}
		public bool Collapse
		{
			get { return collapse; }
			set { collapse = value;}
		}
		public int DataSerie
        {
            get { return dataSerie; }
            set { dataSerie = value; }
        }
        public int EnumIndex
        {
            get { return _EnumIndex; }
            set { _EnumIndex = value; }
        }
        public bool CloneMasterValue
        {
            get { return cloneMasterValue; }
            set { cloneMasterValue = value; }
        }
        /// <summary>
        /// Returns the location of the control on contol 
        /// </summary>
        public string Location
        {
            // Text is "Y , X" with Y first, e.g. Y 40 and X 120 give "40 , 120".
            get { return Y.ToString()+" , "+X.ToString(); }
        }

        public double TimerValue
        {
            get { return timerValue; }
            set { timerValue = value; }
        }
        /// <summary>
        /// Defaults to 1; this class only stores it.
        /// </summary>
        public int GaugeDevider 
        {
            get { return _GaugeDevider; }
            set { _GaugeDevider = value; }
        }
        /// <summary>
        /// Gets or sets LabjackDivider.
        /// </summary>
        /// <value>The labjack divider.</value>
        public int LabjackDivider
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets LabjackChannel.
        /// </summary>
        /// <value>The channel.</value>
        public int LabjackChannel
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the type of the labjack device ( 12 oder 16).
        /// </summary>
        /// <value>The type of the labjack.</value>
        public int LabjackType
        {
            get;
            set;
        }
        public bool isDiagnose
        {
            // True for any non-zero diagnostic module number; 0 means no diagnostic module is
            // assigned.
            get { return DiagModuleNumber != 0; }
        }
        public bool isSpn
        {
            // True for any non-zero spnnr.
            get { return spnnr != 0; }
        }
        /// <summary>
        /// If the LUA script is run this property is set to true.
        /// This property will be used ones after the OnPropertyChange event is triggered.
        /// It will be used in the Base.cs method: PropertyChange.
        /// </summary>
        public bool ScriptRunning
        {
            get { return scriptrunning; }
            set { scriptrunning = value; }
        }
        /// <summary>
        /// The parent PdBase object of the Paramater object.
        /// </summary>
        public PDBase parent
        {
            get;
            set;
        }
        /// <summary>
        /// Maximum measured value; visualized in the gauge control.
        /// </summary>
        public double MaxMeasured
        {
            get { return maxMeasured; }
            set { maxMeasured = value; }
        }
        /// <summary>
        /// Minimum measured value; visualized in the gauge control.
        /// </summary>
        public double MinMeasured
        {
            get { return minMeasured; }
            set { minMeasured = value; }
        }
        /// <summary>
        /// Real value of the gauge control; value without the scaleoffset.
        /// </summary>
        public double RealValue
        {
            get { return realValue; }
            set { realValue = value; }
        }
        /// <summary>
        /// The CanMessage of the parent CanLibRec;
        /// the CanId is replaced by spnOffset when this is set.
        /// </summary>
        CanMess paramCanmessage;
        /// <summary>
        /// Returns null unless IsCanLibRec is set and parent is a CanLibRec. A non-zero spnOffset,
        /// truncated to int, replaces the CanId of the parent's message (e.g. 0x18F00400 stored in
        /// spnOffset becomes the CanId), then makeInfo is called on the message before it is
        /// returned.
        /// </summary>
        public CanMess ParamCanmessage
        {
            get 
            {
                if (IsCanLibRec)
                {
                    if (parent != null)
                    {
                        if (parent is CanLibRec)
                        {
                            paramCanmessage = (parent as CanLibRec).canmessage;
                            if (spnOffset != 0)
                            {
                                // use id defined in parameter instead of CanLib Id
                                paramCanmessage.CanId = (int)spnOffset;
                            }
                            paramCanmessage.makeInfo();
                            return paramCanmessage;
                        }
                    }
                }
                return null;
            }
        }
		#endregion

		#region triggers
		public void DateFilterUpdate(bool datefilter)
		{
			// Unlike the DateFilter property setter, this stores the flag and raises
			// DateFilterChange with the bool as sender.
			dateFilter = datefilter;
			OnDateFilterChange(datefilter, EventArgs.Empty);
		}
		public void CollapseUpdate(bool defaultCollapse)
		{
			// Unlike the Collapse property setter, this stores the flag and raises CollapseChange
			// with the bool as sender.
			collapse = defaultCollapse;
			OnCollapseChange(collapse, EventArgs.Empty);
		}
		#endregion
		#endregion

		#region Initialisation

		/// <summary>
		/// Tooltip delays are in milliseconds: a tip appears after 1 s, stays 5 s, and 0.5 s passes
		/// when moving between controls. GetTableList and GetBlockTableList return null without
		/// loading while Id is null; the Find methods then load the lists on first use.
		/// </summary>
		public Parameter() : base(true)
		{
			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 1000;
			toolTip1.ReshowDelay = 500;
			toolTip1.ShowAlways = true;
			Boolean[0] = "false";
			Boolean[1] = "true";
			GetTableList();
			GetBlockTableList();
		}

		/// <summary>
		/// Copies the value of each list field marked CloneField from rootNode to pdb, then lets
		/// pdb check the copied values; does nothing unless both nodes are set.
		/// </summary>
		private void cloneFields(PDBase pdb)
		{
			if (rootNode != null)
			{
				if (pdb != null)
				{
					foreach (ListField field in GetCloneFields())
					{
						field.CloneFieldValue(rootNode, pdb);
					}
					pdb.CheckAfterCloneFields();
        	}
      }
    }

		/// <summary>
		/// Only for idUnit "list" with an attached list in detail mode does it create and select a
		/// new root item; otherwise it returns the current rootNode unchanged, which may be null.
		/// </summary>
		public PDBase AddNewRoot()
		{
			if (idUnit == "list")
			{
				if (parameterList != null)
				{
					if (this.TypeList == ListType.detail)
					{
						rootNode = ParameterList.NewItem();
						ParameterList.SelectedItem = rootNode;
					}
				}
			}
			return rootNode;
		}

		/// <summary>
		/// Creates a subdetail under the current root (argument 1), copies the clone fields from
		/// the root into it, adds it to the list and selects it. Returns null unless idUnit is
		/// "list", the list is attached, the mode is detail and a root exists.
		/// </summary>
		public PDBase AddSubdetail()
		{
			PDBase newSubdetail = null;
			if (idUnit == "list")
			{
				if (parameterList != null)
				{
					if (this.TypeList == ListType.detail)
					{
						if (rootNode != null)
						{
							newSubdetail = rootNode.NewSubDetail(1);
							this.cloneFields(newSubdetail);
							parameterList.pdBaseList.Add(newSubdetail);
							parameterList.SelectedItem = newSubdetail;
						}
					}
				}
			}
			return newSubdetail;
		}

        /// <summary>
        /// Current root item of the attached list; set by AddNewRoot and RootNode and used as the
        /// source of cloned field values.
        /// </summary>
        PDBase rootNode = null;
        PDBase rootNodeDetail = null;
        PDBase selectedPdObject = null;
        PDList parameterList = null;
        EnumTable selectedEnumTable = null;
        bool showRootnodeOnly = false;
        bool _logging = false;
        int dataSerie = 0;
        bool _Selected = false;
		bool expertMode = false;
        int _EnumIndex = 0;
        bool cloneMasterValue = false;
        double timerValue = 0;
        double scaleOffset = 0;
        double initGauge = 0;
        double maxMeasured = 0;
        double minMeasured = 0;
        double realValue = 0;
        bool doubleClickInList = false;
        bool showMenuInList = false;
        bool scriptrunning = false;
        #endregion

        #region code
		/// <summary>
		/// Outputlist of the Parameters
		/// </summary>
        public PDBase SelectedPdObject
        {
            get { return selectedPdObject; }
            set
            {
                // The selected item's strId goes through strValue, so the previous text lands in
                // oldValue, and blnChange = true raises ChangeTrue.
                selectedPdObject = value;
                strValue = selectedPdObject.Id.strId;
                blnChange = true;
            }
        }
		/// <summary>
		/// Inputlist of the Parameters
		/// </summary>
		public PDList ParameterList
        {
            get { return parameterList; }
            set
            {
                // Subscribes to the list's selection changes so each newly selected item flows
                // into SelectedPdObject.
                parameterList = value;
                if (parameterList != null)
                {
                    parameterList.ChangedSelectedItem += new EventHandler(parameterList_ChangedSelectedItem);
                }
            }
        }

        private void parameterList_ChangedSelectedItem(object sender, EventArgs e)
        {
            // The list passes the selected item as sender; a sender that is not a PDBase arrives
            // as null.
            SelectedPdObject = sender as PDBase;
        }

		public bool ExpertMode
		{
			get { return expertMode; }
			set
			{
				// ModeChange is raised on every assignment, also when the value is unchanged.
				expertMode = value;
				OnParameterModeChange(expertMode, EventArgs.Empty);
			}
		}

        public bool Selected
        {
            get { return _Selected;}
            set
            {
                // Beige marks the selected state and LightGreen the unselected one, only when a
                // control is attached.
                _Selected = value;
                if (Parametercontrol != null)
                {
                    if (_Selected) Parametercontrol.BackColor = Color.Beige;
                    else Parametercontrol.BackColor = Color.LightGreen;
                }
            }
        }
		/// <summary>
		/// Modbus result value
		/// </summary>
        public string ModbusValue
        {
            get { return _ModbusValue; }
            set { _ModbusValue = value; }
        }
        /// <summary>
        /// Changescale of the gauge control
        /// </summary>
        public void ChangeScale()
        {
            OnScaleChanged(EventArgs.Empty);
        }
        public void PrintReport()
        {
            OnPrintData(EventArgs.Empty);
        }
        public void UpdateSelectedListItem()
        {
            OnUpdateSelectedItem(EventArgs.Empty);
        }
        string _Info = "";
        public string InfoDiag
        {
            get
            {
                // Rebuilt on each read from the block numbers, name, current text and unit, e.g.
                // block 3, position 2, name "Temp", value "85" and unit "C" give "3 2 Temp 85 C";
                // the setter's value is overwritten by the next read.
                _Info = BlockNumber.ToString() + " " + BlockParamNumber.ToString() + " " + Name + " " + strValue + " " + Eenheid;
                return _Info;
            }
            set { _Info = value; }
        }
        string _BLockRange = "";
        public string BLockRange
        {
            get { return _BLockRange; }
            set { _BLockRange = value; }
        }
        /// <summary>
        /// The Modbus getters read from parent as a ModbusFunction only when IsModbus is set and
        /// parent is not null; otherwise they return "" (or 0 for ModbusFunction).
        /// </summary>
        public string ModbusParameter
        {
            get
            {
                if (IsModbus)
                {
                    if (parent != null)
                    {
                        return (parent as ModbusFunction).MParameter;
                    }
                }
                return "";
            }
        }
        public string ModbusAddress
        {
            get
            {
                if (IsModbus)
                {
                    if (parent != null)
                    {
                        return (parent as ModbusFunction).Address;
                    }
                }
                return "";
            }
        }
        public int ModbusFunction
        {
            get
            {
                if (IsModbus)
                {
                    if (parent != null)
                    {
                        return (parent as ModbusFunction).F;
                    }
                }
                return 0;
            }
        }
        public string ModbusCode
        {
            get
            {
                if (IsModbus)
                {
                    if (parent != null)
                    {
                        return (parent as ModbusFunction).Code;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Reads the command from parent as a PowerSupply only when IsPower is set; otherwise
        /// returns "".
        /// </summary>
        public string PowerCommand
        {
            get
            {
                string cmd = "";
                if (IsPower)
                {
                    cmd = (parent as PowerSupply).Command;
                }
                return cmd;
            }
        }
        public string PowerCode
        {
            get
            {
                string code = "";
                if (IsPower)
                {
                    code = (parent as PowerSupply).Code;
                }
                return code;
            }
        }
        /// <summary>
        /// These flags select which parent type the Modbus, power and CAN getters read from.
        /// </summary>
        public bool IsModbus;
        public bool IsPower;
        public bool IsCommand;
        public bool IsCanLibRec;
        /// <summary>
        /// CanMessage representation
        /// </summary>
        public string CanMessage
        {
            get { return _CanMessage; }
            set { _CanMessage = value; }
        }

        int _Time;
        /// <summary>
        /// Status of Timer
        /// </summary>
        public int Time 
        {
            get { return _Time; }
            set 
            { 
                // Assigning Time raises ParameterIndexChanged, not CurrentIndexChanged.
                _Time = value;
                OnParameterIndexChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Labjack port number
        /// </summary>
        public string LabjackPort
        {
            get { return _LabjackPort; }
            set { _LabjackPort = value; }
        }
        /// <summary>
        /// Labjack on
        /// </summary>
        public bool IsLabjack;
        /// <summary>
        /// True if Parameter will be printed in report
        /// </summary>
        bool _In = false;
        public bool In
        {
            get { return _In; }
            set { _In = value; }
        }
        /// <summary>
        /// TypeList:input,output,Parameter
        /// </summary>
        public bool IsList;
        /// <summary>
        /// Contents of Cominations table in Lua script
        /// </summary>
        public string[] EnumArray;
        /// <summary>
        /// ParentId of HexCom
        /// </summary>
        public string ParentId
        {
            get { return _ParentId;}
            set { _ParentId = value; }
        }
        /// <summary>
        /// Used to pass Range type from StartScreen to TimeDisplayControl
        /// </summary>
        public int Range
        {
            get { return range; }
            set
            {
                // The event is raised on every assignment, also when the value is unchanged.
                range = value;
                if (RangeChange != null)
                    this.RangeChange(this, EventArgs.Empty);
            }
        }
        int updateTime;
        int _CurrentIndex=0;
        /// <summary>
        /// CurrentIndex is the Index of the selected textitem in:
        /// EnumTable
        /// </summary>
        public int CurrentIndex
        {
            get { return _CurrentIndex; }
            set
            {
                // Assigning CurrentIndex raises CurrentIndexChanged on every assignment.
                _CurrentIndex = value;
                OnCurrentIndexChanged(EventArgs.Empty);
            }
        }
        private void setRed()
        {
            Red = true;
            Green = false;
            Yellow = false;
        }
        private void setGreen()
        {
            Red = false;
            Green = true;
            Yellow = false;
        }
        private void setYellow()
        {
            Red = false;
            Green = false;
            Yellow = true;
        }
        /// <summary>
        /// Numeric value; besides the Value setter it is also written by the CurrentValue setter,
        /// ControlResponse type 2 and SetMasterValue, which bypass the scaling and range checks
        /// below.
        /// </summary>
        double _value = 0;
        /// <summary>
        /// Value of displayed measurements
        /// </summary>
        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // With checkResponse set, the raw value is scaled by TypeResponse and the status
                // colours are left alone; without it, the range checks below clamp it and set the
                // colours.
                if (checkResponse)
                {
                    // Type 5 applies multiplier then offset, e.g. raw 100 with Multiplier 0.5 and
                    // spnOffset -40 gives 100 * 0.5 - 40 = 10; a Multiplier of 0 means no scaling.
                    if (TypeResponse == 5)
                    {
                        if (Multiplier != 0)
                        {
                            _value *= Multiplier;
                        }
                        _value += spnOffset;
                    }
                    // Type 6 only scales; type 7 only adds a non-zero spnOffset. Other types keep
                    // the raw value.
                    if (TypeResponse == 6)
                    {
                        if (Multiplier != 0)
                        {
                            _value *= Multiplier;
                        }
                    }
                    if (TypeResponse == 7)
                    {
                        if (spnOffset != 0)
                        {
                            _value += spnOffset;
                        }
                    }
                }
                else
                {
                    // A limit of 0 counts as unset. Above maxValue the value is replaced by
                    // Average when that is set and lower, otherwise by maxValue: with maxValue 100
                    // and Average 80, 120 becomes 80; with Average 0 it becomes 100.
                    if ((maxValue != 0) && (_value > maxValue))
                    {
                        if ((Average != 0) && (Average < maxValue))
                            _value = Average;
                        else
                            _value = maxValue;
                        setYellow();
                        // StayInRange turns the yellow state into red and sets _OutOfRange, which
                        // the next CurrentValue assignment reports once through ValueOutOfRange.
                        if (StayInRange)
                        {
                            _OutOfRange = true;
                            setRed();
                        }
                    }
                    else if ((minValue != 0) && (_value < minValue))
                    {
                        // Below a non-zero minValue the value is clamped to minValue, e.g.
                        // minValue 10 turns 4 into 10.
                        _value = minValue;
                        setYellow();
                        if (StayInRange)
                        {
                            _OutOfRange = true;
                            setRed();
                        }
                    }
                    else if ((Average != 0) && (_value > Average))
                    {
                        setYellow();
                        _value = value;
                    }
                    else setGreen();
                }
                // The result is stored as en-US text; blnChange then raises ChangeTrue, while
                // CurrentValueChanged waits for a CurrentValue assignment such as
                // TriggerThreadsaveBinding.
                _CurrentValue = _value.ToString(culture); 
                blnChange = true;
            }
        }

        double _dblValue = 0.0;
        /// <summary>
        /// Value converted to double
        /// </summary>
        public double dblValue
        {
            get
            {
                // conversion error can be caused if the decimal symbol in the string is different than the dot.
                _dblValue = 0.0;
                // Parses _CurrentValue in en-US culture; text that cannot be parsed gives 0.0 and,
                // when logging is on, a log entry.
                try 
                { 
                    _dblValue = Convert.ToDouble(_CurrentValue, culture); 
                }
                catch (Exception ex)
                { 
                    if (_logging) log.logging("Parameter Value conversion:" + ex.Message); 
                }
                return _dblValue;
            }
        }
        int _intValue = 0;
        /// <summary>
        /// Display value converted to int
        /// </summary>
        public int intValue
        {
            get 
            {
                _intValue = 0;
                // int.TryParse with the thread's culture and integer style, so "12.5" or "abc"
                // yields 0 and "42" yields 42.
                int.TryParse(_CurrentValue, out _intValue);
                return _intValue; 
            }
        }
        /// <summary>
        /// True if an Average value is defined
        /// </summary>
        public bool Default
        {
            get
            {
                // A non-zero Average doubles as the marker that a default exists, so an Average of
                // exactly 0 cannot be told apart from none.
                return (Average != 0);
            }
        }
        bool _blnSwitch = false;
        /// <summary>
        /// blnSwitch
        /// </summary>
        public bool blnSwitch
        {
            get { return _blnSwitch; }
            set { _blnSwitch = value; }
        }
        bool _blnValue = false;
        /// <summary>
        /// blnValue
        /// </summary>
        public bool blnValue
        {
            get { return _blnValue; }
            set
            {
                // _Change is written directly, so this setter does not raise ChangeTrue; for an
                // idUnit other than "boolean" it only stores the value.
                _Change = true;
                _blnValue = value;
                if (idUnit == "boolean")
                {
                    // The abnormal state depends on Average: with Average 0, true is abnormal and
                    // marked yellow (red with StayInRange); with any other Average, false is
                    // abnormal.
                    if (blnValue == (Average == 0))
                    {
                        setYellow();
                        if (StayInRange)
                        {
                            _OutOfRange = true;
                            setRed();
                        }
                    }
                    else
                    {
                        setGreen();
                        // In the normal state a clone of a master takes the master's numeric
                        // value.
                        if (cloneMasterValue)
                        {
                            SetMasterValue();
                        }
                    }
                    OnSilendValueChanged(EventArgs.Empty);
                    // The text becomes "True" or "False", which is what CurrentValue and strValue
                    // then return.
                    _CurrentValue = value.ToString(culture);
                }
            }
        }
        /// <summary>
        /// the localised strings for true and false referres to index 0 and 1
        /// The return value points to the true value
        /// </summary>
        public int ActiveHighLow
        {
            get
            {
                // Returns 0 only when maxValue is 0 and minValue is 1, i.e. the configuration
                // describes an inverted signal; every other combination returns 1.
                if ((maxValue == 0) && (minValue == 1))
                    return 0;
                else
                    return 1;
            }
        }
        bool _OutOfRange = false;
        /// <summary>
        /// OutOfRange is true if the value is out of the min-max range
        /// </summary>
        public bool OutOfRange
        {
            get { return _OutOfRange; }
            set { _OutOfRange = value; }
        }
        bool _Change = false;
        /// <summary>
        /// Indicates a changed value
        /// </summary>
        public bool blnChange
        {
            get { return _Change; }
            set 
            { 
                // Only a true value raises ChangeTrue; assigning false just clears the flag.
                _Change = value;
                if (_Change)
                    OnChangeTrue(EventArgs.Empty);
            
            }
        }
        string _CurrentValue = "0";
        /// <summary>
        /// CurrentValue string representation of the current value
        /// </summary>
        public string CurrentValue
        {
            get { return _CurrentValue; }
            set
            {
                _CurrentValue = value;
                // For idUnit "value" and "can" the text is parsed into _value in en-US culture;
                // unparsable text sets _value to 0 and, when logging is on, logs the message with
                // the parameter name.
                if (idUnit == "value" || idUnit == "can")
                {
                    try
                    {
                        _value = double.Parse(_CurrentValue, culture);

                    }
                    catch (Exception ex)
                    {
                        _value = 0;
                        if (_logging) log.logging(Name + ": " + ex.Message);
                    }
                }

                OnCurrentValueChanged(EventArgs.Empty);
                // A pending out-of-range flag is reported once and then cleared, so the next
                // assignment does not report it again unless a new check sets it.
                if (_OutOfRange)
                {
                    OnValueOutOfRange(EventArgs.Empty);
                    _OutOfRange = false;
                }
            }
        }
        bool _CurrentBlnValue = false;
        /// <summary>
        /// CurrentBlnValue
        /// </summary>
        public bool CurrentBlnValue
        {
            get { return _CurrentBlnValue; }
            set 
            {
                // CurrentBlnValueChanged fires only when the value actually changes, but
                // ValueOutOfRange fires on each assignment while _OutOfRange is set, because this
                // setter does not clear the flag.
                bool oldBlnValue = _CurrentBlnValue;
                _CurrentBlnValue = value;
                if (_CurrentBlnValue != oldBlnValue)
                    OnCurrentBlnValueChanged(EventArgs.Empty);
                if (_OutOfRange) OnValueOutOfRange(EventArgs.Empty);
            }
        }
        /// <summary>
        /// strValue
        /// </summary>
        public string strValue
        {
            get { return _CurrentValue; }
            set
            {
                // Saves the previous text in oldValue and replaces it without parsing and without
                // raising events.
                oldValue = _CurrentValue;
                _CurrentValue = value;
            }
        }
        /// <summary>
        /// Bit location in block response
        /// </summary>
        public string OpCode { get; set; }
        /// <summary>
        /// Name of the Parameter
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Eenheid: unit of the parameter used for display
        /// </summary>
        public string Eenheid { get; set; }
        /// <summary>
        /// Number of fields in text file 
        /// </summary>
        public int Ordernummer { get; set; }//Total number of fields
        /// <summary>
        /// Multiplier: used for calculation to get the real value
        /// </summary>
        public double Multiplier { get; set; }
        /// <summary>
        /// maxValue
        /// </summary>
        public double maxValue { get; set; }
        /// <summary>
        /// minValue
        /// </summary>
        public double minValue { get; set; }
        /// <summary>
        /// Average
        /// </summary>
        public double Average { get; set; }
        /// <summary>
        /// Default value in Case Average is not defined
        /// </summary>
        public double DefaultValue { get; set; }
        /// <summary>
        /// Unit of this Parameter
        /// </summary>
        public string idUnit { get; set; }
        int _X;
        /// <summary>
        /// Indicates the postion on x axis where the parameter should be placed in test panel
        /// </summary>
        public int X 
        {
            get { return _X;}
            set 
            { 
                _X = value;
                if (Parametercontrol != null)
                    Parametercontrol.Top = value;
            }
        }
        int _Y;
        /// <summary>
        /// Indicates the postion on y axis where the parameter should be placed in test panel
        /// </summary>
        public int Y
        {
            get { return _Y; }
            set
            {
                _Y = value;
                if (Parametercontrol != null)
                    Parametercontrol.Left = value;
            }
        }
        /// <summary>
        /// Indicates the parameter is displayed in the test panel
        /// </summary>
        public bool Visual { get; set; }
        /// <summary>
        /// Indicates the parameter is presented as button in the test panel
        /// </summary>
        public bool Button { get; set; }
        public bool ShowGraphics { get; set; }
        public bool Checkbox { get; set; }
        /// <summary>
        /// Caption of the parameter presentation
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// Indicated the result of the visualisation can be displayed on the control
        /// </summary>
        public bool ValueVisible { get; set; }
        /// <summary>
        /// idType: uint16 or bits
        /// </summary>
        public string idType { get; set; }
        /// <summary>
        /// if StayInRange = true and maxValue or minValue are reached, the value will stay in range
        /// </summary>
        public bool StayInRange { get; set; }
        /// <summary>
        /// Timestamp used to indicate a new cycle has gone
        /// </summary>
        public DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
        /// <summary>
        /// Repeat time of measurement
        /// </summary>
        public int Updatetime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
        /// <summary>
        /// Returns True after an expired timer
        /// </summary>
        public bool Update()
        {
            // Returns false when Updatetime is 0. Otherwise true once more than Updatetime
            // milliseconds have passed since the last true result, e.g. Updatetime 500 and 520 ms
            // elapsed; a negative elapsed time, from the clock moving back, also counts as expired
            // and restarts the cycle.
            bool retval = false;
            if (Updatetime != 0)
            {
                // check if minimum updatetime has passed, if so
                // start the timer communications
                int elapsed = (int)(DateTime.Now - timestamp).TotalMilliseconds;
                if ((elapsed > Updatetime)||(elapsed<0))
                {
                    retval = true;
                    timestamp = DateTime.Now;
                }
            }
            return retval;
        }
		/// <summary>
		/// This handler is called when the timer expired.
		/// An event is sent to the layer above.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MessageTimer_Tick(object sender, System.EventArgs e)
		{
			// ask the logic new data
			if(UpdateTimeExpired != null)
				UpdateTimeExpired(this, EventArgs.Empty);
		}
		/// <summary>
		/// Returned response
		/// </summary>
		public string Response { get; set; }
        /// <summary>
        /// Type of the response; selects how the response is handled
        /// </summary>
        public int TypeResponse { get; set; }
        /// <summary>
        /// ResponseIndex in enumTable
        /// </summary>
        public int ResponseIndex { get; set; }
        /// <summary>
        /// Do some checks to validate the response
        /// </summary>
        public bool checkResponse { get; set; }
        /// <summary>
        /// Used to check the response validity
        /// </summary>
        public int ResponseType { get; set; }
        /// <summary>
        /// Block numbers Measuring group
        /// </summary>
        public int BlockNumber { get; set; }
        /// <summary>
        /// Block position parameter
        /// </summary>
        public int BlockParamNumber { get; set; }
        /// <summary>
        /// Number of the diagnostic unit, usefull in a system with more than one module
        /// </summary>
        public int DiagModuleNumber { get; set; }
        /// <summary>
        /// Unit number the Block parameter: indicates the calculation to be used
        /// </summary>
        public int BlockParamUnit { get; set; }
        /// <summary>
        /// First value of the message
        /// </summary>
        public int BlockParamValueA { get; set; }
        /// <summary>
        ///  Second value of the message
        /// </summary>
        public int BlockParamValueB { get; set; }
        public string discription { get; set; }
        public int spnnr { get; set; }
        public int spnStartByte { get; set; }
        public int spnStartBit { get; set; }
        public int numberOfBits { get; set; }
        public double spnOffset { get; set; }
        public string spnDatarange { get; set; }
        public string resolution { get; set; }
        public string TransmissionRate { get; set; }
        public bool spnImplemented { get; set; }
        public bool luaControl { get; set; }
        public bool Trackbar { get; set; }
        public string PGN { get; set; }
        /// <summary>
        /// Executes the Lua scrip which requested by the idUnit = "list", or ParameterComponent table items 
        /// </summary>
		/// <param name="SFile">Script file to run</param>
		/// <param name="e">LuaArgs that will be passed to the event</param>
        public void ExecuteLuaScript(string SFile, LuaArgs e)
        {
			// The script name is stored first because handlers read it from ScriptFile when the
			// event arrives.
			scriptFile = SFile;
			OnParameterExecLuaScript(this, e);
        }
        /// <summary>
        /// is called by ColorPanel when a new value is presented.
        /// When the lua script has handled the value the outputs will be updated
        /// </summary>
        public void TriggerThreadsaveBinding()
        {
            // Re-assigning the current value to the public properties re-raises their change and
            // out-of-range events so bound controls refresh; for "boolean" the raw blnValue is
            // copied to CurrentBlnValue. Other idUnit values only set ValueValid.
            if (idUnit == "value" || idUnit == "can")
            {
                CurrentValue = _CurrentValue;
            }
            else if (idUnit == "boolean")
            {
                CurrentBlnValue = blnValue;
            }
            else if (idUnit == "enum")
            {
                CurrentValue = _CurrentValue;
            }
            ValueValid = true;
        }
        /// <summary>
        /// Delete the Parameter from all parameter tables
        /// </summary>
        #region idUnit
        public bool deletefromalltables()
        {
            // Delegates to the data object, which must be a DMParameter.
            return (this.DmObject as DMParameter).DeleteFromAllTables(this);
        }
        #endregion

        #region ParameterComponent
		/// <summary>
		/// Update the details of a parameter component and update these in the client. This uses an event to pass the update to other classes
		/// </summary>
        /// <param name="ComponentId">ParameterComponent Id</param>
		internal void UpdateParameterComponent(string ComponentId)
		{
			// Looks the component up for the current EnumIndex and raises ParameterComponentChange
			// with the component as sender; an unknown id raises nothing.
			ParameterComponent PC = FindParameterComponent(ComponentId, EnumIndex);
			if (PC != null)
			{
                OnParameterComponentChange(PC, EventArgs.Empty);
			}
		}
        #endregion
        #region EnumTable
        /// <summary>
        /// Returns the Waarde of the index item of the enuTable
        /// </summary>
        /// <param name="index">EnumIndex</param>
        public double GetEnumValue(int index)
        {
            // Returns 0 when no enum row has this index, which cannot be told apart from a row
            // whose Waarde is 0.
            EnumTable table = FindTable(index);
            if (table != null)
                return table.Waarde;
            return 0;
        }
		/// <summary>
		/// Find the enumTable item based on an enum text
		/// </summary>
		/// <param name="item">enum text</param>
		/// <returns>EnumTable</returns>
		public EnumTable FindTable(string item)
		{
			// reload the list if not loaded
			if (_EnumTableList == null)
				GetTableList();
            if (_EnumTableList != null)
            {
                // Matches the row's current value text exactly and returns the first match;
                // ControlResponse rewrites value to "Discription reading Unit", so lookups see
                // that text. A hit also becomes SelectedEnumTable, a miss leaves it unchanged.
                PDBase ET = _EnumTableList.pdBaseList.Find(
                    delegate(PDBase p) { return ((EnumTable)p).value == item; });
                if (ET != null)
                {
                    SelectedEnumTable = (EnumTable)ET;
                    return SelectedEnumTable;
                }
                return null;
            }
            return null;
		}
		/// <summary>
		/// Find the enumTable item based on the Index
		/// </summary>
		/// <param name="index">enum index</param>
		/// <returns>EnumTable</returns>
		public EnumTable FindTable(int index)
		{
			// reload the list if not loaded
			if (_EnumTableList == null)
				GetTableList();
            if (_EnumTableList != null)
            {
                // Matches the row's Index and returns the first match, which also becomes
                // SelectedEnumTable; null when no row matches or the list cannot be loaded.
                PDBase ET = _EnumTableList.pdBaseList.Find(
                    delegate(PDBase p) { return ((EnumTable)p).Index == index; });
                if (ET != null)
                {
                    SelectedEnumTable = (EnumTable)ET;
                    return SelectedEnumTable;
                }
                return null;
            }
            return null;
		}
        /// <summary>
        /// Checks the current response and updates the value and the status colors
        /// </summary>
        /// <returns>false if the response is not valid</returns>
        public bool ControlResponse()
        {
            // Returns true for TypeResponse values other than 0 and 1, and also for type 2, where
            // only the colours and value change.
            bool valid = true;
            switch (TypeResponse)
            {
                case 0:
                    // Type 0 accepts only the exact text "OK" followed by a carriage return.
                    if (CurrentResponse != "OK\r")
                        valid = false;
                    break;
                case 1:
                    {
                        EnumTable table = null;
                        // Type 1 expects comma-separated readings; a response containing "CO1" is
                        // rejected and nothing is updated.
                        string[] items = CurrentResponse.Split(new char[] { ',' });
                        valid = !CurrentResponse.Contains("CO1");
                        if (valid)
                        {
                            if (_EnumTableList == null)
                                GetTableList();
                            if (_EnumTableList != null)
                            {
                                table = FindTable(EnumIndex);
                                // EnumIndex picks the reading, e.g. response "12.5,3.3,0.8" with
                                // EnumIndex 1 picks "3.3", and the enum row's text becomes its
                                // Discription, "3.3" and its Unit joined by spaces.
                                if ((table != null) && (EnumIndex < items.Length))
                                    table.value = table.Discription + " " + items[EnumIndex] + " " + table.Unit;
                            }
                            // Only with ResponseType 1 is the reading turned into a number; a
                            // missing reading gives 0 and an unparsable one gives 0 and is logged.
                            if (ResponseType == 1)
                            {
                                if (items.Length > EnumIndex)
                                {
                                    try
                                    {
                                        _dblValue = Convert.ToDouble(items[EnumIndex], culture);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (_logging) log.logging(ex.Message);
                                        _dblValue = 0;
                                    }
                                    if (checkResponse && (table != null))
                                    {
                                        // A non-zero WaardeRust is the upper limit; above it the
                                        // reading is capped to WaardeRust only when WaardeRust is
                                        // below WaardeTo, but it is marked yellow (red with
                                        // StayInRange) either way.
                                        if ((table.WaardeRust != 0) && (_dblValue > table.WaardeRust))
                                        {
                                            if (table.WaardeRust < table.WaardeTo)
                                                _dblValue = table.WaardeRust;
                                            setYellow();
                                            if (StayInRange)
                                            {
                                                _OutOfRange = true;
                                                setRed();
                                            }
                                        }
                                        else setGreen();
                                    }
                                }
                                else _dblValue = 0;
                                // Goes through the Value setter: with checkResponse set it applies
                                // no scaling (type 1 is not 5, 6 or 7), without it the min/max
                                // clamping and colours of the setter apply.
                                Value = _dblValue;
                            }
                        }
                        break;
                    }
                // Type 2 uses the already stored _CurrentValue instead of CurrentResponse and
                // writes _value directly, so no scaling and no change events.
                case 2:
                    if (_EnumTableList == null)
                        GetTableList();
                    if (_EnumTableList != null)
                    {
                        EnumTable enumTable = FindTable(EnumIndex);
                        if (enumTable != null)
                        {
                            enumTable.value = enumTable.Discription + " " + _CurrentValue + " " + enumTable.Unit;
                            // A non-numeric _CurrentValue gives 0, as in type 1.
                            double.TryParse(_CurrentValue, NumberStyles.Float | NumberStyles.AllowThousands, culture, out _value);
                            if (checkResponse)
                            {
                                if ((enumTable.WaardeRust != 0) && (_value > enumTable.WaardeRust))
                                {
                                    if (enumTable.WaardeRust < enumTable.WaardeTo)
                                        _value = enumTable.WaardeRust;
                                    setYellow();
                                    if (StayInRange)
                                    {
                                        _OutOfRange = true;
                                        setRed();
                                    }
                                }
                                else if ((enumTable.Mask != 0) && (_value == enumTable.Mask))
                                {
                                    setYellow();
                                    if (StayInRange)
                                    {
                                        _OutOfRange = true;
                                        setRed();
                                    }
                                }
                                else setGreen();
                            }
                        }
                    }
                    break;
            }
            return valid;
        }
        /// <summary>
        /// Resets the current value depending on the idUnit
        /// </summary>
        public void Clear()
        {
            // Resets only the backing data for the current idUnit; no events are raised, and other
            // idUnit values are left as they are.
            if (idUnit == "enum")
                SelectedEnumTable = null;
            else if (idUnit == "value" || idUnit == "can")
                _CurrentValue = "0";
            else if (idUnit == "boolean")
                _blnValue = false;
        }
        EnumTableLijst _EnumTableList;
        /// <summary>
        /// Get a list of enumTable items ordered 
        /// </summary>
        /// <param name="refresh">true to force refresh</param>
        /// <returns>List of Enumtable objects</returns>
        public List<PDBase> GetTableList(bool refresh = false)
        {
            // Without an Id there is nothing to load and null is returned; otherwise the list is
            // built once and reused unless refresh is true.
            if (!Id.nullid())
            {
                if ((_EnumTableList == null) || refresh)
                {
                    DMEnumTable dmEnum = new DMEnumTable(this.DmObject.Dbase, false);
                    DMEnumTable dmEnumTable = new DMEnumTable(this.DmObject.Dbase, this);
                    // The list is built from two data objects: one created with this parameter and
                    // one created with false.
                    _EnumTableList = new EnumTableLijst(typeof(EnumTable), dmEnumTable, dmEnum);
                    EnumArray = new string[_EnumTableList.pdBaseList.Count];
                    for (int i = 0; i < _EnumTableList.pdBaseList.Count; i++)
                    {
                        // EnumArray mirrors the row descriptions in list order, and each row's
                        // ordernummer is set to its position, so both agree after each reload.
                        EnumArray[i] = (_EnumTableList.pdBaseList[i] as EnumTable).Discription;
                        (_EnumTableList.pdBaseList[i] as EnumTable).ordernummer = i;
                    }
                    // Registers the list as this object's third detail list so the base class sees
                    // the same instance.
                    this.Detail3thList = _EnumTableList;
                }
                return _EnumTableList.pdBaseList;
            }
            return null;
        }
        #endregion
        #region ListField
        ListFieldLijst _FieldTableList;
		/// <summary>
		/// Gets a ListFieldLijst list of Fields
		/// </summary>
		/// <param name="refresh">true to force refresh</param>
		/// <returns>List of ListField objects</returns>
		public List<PDBase> GetFieldTableList(bool refresh = false)
        {
			// Same pattern as GetTableList: null without an Id, built once and reused unless
			// refresh is true, and registered as the second detail list.
			if (!Id.nullid())
			{
				if ((_FieldTableList == null) || refresh)
				{
					DMListField dmfA = new DMListField(this.DmObject.Dbase, false);
					DMListField dmfT = new DMListField(this.DmObject.Dbase, this);
					_FieldTableList = new ListFieldLijst(typeof(ListField), dmfT, dmfA);
					this.Detail2ndList = _FieldTableList;
				}
				return _FieldTableList.pdBaseList;
			}
			return null;
        }
        #endregion

        #region ParameterComponent
		ParameterComponentLijst _BlockTableList;
		/// <summary>
		/// Gets a ParameterComponentLijst list of Components
		/// </summary>
		/// <param name="refresh">true to force refresh</param>
		/// <returns>List of ParameterComponent objects</returns>
		public List<PDBase> GetBlockTableList(bool refresh = false)
        {
            // Same pattern for parameter components: null without an Id, built once unless refresh
            // is true, and registered as the first detail list.
            if (!Id.nullid())
            {
                if ((_BlockTableList == null) || refresh)
                {
                    DMParameterComponent dmpA = new DMParameterComponent(this.DmObject.Dbase, false);
                    DMParameterComponent dmpT = new DMParameterComponent(this.DmObject.Dbase, this);
                    _BlockTableList = new ParameterComponentLijst(typeof(ParameterComponent), dmpT, dmpA);
                    this.Detail1stList = _BlockTableList;
                }
                return _BlockTableList.pdBaseList;
            }
            return null;
        }

		/// <summary>
		/// Finds a parameter component by the Id and the item id
		/// </summary>
		/// <param name="id">ParameterComponent Id</param>
		/// <param name="enumIndex">EnumIndex</param>
        public ParameterComponent FindParameterComponent(string id, int enumIndex = 0)
        {
            // reload the list if not loaded
            if (_BlockTableList == null)
                GetBlockTableList();
            if (_BlockTableList != null)
            {
                // Both ControlId and EnumIndex must match; with the default enumIndex 0 only
                // components stored for index 0 are found. The first match wins.
                PDBase D = _BlockTableList.pdBaseList.Find(
                    delegate(PDBase PC) 
                    { return (((ParameterComponent)PC).ControlId == id) &&
                            (((ParameterComponent)PC).EnumIndex==enumIndex); });                    
                if (D != null)
                {
                    return (D as ParameterComponent);
                }
                return null;
            }
            return null;
        }
        /// <summary>
        /// Matches on ControlId alone and returns the first component, whatever its EnumIndex.
        /// </summary>
        private ParameterComponent FindParameterComponentById(string id)
        {
            // reload the list if not loaded
            if (_BlockTableList == null)
                GetBlockTableList();
            if (_BlockTableList != null)
            {
                PDBase D = _BlockTableList.pdBaseList.Find(
                    delegate(PDBase PC) { return (PC as ParameterComponent).ControlId == id; });
                if (D != null)
                {
                    return (D as ParameterComponent);
                }
                return null;
            }
            return null;
        }
        #endregion

		#region Parameter

		/// <summary>
		/// To update the master with the actual value, useu for masterslave feature
		/// </summary>
		public void SetMasterValue()
		{
			// Copies the master's Value into _value only; _CurrentValue is not reformatted and no
			// events are raised, and a master that is not a Parameter is ignored.
			if (Master != null)
			{
				if (Master is Parameter)
                {
                    _value=(Master as Parameter).Value;
                }
            }
		}
		/// <summary>
		/// Checks the tolerance on the measurement
		/// </summary>
		/// <param name="measuredValue"></param>
		/// <returns>true if difference measuredValue en value > spnOffset</returns>
		public bool checkTolerance(double measuredValue)
		{
			// spnOffset is the allowed difference and defaults to 0.05 when it is 0; a positive
			// Multiplier first divides Value back to the measured scale. E.g. Value 10, Multiplier
			// 2, spnOffset 0.1 and measured 4.95 gives |5 - 4.95| = 0.05, not above 0.1, so false.
			// A negative offset or multiplier falls to the last branch.
			if ((spnOffset > 0) && (Multiplier > 0))
			{
                return (Math.Abs((Value / Multiplier) - measuredValue) > spnOffset);
			}
			else if ((spnOffset > 0) && (Multiplier == 0))
			{
                return (Math.Abs(Value - measuredValue) > spnOffset);
			}
			else if ((spnOffset == 0) && (Multiplier > 0))
			{
				return (Math.Abs((Value / Multiplier) - measuredValue) > 0.05);
			}
			else return (Math.Abs(Value - measuredValue) > 0.05);
		}

		#endregion

        #region SPN
		/// <summary>
		/// Find the number of bytes that contain the Spn response
		/// </summary>
		public int SpnLength()
        {
            // Whole bytes needed for numberOfBits: up to 8 bits give 1, 12 bits give ceil(1.5) =
            // 2, 17 bits give 3.
            int length = 1;
            if (this.numberOfBits > 8)
                length = (int)Math.Ceiling(this.numberOfBits / 8.0);
            return length;
        }
		/// <summary>
		/// Finds the last byte
		/// </summary>
        public int SpnEndByte()
        {
            // Start byte plus length, e.g. start 3 with 12 bits gives 3 + 2 = 5, the index just
            // after bytes 3 and 4.
            return this.spnStartByte + this.SpnLength();
        }
        #endregion
        #region block
		/// <summary>
		/// Show the block results
		/// </summary>
        public void UpdateBlockValue(byte[] MeasureValue, string lualoc = "", bool kwp2000 = false)
        {
            // Needs at least three bytes: unit, A and B; shorter arrays are ignored. Extra bytes
            // are ignored. The decoded text is written directly to _CurrentValue, so no change
            // events are raised.
            if (MeasureValue.Length > 2)
            {
                this.BlockParamUnit = MeasureValue[0];
                this.BlockParamValueA = MeasureValue[1];
                this.BlockParamValueB = MeasureValue[2];
                _CurrentValue = this.decodeBlockData(MeasureValue[0], MeasureValue[1], MeasureValue[2],lualoc,kwp2000);
            }
        }
		/// <summary>
		/// Decode block value
		/// </summary>
        string decodeBlockData(byte id, byte a, byte b,string lualoc="",bool kwp2000=false)
        {
            // A fresh Lua state per call, given the unit byte, the two value bytes and the kwp2000
            // flag as globals plus the bit helper functions from LuaLogic.
            LuaLogic Ll = new LuaLogic();
            Lua lua = new Lua();
            lua["kwp2000"] = kwp2000;
            lua["Unit"] = id;
            lua["b"] = b;
            lua["a"] = a;
            lua.RegisterFunction("ShiftLeft", Ll, Ll.GetType().GetMethod("ShiftLeft"));
            lua.RegisterFunction("ShiftRight", Ll, Ll.GetType().GetMethod("ShiftRight"));
            lua.RegisterFunction("LogicOr", Ll, Ll.GetType().GetMethod("LogicOr"));
            lua.RegisterFunction("AddChars", Ll, Ll.GetType().GetMethod("AddChars"));
            lua.RegisterFunction("GetIntBinary", Ll, Ll.GetType().GetMethod("GetIntBinary"));
            lua.RegisterFunction("GetByteBinary", Ll, Ll.GetType().GetMethod("GetByteBinary"));
            // A non-empty script path replaces Lualoc for this and all later calls.
            if (lualoc != "")
                   Lualoc = lualoc;
            lua.DoFile(Lualoc);

            // The script must leave Eenh and StrResult as strings and dbl as a number, as these
            // casts require; the unit text becomes Eenheid.
            string Eenh = (string)lua["Eenh"];
            double dbl = (double)lua["dbl"];
            string strResult = (string)lua["StrResult"];
            lua.Dispose();
            this.Eenheid = Eenh;
            // A non-empty text result wins over the number. The number is formatted in en-US
            // culture, matching the later en-US parsing.
            if (strResult != "")
                return strResult;
            return dbl.ToString(culture);

        }
        #endregion

        /// <summary>
        /// Does nothing without an attached list; otherwise switches to root-only display and
        /// refreshes the list, and ShowRootnodeOnly stays true afterwards.
        /// </summary>
        public void RootnodeChanged()
        {
            if (parameterList != null)
            {
                ShowRootnodeOnly = true;
                parameterList.UpdateList();
            }
        }

        public void ParameterInitialise()
        {
            // Raises ParameterInit with a null sender.
            OnParameterInit(null, EventArgs.Empty);
        }

		public bool LuaHandlerExists()
		{
			// True when at least one handler is subscribed to ParameterExecLuaScript, i.e. when
			// ExecuteLuaScript would reach anyone.
			return (ParameterExecLuaScript != null && ParameterExecLuaScript.GetInvocationList().Length > 0);
		}

        internal List<PDBase> GetreportFields()
        {
			// Loads the field list (forcing a refresh) only when it is not loaded yet; returns the
			// fields marked for the report, or null when there is no Id.
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                return _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).ShowReport; });
            }
            return null;
        }
		/// <summary>
		/// Fields flagged CloneField, copied from the root into new subdetails by cloneFields.
		/// </summary>
		internal List<PDBase> GetCloneFields()
		{
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
			{
				return _FieldTableList.pdBaseList.FindAll(
				   delegate(PDBase FL) { return (FL as ListField).CloneField; });
			}
			return null;
		}

        internal List<PDBase> GetListFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                List<PDBase> myFields = _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).ShowList; });
                // List fields are returned in ascending TabOrder.
                myFields = listManipulation.Sort_List<PDBase>("Ascending", "TabOrder", myFields);
                return myFields;
			}
			return null;
        }
        internal List<PDBase> GetIndexListFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                List<PDBase> myFields = _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).ShowList; });
                // Same fields as GetListFields, but ordered by ascending Index.
                myFields = listManipulation.Sort_List<PDBase>("Ascending", "Index", myFields);
                return myFields;
			}
			return null;
        }
        internal FieldList ListFieldToFieldList(List<PDBase> listFields)
        {
            // Null or empty input returns null rather than an empty FieldList; each ListField's
            // Discription is used for both DisplayName and Name.
            if ((listFields != null) && (listFields.Count > 0))
            {
                FieldList list = new FieldList();
                foreach (ListField lf in listFields)
                {
                    Field f = new Field();
                    f.DisplayName = lf.Discription;
                    f.Name = lf.Discription;
                    f.PropertyName = lf.PropName;
                    f.FieldType = lf.FieldType;
                    f.Displaylength = lf.Displaylength;
                    f.HasIndex = lf.HasIndex;
                    f.Report = lf.Report;
                    f.ReportWidth = lf.ReportWidth;
                    f.TabOrder = lf.TabOrder;
                    list.fieldList.Add(f);
                }
                return list;
            }
            return null;
        }

		internal ListField GetFieldByName(string name)
		{
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
			{
				// First field whose PropName matches exactly, or null.
				return (ListField)_FieldTableList.pdBaseList.Find(
					delegate(PDBase FL) { return (FL as ListField).PropName == name; });
			}
			return null;
		}
		internal List<PDBase> GetReadOnlyFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                return _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).Readonly; });
			}
			return null;
        }
		internal List<PDBase> GetReadFields()
		{
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
			{
				// Fields that are editable and not also read-only; GetEditFields below returns
				// every editable field, read-only or not.
				return _FieldTableList.pdBaseList.FindAll(
				   delegate(PDBase FL) { return (FL as ListField).Editable && !(FL as ListField).Readonly; });
			}
			return null;
		}
		internal List<PDBase> GetEditFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                return _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).Editable; });
			}
			return null;
        }
        internal List<PDBase> GetGraphFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                List<PDBase> myFields = _FieldTableList.pdBaseList.FindAll(
                   delegate(PDBase FL) { return (FL as ListField).ShowGraph; });
                // Graph fields are returned in ascending Index order.
                myFields = listManipulation.Sort_List<PDBase>("Ascending", "Index", myFields);
                return myFields;
			}
			return null;
        }
        /// <summary>
        /// Indicates which field is used for the xAxis 
        /// </summary>
        internal PDBase GetXAxisField()
        {
            // Reads _FieldTableList without loading it, so one of the loading getters must have
            // run first.
            return _FieldTableList.pdBaseList.Find(delegate(PDBase FL) { return (FL as ListField).GraphXaxis; });
        }
        internal PDBase GetFieldById(string id)
        {
            return _FieldTableList.pdBaseList.Find(delegate(PDBase FL) { return (FL as ListField).Id.strId == id; });
        }
		internal List<PDBase> GetXaxisFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                // Candidates for the x axis: fields flagged either GraphXaxis or GraphXValue.
                return _FieldTableList.pdBaseList.FindAll(
                  delegate(PDBase FL) { return (FL as ListField).GraphXaxis || (FL as ListField).GraphXValue; });
			}
			return null;
        }
		internal List<PDBase> GetFilterFields()
        {
			if (_FieldTableList == null) GetFieldTableList(true);
			if (_FieldTableList != null)
            {
                return _FieldTableList.pdBaseList.FindAll(
                  delegate(PDBase FL) { return (FL as ListField).Filter; });
			}
			return null;
        }

        /// <summary>
        /// Copies the printable area of the current page into the margin fields, measures the three
        /// fonts for this Graphics, and puts the cursor at the top-left margin; call it before the
        /// header and table methods on each page.
        /// </summary>
        public void prnDocument_ReportSettings(PrintPageEventArgs e, string Tittle = "")
        {
            ReportTittle = Tittle;
            leftMargin = e.MarginBounds.Left;
            rightMargin = e.MarginBounds.Right;
            topMargin = e.MarginBounds.Top;
            bottomMargin = e.MarginBounds.Bottom;
            ReportWidth = e.MarginBounds.Width;
            ReportHeight = e.MarginBounds.Height;
            ReportFontHeight = (int)this.ReportFont.GetHeight(e.Graphics);
            RepTitleHeight = (int)this.RepTitleFont.GetHeight(e.Graphics);
            RepSubTitleHeight = (int)this.RepSubTitleFont.GetHeight(e.Graphics);
            CurrentY = topMargin;
            CurrentX = leftMargin;
        }
        public void IncReportLine()
        {
            // Moves one report-font line down; the other drawing methods use it for their vertical
            // spacing.
            CurrentY += ReportFontHeight;
        }
        public void ReportHeader(Graphics g, Image logo)
        {
            // Draw the page header.
            IncReportLine();
            if (logo != null)
            {
                Bitmap Logoimage = new Bitmap(logo);
                // Centres the image within the report width, e.g. ReportWidth 700 and a 200-wide
                // logo give CurrentX + 250.
                int xImage = CurrentX + (ReportWidth - Logoimage.Width) / 2;
                ImageHeight = Logoimage.Height;
                g.DrawImage(Logoimage, xImage, CurrentY);
                CurrentY += ImageHeight;
            }
            // The page number is drawn in red at the left margin, one line below the logo.
            PageCount++;
            int Margin = leftMargin;
            IncReportLine();
			g.DrawString("Page: " + PageCount.ToString(), this.ReportFont, this.RedBrush, Margin, CurrentY);

			if (ReportTittle != "")//Rechts van Page:
			{
				// The title and the current date and time go to the right of the page text, 10
				// units after its measured width; PrintHeader gets its own line only when a title
				// is set.
				int W = (int)g.MeasureString("Page: " + PageCount.ToString(), ReportFont).Width;
				DateTime timeStamp = DateTime.Now;
				g.DrawString(ReportTittle + "                                   Date: " + timeStamp.ToString("yyyy-MM-dd HH:mm"), ReportFont, this.BlueBrush, Margin+W+10, CurrentY);
				if (!String.IsNullOrEmpty(PrintHeader))
				{
					IncReportLine();
					g.DrawString(PrintHeader, ReportFont, this.BlueBrush, Margin, CurrentY);
				}
			}
			IncReportLine();
			IncReportLine();
            RecordsOffset = 0;
            // The graph is drawn only on page 1, where it also reduces the row count of the page.
            if (PageCount == 1)
            {
                if (GraphImage != null)
                {
                    int xImage = CurrentX + (ReportWidth - GraphImage.Width) / 2;
                    ImageHeight = GraphImage.Height;
					g.DrawImage(GraphImage, xImage, CurrentY);
					CurrentY += ImageHeight;
					IncReportLine();
                    // Rows the graph takes from the page: image height in lines, rounded, plus 4
                    // for the caption and spacing. E.g. 300 high with a 16 line height gives
                    // round(18.75) + 4 = 23, leaving 27 of 50 rows.
                    RecordsOffset =(int) Math.Round((double)ImageHeight / (double)ReportFontHeight)+4;
					g.DrawString("Fig. 1: " + ReportTittle, ReportFont, this.BlueBrush, Margin, CurrentY);
					IncReportLine();
					IncReportLine();
				}

			}
            g.DrawLine(new Pen(Brushes.Black, 2), CurrentX, CurrentY, rightMargin, CurrentY);
			IncReportLine();
		}
        public void ReportPDFHeader(XGraphics g, Image logo, PdfPage pdfPage,XFont PDFfont)
        {
            // Line spacing here comes from the PDF font, through this local that hides the field
            // of the same name.
            int ReportFontHeight = (int)PDFfont.GetHeight();
            // Draw the page header.
            if (logo != null)
            {
                Bitmap Logoimage = new Bitmap(logo);
                // Centres on the full PDF page width.
                int xImage = CurrentX + ((int)(double)pdfPage.Width - Logoimage.Width) / 2;
                ImageHeight = Logoimage.Height;
                // The bitmap is stored as PNG in memory because XImage is loaded here from a
                // stream.
                System.IO.MemoryStream png = new System.IO.MemoryStream();
                Logoimage.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                g.DrawImage(XImage.FromStream(png), xImage, CurrentY);
                CurrentY += ImageHeight;
            }
            PageCount++;
            int Margin = leftMargin;
            CurrentY += ReportFontHeight;
            g.DrawString("Page: " + PageCount.ToString(), PDFfont,
                new XSolidBrush(XColor.FromArgb(RedBrush.Color.ToArgb())), Margin, CurrentY);
            CurrentY += ReportFontHeight;
            CurrentY += ReportFontHeight;
            if (ReportTittle != "")//Rechts van Page:
            {
                int W = (int)g.MeasureString("Page: " + PageCount.ToString(), PDFfont).Width;
                g.DrawString(ReportTittle, PDFfont, new XSolidBrush(XColor.FromArgb(BlueBrush.Color.ToArgb())), Margin + W + 10, CurrentY);
            }
            CurrentY += ReportFontHeight;
            CurrentY += ReportFontHeight;
            RecordsOffset = 0;
            // Unlike ReportHeader, the graph is drawn whenever GraphImage is set, not only on page
            // 1.
            if (GraphImage != null)
            {
                int xImage = CurrentX + ((int)(double)pdfPage.Width - GraphImage.Width) / 2;
                ImageHeight = GraphImage.Height;
                System.IO.MemoryStream png = new System.IO.MemoryStream();
                GraphImage.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                g.DrawImage(XImage.FromStream(png), xImage, CurrentY);
                CurrentY += ImageHeight;
                RecordsOffset = (int)Math.Round((double)ImageHeight / (double)this.ReportFontHeight) + 4;
                g.DrawString("Fig. 1: " + ReportTittle, PDFfont, new XSolidBrush(XColor.FromArgb(BlueBrush.Color.ToArgb())), Margin, CurrentY);
                CurrentY += ReportFontHeight;
                CurrentY += ReportFontHeight;
            }
            g.DrawLine(new XPen(XColors.Black, 2), leftMargin, CurrentY, pdfPage.Width - rightMargin, CurrentY);
            CurrentY += ReportFontHeight;
        }


        /// <summary>
        /// Measures the column widths first, then writes each column title one column width to the
        /// right of the previous one, e.g. widths 120 and 80 put the titles at left, left + 120 and
        /// left + 200. Each title uses its field's LineColor through the shared BlackBrush.
        /// </summary>
        public void SetTableHeader(Graphics g,List<PDBase> Columns)
        {
            MeasureFields(g,Columns);
            int Margin = this.leftMargin;
            int Marge = 0;
            foreach (ListField Field in Columns)
            {
                Margin += Marge;
                this.BlackBrush.Color = Field.LineColor;
                g.DrawString(Field.Discription, this.ReportFont, this.BlackBrush, Margin, CurrentY);
                Marge = Field.ReportWidth;
            }
            IncReportLine();
			IncReportLine();
			g.DrawLine(new Pen(Brushes.Black, 2), CurrentX, CurrentY, rightMargin, CurrentY);
		}

        /// <summary>
        /// Takes its columns from the report fields itself and measures them with the PDF font;
        /// unlike SetTableHeader it draws a rule both above and below the titles.
        /// </summary>
        public void SetPDFTableHeader(XGraphics g,PdfPage pdfPage,XFont PDFfont)
        {
            int ReportFontHeight = (int)PDFfont.GetHeight();
            List<PDBase> Columns = this.GetreportFields();
            MeasurePDFFields(g, Columns, PDFfont);
            int Margin = this.leftMargin;
            int Marge = 0;
            XColor color = XColor.FromArgb(Color.Black.ToArgb());
            XPen pen = new XPen(color, 2);
            g.DrawLine(pen, leftMargin, CurrentY, pdfPage.Width - rightMargin, CurrentY);
            CurrentY += ReportFontHeight;
            foreach (ListField Field in Columns)
            {
                Margin += Marge;
                this.BlackBrush.Color = Field.LineColor;
                g.DrawString(Field.Discription, PDFfont, new XSolidBrush(XColor.FromArgb(BlackBrush.Color.ToArgb())), Margin, CurrentY);
                Marge = Field.ReportWidth;
            }
            CurrentY += ReportFontHeight;
            g.DrawLine(pen, leftMargin, CurrentY, pdfPage.Width - rightMargin, CurrentY);
        }

        /// <summary>
        /// Draws rows from Data starting at LijstCount until the page is full (RecordsPerPage -
        /// RecordsOffset rows, e.g. 50 - 23 = 27) or Data runs out. Columns must already have their
        /// ReportWidth from SetTableHeader, because this method does not measure them.
        /// </summary>
        public bool SetTableData(Graphics g, List<PDBase> Data, List<PDBase> Columns)
		{
            int Line = 0, Margin = leftMargin;
			int Marge = 0;
			CurrentY = CurrentY + ReportFontHeight + 8;
			while (Line < RecordsPerPage-RecordsOffset)
            {
                if (LijstCount >= Data.Count)
                    break;
                PDBase pd = Data[LijstCount];
                // Each row is populated before its fields are read.
                pd.populate();
                Margin = leftMargin;
				Marge = 0;
				foreach (ListField Field in Columns)
				{
					Margin += Marge;
                    // For enum columns the column takes the enum type of the row's own field
                    // definition with the same PropName, so the value is formatted with that row's
                    // enum type.
                    if (Field.FieldType == Fieldtype.EnumField)
                    {
                        Field f = pd.DmObject.Query.fieldlist.getFieldByPropName(Field.PropName) as Field;
                        if (f != null)
                        {
                            if (f.EnumTypeField != null)
                            {
                                Field.EnumTypeField = f.EnumTypeField;
                            }
                        }
                    }
                    // The shared BlackBrush takes each cell's colour and keeps the last one;
                    // ReportFooter sets it back to black.
                    this.BlackBrush.Color = Field.CurrentColor(pd);
					g.DrawString(Field.GetFieldStringValue(pd), this.ReportFont, this.BlackBrush, Margin, CurrentY);
					Marge = Field.ReportWidth;
				}
				CurrentY += ReportFontHeight;
                ++Line;
                ++LijstCount;
			}
			// Draw the footing seperator.
			CurrentY += ReportFontHeight;
			g.DrawLine(new Pen(Brushes.Black, 2), CurrentX, CurrentY, rightMargin, CurrentY);
			// True means rows remain, so the caller asks for another page.
			return LijstCount < Data.Count;
		}
        public void ReportFooter(Graphics g)
        {
            // Footer lines also advance LijstCount and stop once it reaches RecordsPerPage, e.g.
            // with LijstCount at 48 and 50 rows per page only two footer lines are drawn.
            CurrentY = CurrentY + ReportFontHeight + 8;
            foreach (string Str in FooterList)
            {
                this.BlackBrush.Color = Color.Black;
                g.DrawString(Str, this.ReportFont, this.BlackBrush, leftMargin, CurrentY);
                CurrentY += ReportFontHeight;
                LijstCount++;
                if (LijstCount >= RecordsPerPage)
                    break;
            }            
        }
        /// <summary>
        /// Same paging as SetTableData, with the PDF font and brush, but it takes its columns from
        /// GetreportFields and measures them itself.
        /// </summary>
        public bool SetPDFTableData(XGraphics g, List<PDBase> Data, PdfPage pdfPage, XFont PDFfont)
        {
            int ReportFontHeight = (int)PDFfont.GetHeight();
            List<PDBase> Columns = this.GetreportFields();
            MeasurePDFFields(g, Columns, PDFfont);
            int Line = 0, Margin = leftMargin;
            int Marge = 0;
            CurrentY += ReportFontHeight + 8;
            while (Line < RecordsPerPage - RecordsOffset)
            {
                if (LijstCount >= Data.Count)
                    break;
                PDBase pd = Data[LijstCount];
                pd.populate();
                Margin = leftMargin;
                Marge = 0;
                foreach (ListField Field in Columns)
                {
                    Margin += Marge;
                    if (Field.FieldType == Fieldtype.EnumField)
                    {
                        Field f = pd.DmObject.Query.fieldlist.getFieldByPropName(Field.PropName) as Field;
                        if (f != null)
                        {
                            if (f.EnumTypeField != null)
                            {
                                Field.EnumTypeField = f.EnumTypeField;
                            }
                        }
                    }
                    this.BlackBrush.Color = Field.CurrentColor(pd);
                    g.DrawString(Field.GetFieldStringValue(pd), PDFfont, new XSolidBrush(XColor.FromArgb(BlackBrush.Color.ToArgb())), Margin, CurrentY);
                    Marge = Field.ReportWidth;
                }
                CurrentY += ReportFontHeight;
                ++Line;
                ++LijstCount;
            }
            // Draw the footing seperator.
            CurrentY += ReportFontHeight;
            XColor color = XColor.FromArgb(Color.Black.ToArgb());
            XPen pen = new XPen(color, 2);
            g.DrawLine(pen, leftMargin, CurrentY, pdfPage.Width - rightMargin, CurrentY);
            return LijstCount < Data.Count;
        
        }

        public void MeasurePDFFields(XGraphics g,List<PDBase> Columns, XFont PDFfont)
        {
            // Widths are measured on a sample of wide capitals; a Displaylength longer than the
            // sample is measured at the full sample length.
            string TestString = "ABCDEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZ";
            foreach (ListField Field in Columns)
            {
                // Substring length is capped at the sample length, so an oversize Displaylength is
                // measured at the full sample.
                Field.ReportWidth = (int)g.MeasureString(TestString.Substring(0, Math.Min(Field.Displaylength, TestString.Length)),
                        PDFfont).Width;
            }
        }
        public void MeasureFields(Graphics g, List<PDBase> Columns)
        {
            string TestString = "ABCDEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZABCDEEEEEEEEEEEEFGHIJKLMNOPQRSTUVWXYZ";
            foreach (ListField Field in Columns)
            {
                // Same measuring as MeasurePDFFields with the report font, e.g. Displaylength 5
                // measures "ABCDE"; the result overwrites each field's ReportWidth.
                Field.ReportWidth = (int)g.MeasureString(TestString.Substring(0, Math.Min(Field.Displaylength, TestString.Length)),
                        ReportFont).Width;
            }
        }

        public override void Create1stDetailList()
        {
            // After the base list is created, the component list is loaded, which also sets
            // Detail1stList.
            base.Create1stDetailList();
            GetBlockTableList();
        }
        public override void Create2ndDetailList()
        {
            // After the base list is created, the field list is loaded, which also sets
            // Detail2ndList.
            base.Create2ndDetailList();
            GetFieldTableList();
        }
        public override void Create3thDetailList()
        {
            // After the base list is created, the enum table list is loaded, which also sets
            // Detail3thList.
            base.Create3thDetailList();
            GetTableList();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Releases the tooltip, the three loaded detail lists and the drawing brushes and
            // fonts created by this object.
            if (toolTip1 != null) toolTip1.Dispose();
            if (_EnumTableList != null) _EnumTableList.Dispose();
            if (_BlockTableList != null) _BlockTableList.Dispose();
            if (_FieldTableList != null) _FieldTableList.Dispose();
            if (CustomBrush != null) CustomBrush.Dispose();
            if (BlueBrush != null) BlueBrush.Dispose();
            if (BlackBrush != null) BlackBrush.Dispose();
            if (RedBrush != null) RedBrush.Dispose();
            if (RepSubTitleFont != null) RepSubTitleFont.Dispose();
            if (RepTitleFont != null) RepTitleFont.Dispose();
            if (ReportFont != null) ReportFont.Dispose();
        }

        #endregion
    }
    #endregion
}
