/*
 * Shows CAN messages held by an InitData database in a list view, loads or merges message files,
 * saves and copies runs in the database, filters by CAN id and replays the messages on a
 * background worker. The database references arrive through DataControlChange from the assigned
 * DataBaseControl, and the handlers that use SelectedDatabase test it for null first. Every load
 * path puts messages into the database and then calls OpenCanmessageFile to refill the list view
 * and the count box. Checking the Play radio button starts the worker. DoWork walks the message
 * list and reports each message and parameter as progress, and ProgressChanged, on the UI thread,
 * updates the bar, raises events, sends to the CAN dongle and updates the parameter display.
 * Checking Stop, or the worker finishing, requests cancellation and resets the radio buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using Logging;
using Base;
using Diagnose;
using InitDatabase;
using CanBus;
using ParameterControls;

namespace LocalComponents
{
  public partial class PlayCandata : UserControl
  {

    /// <summary>
    /// Reading returns the last assigned value. Assigning false checks the Stop radio button; when
    /// Stop was not already checked, its CheckedChanged handler requests cancellation and raises
    /// StopPlaying.
    /// </summary>
    public bool NotClosing {
      get
      {
        return notClosing;
      }
    set
      {
        notClosing = value;
        if (!notClosing)
        {
          rdBtnStop.Checked = true;
        }
      }
    }

    /// <summary>
    /// Kept with its spelling as it stands; assigning it also writes the text into the outer group
    /// box caption.
    /// </summary>
    [Category("Custom"),
        DefaultValue(""),
        Description("Tittle")]
    public string Tittle
    {
      get { return tittle; }
      set { 
        tittle = value;
        grpBxCanMessages.Text = tittle;
      }
    }

    /// <summary>
    /// Folder used as the starting directory of the open dialog for Load and Merge, but only when
    /// it is non-empty and exists at the moment of the click.
    /// </summary>
    [Category("Custom"),
        DefaultValue(""),
        Description("LogLocation")]
    public string LogLocation
    {
        get { return logLocation; }
        set
        {
            logLocation = value;
        }
    }


    /// <summary>
    /// Receives Parameter updates while playing, and is the display whose device parameters Clear
    /// parameters removes; when null, both are skipped.
    /// </summary>
    [Category("Custom"),
        DefaultValue("None"),
        Description("Parameter display control")]
    public ParameterDisplay ActiveParameterDisplay
    {
      get { return activeParameterDisplay; }
      set { activeParameterDisplay = value; }
    }

    /// <summary>
    /// Assigning a message also selects it in the list view; assigning null stores null but leaves
    /// the list view selection as it is.
    /// </summary>
    [Category("Custom"),
        DefaultValue("None"),
        Description("Selected message")]
    public CanMess SelectedMessage
    {
        get { return _selectedMessage; }
        set { 
            _selectedMessage = value;
            if (_selectedMessage != null)
                listViewCanMsgs1.SelectedItem = _selectedMessage;
        }
    }


    /// <summary>
    /// Played messages reach it only when it is non-null and both the delay box and the Play to Can
    /// bus box are checked.
    /// </summary>
    [Category("Custom"),
        DefaultValue("None"),
        Description("Active canbus component")]
    public CanDongleComponent CanDongle
    {
      get { return canDongle; }
      set { canDongle = value; }
    }

    [Category("Custom"),
        DefaultValue(false),
        Description("Set logging")]
    public bool logging
    {
        get { return _logging; }
        set { _logging = value; }
    }


    /// <summary>
    /// Shows or hides the run history group, which holds the checked run list, the priority box and
    /// the add and delete buttons.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Show History")]
    public bool ShowHistory
    {
      get { return showHistory; }
      set
      {
        showHistory = value;
        groupBox16.Visible = showHistory;
      }
    }

    /// <summary>
    /// Shows or hides the CAN id filter group; its entries stay while it is hidden, and SaveToFrom
    /// still applies them through FilterMessages.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Show Can Filter")]
    public bool ShowCanFilter
    {
        get { return showCanFilter; }
        set
        {
            showCanFilter = value;
            grpBxFilter.Visible = showCanFilter;
        }
    }

    /// <summary>
    /// Shows or hides the group whose buttons call RemoveMessage and keepMessage on the database.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Show Message Filter")]
    public bool ShowMessageFilter
    {
        get { return showMessageFilter; }
        set
        {
            showMessageFilter = value;
            groupBox18.Visible = showMessageFilter;
        }
    }

    /// <summary>
    /// Shows or hides the When playing group with the candat, parameter and delay check boxes.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Show Play features")]
    public bool ShowPlayFeatures
    {
        get { return showPlayFeatures; }
        set
        {
            showPlayFeatures = value;
            groupBox5.Visible = showPlayFeatures;
        }
    }

    /// <summary>
    /// The setter copies the value into the check box, but the worker reads the check box, so a
    /// later user change there is what counts while this getter still returns the assigned value.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Use candat library")]
    public bool CandatLib
    {
      get { return candatLib; }
      set
      {
        candatLib = value;
        chckBxCandat.Checked = candatLib;
      }
    }

    /// <summary>
    /// Mirrors into chckBxParameters the same way; ProgressChanged reads the box, not this field.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Show paramters")]
    public bool ShowParameters
    {
      get { return showParameters; }
      set
      {
        showParameters = value;
        chckBxParameters.Checked = showParameters;
      }
    }

    /// <summary>
    /// Mirrors into chckBxDelay; that box both enables the per-message delay and is one of the
    /// conditions for sending to the dongle.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Use delay")]
    public bool UseDelay
    {
      get { return useDelay; }
      set
      {
        useDelay = value;
        chckBxDelay.Checked = useDelay;
      }
    }

    /// <summary>
    /// True removes the Database tab so only the text file tab stays; the Contains checks mean that
    /// repeating the same value neither adds a second tab nor removes a missing one.
    /// </summary>
    [Category("Custom"),
        DefaultValue(false),
        Description("Text only")]
    public bool TextOnly
    {
      get { return textOnly; }
      set
      {
        textOnly = value;
        // if textonly remove other control
        if (textOnly)
        {
          // tab with database
          if (tabControl1.TabPages.Contains(this.tabPage2))
          {
            tabControl1.TabPages.Remove(this.tabPage2);
          }
        }
        else
        {
          if (!tabControl1.TabPages.Contains(this.tabPage2))
          {
            tabControl1.TabPages.Add(this.tabPage2);
          }
        }
      }
    }

    #region Private vars
    private bool showHistory;
    private bool showCanFilter;
    private bool showMessageFilter;
    private bool showPlayFeatures;
    private bool _logging;
    private Logging.Log log = new Logging.Log("", false, null, false);
    /// <summary>
    /// Runs already added to the checked run list, compared by reference so that a run picked again
    /// in the combo box is not added twice; Clear all empties it together with the list.
    /// </summary>
    private List<DiagnoseRun> DiagnoseLijst = new List<DiagnoseRun>();
    private DataBaseControl dataBaseControl;
    
    
    // The selected message
    private CanMess _selectedMessage;

    // The selected database.
    private InitData SelectedDatabase;

    /// <summary>
    /// Received through DataControlChange; used to select the J1939 parameter group of an
    /// extended-id message picked in the list view.
    /// </summary>
    private J1939Lists SelectedJ1939Database;
    /// <summary>
    /// Message previously selected in the list view; it is the base for the Time box and the target
    /// of Edit.
    /// </summary>
    private CanMess lastMessage;
    private string _selectedIndex = "";

    // The selected parameter display
    private ParameterDisplay  activeParameterDisplay;
    private CanDongleComponent canDongle;
    
    
    // Playing properties and variables
    private bool candatLib;
    private bool showParameters;
    private bool useDelay;
    private bool textOnly;
    /// <summary>
    /// Starts true; only assigning false has an effect beyond storing the value.
    /// </summary>
    private bool notClosing = true;
    private string tittle = "";
    private string logLocation = "";
    /// <summary>
    /// Parameters already shown while playing, matched on Id.strId and EnumIndex; each Play resets
    /// their Range to the message count.
    /// </summary>
    private List<Parameter> localParameterList = new List<Parameter>();

    [Category("Custom"),
        DefaultValue("None"),
        Description("Database control")]
    public DataBaseControl DataBaseControl
    {
      get
      {
        return dataBaseControl;
      }
      set
      {
        dataBaseControl = value;
        // Each assignment of a non-null control attaches dataBaseControl_DataControlChange,
        // through which the InitData and J1939Lists references arrive.
        if (dataBaseControl != null)
        {
          // initialize the database control
          dataBaseControl.DataControlChange += dataBaseControl_DataControlChange;
        }
      }
    }

    [Category("Custom"),
        DefaultValue("None"),
        Description("Selected Index")]
    public string SelectedIndex
    {
      get { return _selectedIndex; }
      set { _selectedIndex = value; }
    }
    #endregion


    #region Events
    //********************************************
    // Events
    //********************************************
    public event EventHandler OpenCanMessageSource;
    public event EventHandler MessageSelected;
    public event EventHandler StatusChange;
    public event EventHandler StartPlaying;
    public event EventHandler StopPlaying;
    public event EventHandler MessagePlaying;
    #endregion

    /// <summary>
    /// The On methods pass the payload as the sender argument: the radio button for start and stop,
    /// the message for MessagePlaying and MessageSelected, and the status text for StatusChange.
    /// </summary>
    protected void OnStartPlaying(object Message, EventArgs e)
    {
      if (StartPlaying != null)
        StartPlaying(Message, e);
    }

    protected void OnStopPlaying(object Message, EventArgs e)
    {
      if (StopPlaying != null)
        StopPlaying(Message, e);
    }

    protected void OnMessagePlaying(object Message, EventArgs e)
    {
      if (MessagePlaying != null)
        MessagePlaying(Message, e);
    }

    protected void OnStatusChange(object status, EventArgs e)
    {
      if (StatusChange != null)
        StatusChange(status, e);
    }

    protected void OnMessageSelected(CanMess Message, EventArgs e)
    {
      if (MessageSelected != null)
        MessageSelected(Message, e);
    }
    
    /// <summary>
    /// Raised after a file load, a merge or a database open, always with a null sender.
    /// </summary>
    protected void OnOpenCanMessageSource(EventArgs e)
    {
      if (OpenCanMessageSource != null)
        OpenCanMessageSource(null, e);
    }

    /// <summary>
    /// Init only sets the run list display member; the combo box bindings wait for init, which runs
    /// when a database arrives.
    /// </summary>
    public PlayCandata()
    {
      InitializeComponent();

      Init();
    }

    /// <summary>
    /// Binds the three run combo boxes to the database and fills them. It runs after every
    /// DataControlChange but does nothing until an InitData has arrived, so a J1939Lists event that
    /// comes first binds nothing.
    /// </summary>
    private void init()
    {
      if (SelectedDatabase != null)
      {
        // bind to database ini
        SelectedDatabase.DiagRunControl = cmbBxDiagrun;
        SelectedDatabase.DiagRunControl1 = cmbBxDiag1;
        SelectedDatabase.DiagRunControl2 = cmbBxDiag2;

        // initialize
        SelectedDatabase.FillDiagRuns();
      }
    }

    public void Init()
    {
      chckdLstBxTestrun.DisplayMember = "Name";
    }
    
    #region Canmessage handling
    /// <summary>
    /// LoadMainFile and MergeFile dereference SelectedDatabase without a null test, so a caller
    /// must wait until an InitData has arrived; both end by refreshing the list view.
    /// </summary>
    public void LoadMainFile(string FileName)
    {
      // load file into database
      SelectedDatabase.LoadMsgFromFile(FileName);

      // Open the opened file
      OpenCanmessageFile();
    }

    public void MergeFile(string FileName)
    {
      // merge file with intern file
      SelectedDatabase.AddMsgToFile(FileName);

      // Open the opened file
      OpenCanmessageFile();
    }

    /// <summary>
    /// The chosen path is shown in textBox2, which btnSaveDatabase_Click later stores as the run
    /// location.
    /// </summary>
    private void btnLoadFile_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
          if (!string.IsNullOrEmpty(logLocation) && System.IO.Directory.Exists(logLocation))
          {
              openMessageFileDialog.InitialDirectory = logLocation;
          }


        if (openMessageFileDialog.ShowDialog() == DialogResult.OK)
        {
          // open the file
          this.textBox2.Text = openMessageFileDialog.FileName;
          LoadMainFile(openMessageFileDialog.FileName);
            OnOpenCanMessageSource(e);

        }
      }
    }

    /// <summary>
    /// Every load path ends here: the list view and the count box are refilled from the database,
    /// and its main status text is published.
    /// </summary>
    private void OpenCanmessageFile()
    {
      // load messages from file found in database
      listViewCanMsgs1.ShowCanMsgs(SelectedDatabase.GetCanMsglijst());

      txtBxN.Text = SelectedDatabase.NumberOfMsg.ToString();

      // status
      OnStatusChange(SelectedDatabase.StatusTextMain, new EventArgs());
    }

    /// <summary>
    /// Saving needs a non-empty message list. textBox2 holds the file path when Location is taken
    /// and is then overwritten by CreateDialog with the run name, so these two steps must stay on
    /// either side of the dialog.
    /// </summary>
    private void btnSaveDatabase_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null && SelectedDatabase.GetCanMsglijst().Count > 0)
      {
        // Ini the database to save into
        DiagnoseRun diagnoserun = SelectedDatabase.NewDiagnoseRun();

        // bind
        diagnoserun.Location = this.textBox2.Text;
        
        // Input run name
        if (!CreateDialog())
          return;

        // load messages from main file
        Cursor.Current = Cursors.WaitCursor;

        try
        {
          // set name
          diagnoserun.Name = this.textBox2.Text;
          diagnoserun.Save();

          if (SelectedDatabase.GetCanMsglijst() != null)
          {
            // save the run to the database
            int count = 0;
            // Each message in memory is renumbered in list order, tied to the new run and has its
            // id cleared before Save, the step SaveToFrom marks as adding it as new; three
            // messages get ordernumbers 1, 2 and 3.
            foreach (CanMess msg in SelectedDatabase.GetCanMsglijst())
            {
              count++;
              msg.Ordernumber = count;
              msg.DiagnoseRunId = diagnoserun.Id.strId;
              msg.Id.Id = "";
              // save the current message
              msg.Save();
            }
          }

          // add to list
          SelectedDatabase.GetDiaglijst().Add(diagnoserun);
          // The run is appended to the run list and the combo boxes are refilled.
          SelectedDatabase.FillDiagRuns();
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
      }
    }

 
    #endregion

    #region Toolstrip and buttons
    /// <summary>
    /// Parses the filter list like btnFilter_Click but leaves the list view as it is; SaveToFrom
    /// calls it so that a copy works on the filtered list. An empty filter list skips the database
    /// call.
    /// </summary>
    public void FilterMessages()
    {
      // add all filtered message to a local db list
      if (SelectedDatabase != null && lstBxFilterCanmessage.Items.Count > 0)
      {
        int id = 0;
        List<string> list = new List<string>();
        foreach (object ob in lstBxFilterCanmessage.Items)
        {
          // Filter entries are added only when they read as hex, so Parse does not throw.
          // Each id becomes eight zero-padded hex digits plus a space, in quotes, so "18FEF1"
          // becomes "0018FEF1 " with its quotes.
          id = int.Parse(((string)ob).Trim(), NumberStyles.HexNumber);

          list.Add(string.Format("\"{0:X8} \"", id));
        }
        
        SelectedDatabase.FilterMessages(list);
      }
    }

    #endregion

    #region Create dialog
    /// <summary>
    /// Builds a modal name dialog in code. Enter and Esc map to OK and Cancel through AcceptButton
    /// and CancelButton, and closing it from the title bar also gives Cancel. Only OK copies the
    /// entered name into textBox2 and returns true; on both paths the form is disposed after its
    /// text is read.
    /// </summary>
    public bool CreateDialog()
    {
      Form form = new Form();
      Button okButton = new Button();
      Button cancelButton = new Button();
      TextBox textBox = new TextBox();

      textBox.Width = 250;
      textBox.Location = new Point(10, 10);
      okButton.Text = "OK";
      // Buttons are stacked 10 pixels apart: with a 20-pixel box at y 10, OK sits at y 40, and
      // Cancel, below the 23-pixel OK button, at y 73.
      okButton.Location = new Point(textBox.Left, textBox.Height + textBox.Top + 10);
      cancelButton.Text = "Cancel";
      cancelButton.Location = new Point(okButton.Left, okButton.Height + okButton.Top + 10);

      okButton.DialogResult = DialogResult.OK;
      cancelButton.DialogResult = DialogResult.Cancel;

      form.Text = "Enter run name";
      form.FormBorderStyle = FormBorderStyle.FixedDialog;
      form.AcceptButton = okButton;
      form.CancelButton = cancelButton;
      form.StartPosition = FormStartPosition.CenterScreen;
      form.Controls.Add(okButton);
      form.Controls.Add(cancelButton);
      form.Controls.Add(textBox);

      // Shows the dialog and stores the result in a variable
      form.ShowDialog();
      if (form.DialogResult == DialogResult.OK)
      {
        textBox2.Text = textBox.Text;
        form.Dispose();
        return true;
      }
      form.Dispose();
      return false;
    }
 
    #endregion

    #region HandleEvents

    private void btnSaveAsText_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        // The relative name resolves against the process's current directory; the false flag
        // matches the txt choice in btnSave_Click.
        SelectedDatabase.SaveMessagesToFile("Test.txt", false);
      }
    }

    #endregion

    #region DataControl event
    /// <summary>
    /// The sender's type picks which reference is replaced, and a sender of neither type is
    /// ignored. Both branches call init, which rebinds the combo boxes only while an InitData is
    /// held.
    /// </summary>
    private void dataBaseControl_DataControlChange(object sender, EventArgs e)
    {
      if (sender is J1939Lists)
      {
        SelectedJ1939Database = sender as J1939Lists;
        init();
      }
      if (sender is InitData)
      {
        SelectedDatabase = sender as InitData;
        init();
      }
    }

    #endregion

    #region Search and filter handling
    private void btnSearchCanId_Click(object sender, EventArgs e)
    {
      SearchCanId();
    }

    /// <summary>
    /// A text that does not parse as hex is logged and leaves id at 0, and the load still runs with
    /// that 0. Otherwise "18FEF1" parses to 1638129.
    /// </summary>
    private void SearchCanId()
    {
      if (SelectedDatabase != null)
      {
        int id = 0;
        try
        {
          id = int.Parse(this.hexTxtbxCanId.Text.Trim(), NumberStyles.HexNumber);
        }
        catch (Exception ex)
        {
          log.logging(Text + ": " + ex.Message);
        }
        // filter by the database
        SelectedDatabase.LoadSpecificCanId(id);

        this.listViewCanMsgs1.ShowCanMsgs(SelectedDatabase.GetCanMsglijst());
        this.txtBxN.Text = SelectedDatabase.NumberOfMsg.ToString();
      }
    }

    /// <summary>
    /// The try/finally puts the cursor back even if parsing or filtering throws. Each entry becomes
    /// a quoted eight-digit id with a trailing space, as in FilterMessages, and the view is then
    /// refreshed from the filtered list.
    /// </summary>
    private void btnFilter_Click(object sender, EventArgs e)
    {
      // add all filtered message to a local db list
      if (SelectedDatabase != null && lstBxFilterCanmessage.Items.Count > 0)
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          int id = 0;
          List<string> list = new List<string>();
          foreach (object ob in lstBxFilterCanmessage.Items)
          {
            id = int.Parse(((string)ob).Trim(), NumberStyles.HexNumber);

            list.Add(string.Format("\"{0:X8} \"", id));
          }
          SelectedDatabase.FilterMessages(list);

          this.listViewCanMsgs1.ShowCanMsgs(SelectedDatabase.GetCanMsglijst());
          this.txtBxN.Text = SelectedDatabase.NumberOfMsg.ToString();
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }
      }
    }

    private void btnClrFilter_Click(object sender, EventArgs e)
    {
      lstBxFilterCanmessage.Items.Clear();
    }

    /// <summary>
    /// The text is added untrimmed; both filters trim each entry before parsing.
    /// </summary>
    private void btnCanMessageAdd_Click(object sender, EventArgs e)
    {
      // Only an id that reads as hex is added, so the filters can parse every entry.
      if (hxTxtbxFilterCanmsg.OnlyHexInString(hxTxtbxFilterCanmsg.Text.Trim()))
        lstBxFilterCanmessage.Items.Add(hxTxtbxFilterCanmsg.Text);
    }

    /// <summary>
    /// With no selected entry, SelectedItem is null and the Filter Id box ends up empty.
    /// </summary>
    private void lstBxFilterCanmessage_DoubleClick(object sender, EventArgs e)
    {
      string id = (string)((ListBox)sender).SelectedItem;
      
      this.hexTxtbxCanId.Text = id;
    }

    /// <summary>
    /// Loads the run chosen in the Select Run combo box and resets the progress bar before the view
    /// is refreshed.
    /// </summary>
    private void btnOpen_Click(object sender, EventArgs e)
    {
      // load all
      if (SelectedDatabase != null)
      {
        progressBar1.Value = 0;
        // load messages from selected diagrun
        SelectedDatabase.LoadMessagesFrom(SelectedDatabase.selectedDiag);

        // map to listview
        OpenCanmessageFile();

        // let listener know canfile is loaded
        OnOpenCanMessageSource(e);
      }
    }

    private void btnOpenDistinct_Click(object sender, EventArgs e)
    {
      // load all
      if (SelectedDatabase != null)
      {
        SelectedDatabase.LoadDistinctMessagesFrom(SelectedDatabase.selectedDiag);

        // map to listview
        OpenCanmessageFile();

        // let listener know canfile is loaded
        OnOpenCanMessageSource(e);
      }
    }
    #endregion

    #region Copy Head
    /// <summary>
    /// selectedDiag follows the combo box. A priority of 0 is raised to 1 and saved before it is
    /// shown, because nUpDownDelay has a Minimum of 1 and assigning a Value below Minimum throws.
    /// The run then joins the history once.
    /// </summary>
    private void cmbBxDiagrun_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        // update the ini file
        ComboBox cb = (ComboBox)sender;
        SelectedDatabase.selectedDiag = (DiagnoseRun)cb.SelectedItem;
        // fill in the priority
        if (SelectedDatabase.selectedDiag != null)
        {
          if (SelectedDatabase.selectedDiag.priority == 0)
          {
            SelectedDatabase.selectedDiag.priority = 1; // Just to make sure
            SelectedDatabase.selectedDiag.Save();
          }
          nUpDownDelay.Value = SelectedDatabase.selectedDiag.priority;

          if (DiagnoseLijst.Find(dr => dr == SelectedDatabase.selectedDiag) == null)
          {
            chckdLstBxTestrun.Items.Add(SelectedDatabase.selectedDiag);
            DiagnoseLijst.Add(SelectedDatabase.selectedDiag);
          }
        }
      }
    }
    #endregion

    #region Copy head/tail


    private void btnCopyto_Click(object sender, EventArgs e)
    {
      SaveToFrom(false);
    }

    /// <summary>
    /// From copies the positions from startindex to the end, and To copies positions 0 to
    /// startindex - 1; with 10 messages and 4 in the box, From copies 4 to 9 and To copies 0 to 3.
    /// The positions index the current, possibly filtered, list. A copy needs box text, a selected
    /// run, OK in the dialog and a non-empty name.
    /// </summary>
    private void SaveToFrom(bool From)
    {
      if (SelectedDatabase != null)
      {
        // add filterd messages to local db
        FilterMessages();

        // do the database copy
        if (numTxtbxFromOrdernumber.Text != "" && SelectedDatabase.selectedDiag != null)
        {
          // Ini the database to save into
          DiagnoseRun diagnoserun = SelectedDatabase.NewDiagnoseRun();

          // create dialoog for the name
          if (CreateDialog())
          {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
              // set name
              diagnoserun.Name = textBox2.Text;
              
              // An empty name leaves the new run unsaved and not added to the run list.
              if (textBox2.Text != "")
              {
                diagnoserun.Save();

                if (SelectedDatabase.GetCanMsglijst() != null)
                {
                  // save the run to the database
                  int startindex = numTxtbxFromOrdernumber.IntValue;
                  if (From)
                  {
                    for (int x = startindex; x < SelectedDatabase.GetCanMsglijst().Count; x++)
                    {
                      // Get messages
                      CanMess msg = (CanMess)SelectedDatabase.GetCanMsglijst()[x];

                      // add as new
                      msg.Id.Id = "";
                      msg.DiagnoseRunId = diagnoserun.Id.strId;
                      // save the current message
                      msg.Save();
                    }
                  }
                  else
                  {
                    for (int x = 0; x < startindex; x++)
                    {
                      // Get messages
                      CanMess msg = (CanMess)SelectedDatabase.GetCanMsglijst()[x];

                      // add as new
                      msg.Id.Id = "";
                      msg.DiagnoseRunId = diagnoserun.Id.strId;
                      // save the current message
                      msg.Save();
                    }
                  }
                }

                // add to list
                SelectedDatabase.GetDiaglijst().Add(diagnoserun);
                // Update the listbox
                SelectedDatabase.FillDiagRuns();
              }
            }
            finally
            {
              Cursor.Current = Cursors.Default;
            }
          }
        }
      }
    }
    #endregion

    #region Multiple load
    /// <summary>
    /// Checked runs, not the highlighted one, are loaded together in a single database call.
    /// </summary>
    private void LoadRun()
    {
      // load the runs
      if (SelectedDatabase != null && chckdLstBxTestrun.CheckedItems.Count > 0)
      {
        List<DiagnoseRun> DRlist = new List<DiagnoseRun>();

        foreach (DiagnoseRun diagrun in chckdLstBxTestrun.CheckedItems)
        {
          DRlist.Add(diagrun);
        }

        SelectedDatabase.LoadMessagesFrom(DRlist);
      }
    }

    /// <summary>
    /// Runs are deleted from the database first. The list is then walked from the highest index
    /// down, because RemoveAt shifts later items; with runs checked at 1 and 2, removing 2 and then
    /// 1 keeps both indexes valid.
    /// </summary>
    private void delete()
    {
      if (SelectedDatabase != null && chckdLstBxTestrun.CheckedItems.Count > 0)
      {

        foreach (DiagnoseRun diagrun in chckdLstBxTestrun.CheckedItems)
        {
          SelectedDatabase.DeleteDiagrun(diagrun);
        }

        // remove deleted entries
        for (int x = chckdLstBxTestrun.Items.Count - 1; x >= 0; x--)
        {
          if (chckdLstBxTestrun.GetItemChecked(x))
          {
            chckdLstBxTestrun.Items.RemoveAt(x);
          }
        }
        // update list of runs
        SelectedDatabase.FillDiagRuns();
      }
    }

    private void btnCopyfrom_Click(object sender, EventArgs e)
    {
      SaveToFrom(true);
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      LoadRun();
    }

    /// <summary>
    /// Both are cleared so that the combo box can add the same runs again.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {

      chckdLstBxTestrun.Items.Clear();

      DiagnoseLijst.Clear();
    }

    /// <summary>
    /// Uses the highlighted run, not the checked ones, and the value in the priority box.
    /// </summary>
    private void btnSetPriority_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        // get the selected run
        DiagnoseRun diagRun = (DiagnoseRun)chckdLstBxTestrun.SelectedItem;

        if (diagRun != null)
        {
          // set the priority
          SelectedDatabase.SetDiagRunPriority(diagRun, (int)nUpDownDelay.Value);
        }
      }
    }

    private void  btnDelete_Click(object sender, EventArgs e)
    {
      delete();
    }

    /// <summary>
    /// Shows the priority of the highlighted run in the priority box.
    /// </summary>
    private void chckdLstBxTestrun_SelectedIndexChanged(object sender, EventArgs e)
    {
      // get the selected
      DiagnoseRun diagRun = (DiagnoseRun)((CheckedListBox)sender).SelectedItem;

      if ( diagRun != null )
      {
        nUpDownDelay.Value = diagRun.priority;
      }
    }
    #endregion

    #region ListView events
    /// <summary>
    /// Raises MessageSelected first, then picks the J1939 group for extended ids, updates the time
    /// gap and fills the id and order number boxes.
    /// </summary>
    private void listViewCanMsgs1_SelectedIndexChanged(object sender, EventArgs e)
    {
      CanMess can = (CanMess)((ListViewCanMsgs)sender).SelectedItem;
      if (can != null)
      {
        // Publish event to subscribers
        OnMessageSelected(can, e);

        // Check for extended id and update J1939 parameter list
        if (can.ExtendedId && (SelectedJ1939Database != null))
        {
          SPNandPGN pgn = SelectedJ1939Database.GetParameterGroup(can.PGN);

          if ((pgn != null))
          {
            // update tab
            SelectedJ1939Database.SelectedSPNandPGN = pgn;
          }
        }

        // Time
        if (lastMessage != null)
        {
          // The Time box shows the gap in whole milliseconds between this and the previously
          // selected message, in either order; a previous one at 0.250 s and this one at 0.100 s
          // give 150.
          long miltime = 0;
          if (can.timestamp > lastMessage.timestamp)
          {
            miltime = (long)(can.timestamp - lastMessage.timestamp).TotalMilliseconds;
          }
          else
          {
            miltime = (long)(lastMessage.timestamp - can.timestamp).TotalMilliseconds;
          }
          txtBxTime.Text = miltime.ToString();
        }
        // Stored after the gap is computed, so the next selection compares with this one. The id
        // is then written as eight hex digits and a space, so 0x18FEF1 shows as "0018FEF1 ".
        lastMessage = can;

        // Update can id fields
        this.hxTxtbxFilterCanmsg.Text = string.Format("{0:X8} ", can.CanId);
        // Update the hex Canid
        this.hexTxtbxCanId.Text = hxTxtbxFilterCanmsg.Text;
        // Fill in the numeric Box
        this.numTxtbxFromOrdernumber.Text = can.Ordernumber.ToString();
      }
      
    }
    
    #endregion

    #region Message filter handling
    private void btnRemoveMessage_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        SelectedDatabase.RemoveMessage();
      }
    }

    private void button16_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        SelectedDatabase.keepMessage();
      }
    }
    #endregion
    #region Keyevents

    /// <summary>
    /// Intercept F1 Mess calls for processing context-sensitive help.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // F1 and F2 open keyword-indexed help from two help files; returning true marks the key as
      // handled, and all other keys go to the base class.
      if (keyData == Keys.F1)
      {
        HelpNavigator navigator = HelpNavigator.KeywordIndex;
        Help.ShowHelp(this, "Transvision.chm", navigator, "CanManipulatie");
        return true; // indicate that you handled this keystroke
      }

      if (keyData == Keys.F2)
      {
        HelpNavigator navigator = HelpNavigator.KeywordIndex;
        Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "PlayCandataComponent");
        return true; // indicate that you handled this keystroke
      }

      // Call the base class
      return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion

    #region Playing
    /// <summary>
    /// Runs on the worker thread. For each message it reports the 1-based counter with the message,
    /// then, with the candat box checked, each visible parameter of the associated library items,
    /// or null when there are none. Cancellation is checked only after each message, once its delay
    /// step is done.
    /// </summary>
    private void bckgrdWrkrCan_DoWork(object sender, DoWorkEventArgs e)
    {
      // play messages
      int counter = 0;
      int timeLap = 0;
      if (SelectedDatabase.GetCanMsglijst() != null)
      {
        foreach (CanMess can in SelectedDatabase.GetCanMsglijst())
        {
          counter++;
          bckgrdWrkrCan.ReportProgress(counter, can); // step 1 : inform observer of progress

          // update candat parameters
          if (this.chckBxCandat.Checked)
          {
            List<PDBase> pdBaselist = SelectedDatabase.UpdateAlloutputLibraryItemsAssociatedWith(can);

            if (pdBaselist != null)
            {
              if (pdBaselist.Count > 0)
              {
                foreach (CanLibRec pmr in pdBaselist)
                {
                  if (pmr.parameter != null && pmr.parameter.Visual)
                  {
                    // set time and range
                    pmr.parameter.Time = counter;

                    bckgrdWrkrCan.ReportProgress(counter, pmr.parameter);
                  }
                }
              }
              else
              {
                bckgrdWrkrCan.ReportProgress(counter, null);
              }
            }
            else
            {
              bckgrdWrkrCan.ReportProgress(counter, null);
            }
          }
          
          // check for a delay
          if (chckBxDelay.Checked)
          {
            // timeLap adds the uncapped DeltaTime; the Delay object is built with the capped
            // value, so 1500 becomes 50 while 800 stays 800.
            timeLap += can.DeltaTime;

            // Check for high delay > 1000, cap to 50
            int delayTime = can.DeltaTime;
            if (delayTime > 1000)
            {
              delayTime = 50;
            }

            Delay d = new Delay(delayTime);
          }

          // check for cancel
          if (bckgrdWrkrCan.CancellationPending)
          {
            e.Cancel = true;
            return;
          }

        }
      }

    }

    /// <summary>
    /// Runs on the UI thread. ProgressPercentage carries the message counter, not a percentage; it
    /// fits the bar because Play set Maximum to the message count, so message 3 of 120 fills 3/120.
    /// </summary>
    private void bckgrdWrkrCan_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {

      int Value = e.ProgressPercentage;
      progressBar1.Value = Value;
      OnStatusChange("Canfile line: " + Value.ToString() + " of " + SelectedDatabase.GetCanMsglijst().Count.ToString(), e);
      
      if (e.UserState != null)
      {
        // send message to can bus
        if (e.UserState.GetType() == typeof(CanMess))
        {
          // Sent to the bus only when a dongle is set and both the delay box and the Play to Can
          // bus box are checked.
          OnMessagePlaying((CanMess)e.UserState, e);

          if (canDongle != null)
          {
            if (chckBxDelay.Checked)
            {
              if (chckBxPlayCan.Checked)
              {
                canDongle.SendMessage((CanMess)e.UserState);
              }
            }
          }
        }

        // Check for showing parameters
        if (chckBxParameters.Checked && (activeParameterDisplay != null))
        {
          // Exact type match. Time takes the counter, and Range is set to the message count only
          // the first time a parameter is seen.
          if (e.UserState.GetType() == typeof(Parameter))
          {
            // update time and range
            Parameter pm = (Parameter)e.UserState;

            pm.Time = Value;
            // fill range
            if (!findLocalParameter(pm))
            {
              pm.Range = SelectedDatabase.GetCanMsglijst().Count();
            }

            activeParameterDisplay.UpdateParameterList(pm, false);
          }
        }
      }
    }

    /// <summary>
    /// Returns true when a parameter with the same Id.strId and EnumIndex is already known;
    /// otherwise it adds this one and returns false. Null gives false and adds nothing.
    /// </summary>
    private Boolean findLocalParameter(Parameter pm)
    {
      Parameter pmfound = null;
      if (pm != null)
      {
        pmfound = localParameterList.Find(pmr => (pmr.Id.strId == pm.Id.strId && pmr.EnumIndex == pm.EnumIndex));
        if (pmfound == null)
        {
          localParameterList.Add(pm);
        }
      }
      return (pmfound != null);
    }

    /// <summary>
    /// Runs after a normal end or a cancellation. Checking Stop fires its handler when it was not
    /// yet checked, which raises StopPlaying and the stopped status.
    /// </summary>
    private void bckgrdWrkrCan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // set the radiobuttons to false
      rdBtnPlay.Checked = false;
      rdBtnStop.Checked = true;
    }

    /// <summary>
    /// Acts only when Play becomes checked. The bar maximum is set before the busy test, and a busy
    /// worker gets a status message instead of a second start. StartPlaying is raised before the
    /// worker starts.
    /// </summary>
    private void rdBtnPlay_CheckedChanged(object sender, EventArgs e)
    {
      if ((sender as RadioButton).Checked)
      {
        if (SelectedDatabase != null && SelectedDatabase.GetCanMsglijst() != null)
        {
          progressBar1.Value = 0;
          // Set progress bar to message count.
          progressBar1.Maximum = SelectedDatabase.GetCanMsglijst().Count;

          if (bckgrdWrkrCan.IsBusy)
          {
            OnStatusChange("There is a file still playing, press 'Stop' to cancel.", e);
            return;
          }

          // fill the local parameter list with the count of messages
          foreach (Parameter pm in localParameterList)
          {
            pm.Range = SelectedDatabase.GetCanMsglijst().Count();
          }
          
          // send START event
          OnStartPlaying(sender, e);

          // Play file
          bckgrdWrkrCan.RunWorkerAsync();
        }
      }
    }

    /// <summary>
    /// CancelAsync only requests a stop, so the worker ends at its next check, while StopPlaying
    /// and the status are raised right away.
    /// </summary>
    private void rdBtnStop_CheckedChanged(object sender, EventArgs e)
    {
      if ((sender as RadioButton).Checked)
      {
        bckgrdWrkrCan.CancelAsync();

        // send STOP event
        OnStopPlaying(sender, e);

        
        OnStatusChange("File stopped playing...", e);
      }
    }

    /// <summary>
    /// Removes the parameters of five device groups from the display.
    /// </summary>
    private void btnClrParam_Click(object sender, EventArgs e)
    {
      if (activeParameterDisplay != null)
      {
        // update parameters
        activeParameterDisplay.RemoveDeviceParameters("POWER", true);
        activeParameterDisplay.RemoveDeviceParameters("MOTOR", true);
        activeParameterDisplay.RemoveDeviceParameters("LABJACK", true);
        activeParameterDisplay.RemoveDeviceParameters("CANBUS", true);
        activeParameterDisplay.RemoveDeviceParameters("SPN", true);
      }
    }
    #endregion

    #region Editing
    /// <summary>
    /// Edits the last message selected in the list view and saves it only when the form returns OK.
    /// </summary>
    private void btnEdit_Click(object sender, EventArgs e)
    {
      // edit the message
      if (lastMessage != null)
      {
        // select the form for the message
        MessageForm canform = new MessageForm(lastMessage);

        // pass field
        canform.ShowDialog();
        if (canform.DialogResult == DialogResult.OK)
        {
          // save the current message
          lastMessage.Save();
        }
      }
    }

    /// <summary>
    /// Same dialog steps as Load, but the file is merged into the messages already held.
    /// </summary>
    private void btnAddFile_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
          if (!string.IsNullOrEmpty(logLocation) && System.IO.Directory.Exists(logLocation))
          {
              openMessageFileDialog.InitialDirectory = logLocation;
          }

        if (openMessageFileDialog.ShowDialog() == DialogResult.OK)
        {
          // open the file
          this.textBox2.Text = openMessageFileDialog.FileName;
          MergeFile(openMessageFileDialog.FileName);
          OnOpenCanMessageSource(e);
        }
      }
    }
    #endregion

    private void btnSave_Click(object sender, EventArgs e)
    {
      if (SelectedDatabase != null)
      {
        SaveFileDialog savefile = new SaveFileDialog();
        savefile.Filter = "txt files (*.txt)|*.txt|Csv files (*.csv)|*.csv";
        savefile.FilterIndex = 1;
        savefile.RestoreDirectory = true;

        if (savefile.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(savefile.FileName))
        {
            // FilterIndex after the dialog is the 1-based type the user picked: 1, txt, saves with
            // false, and 2, csv, with true.
            switch (savefile.FilterIndex)
            {
                case 1:
                    SelectedDatabase.SaveMessagesToFile(savefile.FileName, false);
                    break;

                case 2: 
                    SelectedDatabase.SaveMessagesToFile(savefile.FileName, true);
                break;

                default:
                    break;
            }
        }
      }
    }
  }
}
