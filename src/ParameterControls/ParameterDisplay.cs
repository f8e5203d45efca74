/*
 * Connects a database control to three panels: a parameter panel, an SPN parameter panel and a
 * skin panel. When the database control raises DataControlChange with an InitData, that object
 * becomes the selected database. Its coupled parameters go to the placing helper, expert-mode
 * context menus are attached, and the controls of the known device groups are cleared. If
 * ShowParameters is on, each coupled parameter is then re-added through UpdateParameterList. Each
 * shown parameter gets a ParameterControl on a parameter panel and, when graphics are enabled, one
 * user control per ParameterItem on the skin panel, scaled by the CurHres/CurVres factors.
 * Left-button drags on the parameter and skin panels draw a dashed frame in screen coordinates and
 * mark intersecting controls as selected, while a right click records where the placing helpers
 * should start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ParameterPosition;
using Diagnose;
using InitDatabase;

namespace ParameterControls
{
  /// <summary>
  /// A designer component rather than a control: it draws nothing itself and works only through the
  /// panels and database control assigned to its properties.
  /// </summary>
  public class ParameterDisplay : Component
  {

    private DataBaseControl dataBaseControl;
    private InitData selectedDatabase;
    private Panel spnParameterPanel;
    private Panel parameterPanel;
    private Panel skinPanel;
    /// <summary>
    /// Copied into both placing helpers on each database change and into every new
    /// ParameterControl.
    /// </summary>
    private bool saveParameterPosition = false;
    private bool showParameters = false;
    /// <summary>
    /// Public field that the ShowImplementedParameters property also wraps; UpdateParameterList
    /// reads it to filter SPN parameters.
    /// </summary>
    public bool showImplementedParameters = false;
    private Image logo;
    private Image okImage;
    private bool showGraphics = false;
    /// <summary>
    /// Zero means no current resolution has been set, and the matching scale factor then stays at
    /// its initial 1.0.
    /// </summary>
    private int curVres = 0;
    private int curHres = 0;
    /// <summary>
    /// Drag state for the skin panel: the flag is set by a left-button MouseDown and cleared by
    /// MouseUp, and the start point is in screen coordinates.
    /// </summary>
    private bool skinDrag = false;
    private Point skinStartPoint;
    /// <summary>
    /// Same drag state for the parameter panel, also kept in screen coordinates so it can be
    /// compared with RectangleToScreen results.
    /// </summary>
    private bool paramDrag = false;
    private Point paramStartPoint;
    private System.ComponentModel.IContainer components = null;
    private ColorDialog colorDialog;


    // These should be the default RectangleControlSize
    private int defVres = 1080;
    /// <summary>
    /// Divisors for the CurHres and CurVres setters, so they should be set before the current
    /// resolutions.
    /// </summary>
    private int defHres = 1920; 

    // default values for (no resizing)
    private double hRes = 1.0;
    /// <summary>
    /// Scale factors handed to each ParameterComponent as XRes and YRes when its graphic is shown.
    /// </summary>
    private double vRes = 1.0;


    // The event to tell that the status is only override
    public event System.EventHandler StatusChange;

    /// <summary>
    /// The status object is passed as the sender argument, so subscribers must cast the sender to
    /// read it.
    /// </summary>
    protected void OnStatusChange(object status, EventArgs e)
    {
      if (StatusChange != null)
        StatusChange(status, e);
    }

    // The event to tell that the skin backgroundcolor is changed
    public event System.EventHandler SkinColorChange;

    /// <summary>
    /// The new colour is boxed and passed as the sender, and the event arguments carry nothing.
    /// </summary>
    protected void OnSkinColorChange(Color SkinColor, EventArgs e)
    {
      if (SkinColorChange != null)
        SkinColorChange(SkinColor, e);
    }


    /// <summary>
    /// Source of the ParameterItem entries; one graphic per item can be created for every
    /// parameter.
    /// </summary>
    private ParameterItemLijst parameterControls = new ParameterItemLijst();
    private ParameterPlacing parameterPlacing = new ParameterPlacing();
    private ControlPlacing controlPlacing = new ControlPlacing();
    /// <summary>
    /// Rubber-band rectangles; width and height go negative when the mouse is dragged up or left of
    /// the start point.
    /// </summary>
    private System.Drawing.Rectangle skinRectangle = new Rectangle(new Point(0, 0), new Size(0, 0));
    private System.Drawing.Rectangle paramRectangle = new Rectangle(new Point(0, 0), new Size(0, 0));
    private Color skinColor = Color.White;

    /// <summary>
    /// Unlike the container constructor, this one leaves parameterPlacing.MaxBlockHeight at its own
    /// default.
    /// </summary>
    public ParameterDisplay()
    {
      InitializeComponent();
      // InitializeComponent must run first, because the handler uses colorDialog.
      controlPlacing.ChangeSkinColor += new EventHandler(ControlPlacing_ChangeSkinColor);
    }

    /// <summary>
    /// Raised from the skin panel's placing helper; does nothing without a skin panel, and a
    /// cancelled dialog leaves the colour and panel unchanged.
    /// </summary>
    private void ControlPlacing_ChangeSkinColor(object sender, EventArgs e)
    {
      if (skinPanel != null && colorDialog.ShowDialog() == DialogResult.OK)
      {
        skinColor = colorDialog.Color;
        SkinPanel.BackColor = skinColor;
        // Only this dialog path raises SkinColorChange; setting the SkinColor property does not.
        OnSkinColorChange(skinColor, EventArgs.Empty);
      }
    }

    public ParameterDisplay(IContainer container)
    {
      // Registers with the designer container so the component is disposed together with it.
      container.Add(this);

      parameterPlacing.MaxBlockHeight = 18;

      InitializeComponent();
      controlPlacing.ChangeSkinColor += new EventHandler(ControlPlacing_ChangeSkinColor);
    }

    [Category("Custom"), Description("Company logo")]
    public Image Logo
    {
      get { return logo; }
      set { logo = value; }
    }

    [Category("Custom"), Description("Ok logo")]
    public Image OkImage
    {
      get { return okImage; }
      set { okImage = value; }
    }

    [Category("Custom"), DefaultValue("None"), Description("Database control")]
    public DataBaseControl DataBaseControl
    {
      get { return dataBaseControl; }
      set
      {
        // Each assignment adds a further DataControlChange subscription; an earlier control that
        // is replaced keeps its handler attached.
        dataBaseControl = value;
        if (dataBaseControl != null)
        {
          dataBaseControl.DataControlChange += new System.EventHandler(dataBaseControl_DataControlChange);
        }
      }
    }

    [Category("Custom"), DefaultValue("None"), Description("Parameter panel")]
    public Panel ParameterPanel
    {
      get { return parameterPanel; }
      set
      {
        // As with the other panel setters, handlers are added on each assignment and are never
        // removed from a replaced panel.
        parameterPanel = value;
        if (parameterPanel != null)
        {
          parameterPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(parameterPanel_MouseDown);
          parameterPanel.MouseMove += new MouseEventHandler(ParameterPanel_MouseMove);
          parameterPanel.MouseUp += new MouseEventHandler(ParameterPanel_MouseUp);
        }
      }
    }

    private void ParameterPanel_MouseUp(object sender, MouseEventArgs e)
    {
      paramDrag = false;
      // Erases the final frame, then normalises the rectangle like the skin panel so a drag up or
      // left still selects with IntersectsWith.
      ControlPaint.DrawReversibleFrame(paramRectangle, parameterPanel.BackColor, FrameStyle.Dashed);
      Rectangle paramR = Rectangle.FromLTRB(Math.Min(paramRectangle.Left, paramRectangle.Right), Math.Min(paramRectangle.Top, paramRectangle.Bottom),
        Math.Max(paramRectangle.Left, paramRectangle.Right), Math.Max(paramRectangle.Top, paramRectangle.Bottom));
      // Children are compared in screen coordinates; only ParameterControl children are marked,
      // and earlier selections are not cleared.
      for (int i = 0; i < parameterPanel.Controls.Count; i++)
      {
        Rectangle rect = parameterPanel.Controls[i].RectangleToScreen(parameterPanel.Controls[i].ClientRectangle);
        if (rect.IntersectsWith(paramR) && parameterPanel.Controls[i] is ParameterControl)
        {
          (parameterPanel.Controls[i] as ParameterControl).parameter.Selected = true;
        }
      }
      // Reset so a later MouseUp or the next drag does not redraw or reuse the old frame.
      paramRectangle = new Rectangle(0, 0, 0, 0);
    }

    /// <summary>
    /// DrawReversibleFrame inverts the screen, so drawing the previous rectangle again erases it
    /// before the new one is drawn. For example, a start at (100,100) and a cursor at (60,130) give
    /// the rectangle (100,100,-40,30).
    /// </summary>
    private void ParameterPanel_MouseMove(object sender, MouseEventArgs e)
    {
      if (paramDrag)
      {
        ControlPaint.DrawReversibleFrame(paramRectangle, parameterPanel.BackColor, FrameStyle.Dashed);
        Point curpos = (sender as Control).PointToScreen(new Point(e.X, e.Y));
        int width = curpos.X - paramStartPoint.X;
        int height = curpos.Y - paramStartPoint.Y;

        paramRectangle = new Rectangle(paramStartPoint.X, paramStartPoint.Y, width, height);
        ControlPaint.DrawReversibleFrame(paramRectangle, parameterPanel.BackColor, FrameStyle.Dashed);
      }
    }


    /// <summary>
    /// A right click stores the client-coordinate position for parameterPlacing and returns without
    /// starting a drag. Any other button records the start point, but only the left button sets
    /// paramDrag.
    /// </summary>
    private void parameterPanel_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right && parameterPlacing != null)
      {
        parameterPlacing.startX = e.Location.X;
        parameterPlacing.startY = e.Location.Y;
        return;
      }
      if (e.Button == System.Windows.Forms.MouseButtons.Left)
        paramDrag = true;
      Control active = (Control)sender;
      // Stored in screen coordinates to match the PointToScreen values that MouseMove computes.
      paramStartPoint = active.PointToScreen(new Point(e.X, e.Y));
    }


    [Category("Custom"), DefaultValue("None"), Description("SPNParameter panel")]
    public Panel SPNParameterPanel
    {
      get { return spnParameterPanel; }
      set
      {
        spnParameterPanel = value;
        if (spnParameterPanel != null)
        {
          spnParameterPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(spnParameterPanel_MouseDown);
        }
      }
    }

    /// <summary>
    /// The SPN panel has no drag selection; a right click only sets the shared parameterPlacing
    /// start position.
    /// </summary>
    private void spnParameterPanel_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right && parameterPlacing != null)
      {
        parameterPlacing.startX = e.Location.X;
        parameterPlacing.startY = e.Location.Y;
      }
    }


    [Category("Custom"), DefaultValue("None"), Description("Skin panel")]
    public Panel SkinPanel
    {
      get { return skinPanel; }
      set
      {
        skinPanel = value;
        if (skinPanel != null)
        {
          skinPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(SkinPanel_MouseDown);
          skinPanel.MouseMove += new MouseEventHandler(SkinPanel_MouseMove);
          skinPanel.MouseUp += new MouseEventHandler(SkinPanel_MouseUp);
        }
      }
    }

    [Category("Custom"), Description("Skin color, background color of skip panel.")]
    public Color SkinColor
    {
      get { return skinColor; }
      set
      {
        // Stored even without a skin panel, but applied to the panel only when one is present; it
        // is not applied again when a panel is assigned later.
        skinColor = value;
        if (skinPanel != null)
          SkinPanel.BackColor = skinColor;
      }
    }

    private void SkinPanel_MouseUp(object sender, MouseEventArgs e)
    {
      // A right-button release is ignored, because MouseDown never starts a drag for it.
      if (e.Button != System.Windows.Forms.MouseButtons.Right)
      {
        skinDrag = false;
        Rectangle skinR;
        // Turns a frame drawn up or left into one with positive size. For example, (200,150) with
        // size -50,-30 becomes (150,120) with size 50,30, so IntersectsWith works.
        if (skinRectangle.Width < 0 && skinRectangle.Height < 0)
        {
          skinR = new Rectangle(skinRectangle.Location.X + skinRectangle.Width, skinRectangle.Location.Y + skinRectangle.Height,
               Math.Abs(skinRectangle.Width), Math.Abs(skinRectangle.Height));
        }
        else
          if (skinRectangle.Width < 0)
          {
            skinR = new Rectangle(skinRectangle.Location.X + skinRectangle.Width, skinRectangle.Location.Y,
               Math.Abs(skinRectangle.Width), skinRectangle.Height);
          }
          else
            if (skinRectangle.Height < 0)
            {
              skinR = new Rectangle(skinRectangle.Location.X, skinRectangle.Location.Y + skinRectangle.Height,
              skinRectangle.Width, Math.Abs(skinRectangle.Height));
            }
            else
              skinR = skinRectangle;

        // Draws over the frame area once more to remove the dashed outline left by the last
        // MouseMove.
        ControlPaint.DrawReversibleFrame(skinR, skinPanel.BackColor, FrameStyle.Dashed);

        // Runs controlPlacing's AlignParameters with code 4 on the previous selection before that
        // selection is replaced below.
        if (controlPlacing.SelectedControls != null)
          controlPlacing.AlignParameters(4);

        // Only ParameterRoundControl children that have a component in pc are selected; the
        // resulting list replaces SelectedControls, even when it is empty.
        List<ParameterComponent> cmpts = new List<ParameterComponent>();
        for (int i = 0; i < skinPanel.Controls.Count; i++)
        {
          Rectangle rect = skinPanel.Controls[i].RectangleToScreen(skinPanel.Controls[i].ClientRectangle);
          if (rect.IntersectsWith(skinR) && skinPanel.Controls[i] is ParameterRoundControl &&
              (skinPanel.Controls[i] as ParameterRoundControl).pc != null)
          {
            (skinPanel.Controls[i] as ParameterRoundControl).pc.Selected = true;
            cmpts.Add((skinPanel.Controls[i] as ParameterRoundControl).pc);
          }
        }
        controlPlacing.SelectedControls = cmpts;
        skinRectangle = new Rectangle(0, 0, 0, 0);
      }
    }

    private void SkinPanel_MouseMove(object sender, MouseEventArgs e)
    {
      if (skinDrag)
      {
        ControlPaint.DrawReversibleFrame(skinRectangle, skinPanel.BackColor, FrameStyle.Dashed);
        Point curpos = (sender as Control).PointToScreen(new Point(e.X, e.Y));
        int width = curpos.X - skinStartPoint.X;
        int height = curpos.Y - skinStartPoint.Y;

        skinRectangle = new Rectangle(skinStartPoint.X, skinStartPoint.Y, width, height);
        ControlPaint.DrawReversibleFrame(skinRectangle, skinPanel.BackColor, FrameStyle.Dashed);
      }
    }


    /// <summary>
    /// A right click gives controlPlacing its start point in the skin panel's client coordinates
    /// and does not begin a selection frame.
    /// </summary>
    private void SkinPanel_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == System.Windows.Forms.MouseButtons.Right && controlPlacing != null)
      {
        controlPlacing.startX = e.Location.X;
        controlPlacing.startY = e.Location.Y;
        return;
      }
      if (e.Button == System.Windows.Forms.MouseButtons.Left)
        skinDrag = true;
      Control active = (Control)sender;
      skinStartPoint = active.PointToScreen(new Point(e.X, e.Y));
    }


    [Category("Custom"), DefaultValue("None"), Description("Save parameter position ")]
    public bool SaveParameterPosition
    {
      get { return saveParameterPosition; }
      set { this.saveParameterPosition = value; }
    }


    [Category("Custom"), DefaultValue("None"), Description("Show implemented parameters ")]
    public bool ShowImplementedParameters
    {
      get { return showImplementedParameters; }
      set { this.showImplementedParameters = value; }
    }

    [Category("Custom"), DefaultValue("false"), Description("Show graphic representation if exists.")]
    public bool ShowGraphics
    {
      get { return showGraphics; }
      set { showGraphics = value; }
    }

    [Category("Custom"), DefaultValue("false"), Description("Show parameters.")]
    public bool ShowParameters
    {
      get { return showParameters; }
      set { showParameters = value; }
    }

    [Category("Custom"), DefaultValue(1080), Description("Default Vertical resolution.")]
    public int DefVres
    { get { return defVres; } set { defVres = value; } }

    [Category("Custom"), DefaultValue(1920), Description("Default Horizontal resolution.")]
    public int DefHres
    { get { return defHres; } set { defHres = value; } }

    [Category("Custom"), DefaultValue(0), Description("Current Vertical resolution.")]
    public int CurVres
    {
      get { return curVres; }
      set
      {
        curVres = value;

        // For example, 720 over the default 1080 gives vRes 0.667. A zero or negative value keeps
        // the previous factor, and changing DefVres later does not recompute it.
        if ((curVres > 0) && (defVres > 0))
          // vertical resolution differs
          vRes = curVres / (double)defVres;

      }
    }

    [Category("Custom"), DefaultValue(0), Description("Current Horizontal resolution.")]
    public int CurHres
    {
      get { return curHres; }
      set
      {
        curHres = value;

        // For example, 1280 over the default 1920 gives hRes 0.667, under the same rules as the
        // vertical factor.
        if ((curHres > 0) && (defHres > 0))
          // horizontal resolution differs
          hRes = curHres / (double)defHres;

      }
    }

    private void dataBaseControl_DataControlChange(object sender, EventArgs e)
    {
      // Any sender that is not an InitData is ignored, so the previous database and panels remain.
      if (sender is InitData)
      {
        selectedDatabase = (sender as InitData);

        // Hands the placing helper the database's own coupled list rather than a copy made here.
        parameterPlacing.AllParameters = selectedDatabase.CoupledParameterList;

        parameterPlacing.SavePosition = this.saveParameterPosition;
        controlPlacing.SavePosition = this.saveParameterPosition;

        // Context menus are attached only in expert mode and are never taken away when that mode
        // is off.
        if (parameterPanel != null && dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
          parameterPanel.ContextMenu = parameterPlacing.contextMenu;

        if (spnParameterPanel != null && dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
          spnParameterPanel.ContextMenu = parameterPlacing.contextMenu;

        if (skinPanel != null && dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
          skinPanel.ContextMenu = controlPlacing.contextMenu;

        // Clears the controls and graphics of these five groups; DIAGNOSE and LUA parameters are
        // left in place.
        RemoveDeviceParameters("POWER");
        RemoveDeviceParameters("MOTOR");
        RemoveDeviceParameters("LABJACK");
        RemoveDeviceParameters("CANBUS");
        RemoveDeviceParameters("SPN");

        if (showParameters)
        {
          // Every parameter iterated here is already in the list, so UpdateParameterList takes its
          // found branch. It only creates missing controls, and with remove false it never changes
          // the list during the loop.
          foreach (Diagnose.Parameter mbV in selectedDatabase.CoupledParameterList)
          {
            UpdateParameterList(mbV, false);
          }
        }
      }
    }

    private void AddParameterControl(Diagnose.Parameter mbp)
    {
      // Skin graphics are created before the ParameterControl, and only when the parameter and the
      // component both have graphics enabled.
      ShowParamGraphics(mbp);

      if (dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
        mbp.ExpertMode = true;
      else
        mbp.ExpertMode = false;

      ParameterControl mbc = new ParameterControl();
      mbc.SavePos = this.saveParameterPosition;
      mbp.Parametercontrol = mbc;
      // The default position is (500,500), and it is replaced only when a position is stored,
      // meaning X is greater than zero.
      mbc.Location = new Point(500, 500);
      mbc.parameter = mbp;
      // position is already fixed? 
      if (mbp.X > 0)
      {
        mbc.Top = mbp.X;  // do not know why, should be Y Pos. didnt work for smaller screens
        mbc.Left = mbp.Y; // do not know why, should be X Pos.
      }
      // SPN parameters go to the SPN panel when one exists and otherwise fall back to the
      // parameter panel. With neither panel the control is still created and linked to the
      // parameter.
      if (mbp.isSpn && spnParameterPanel != null)
        this.spnParameterPanel.Controls.Add(mbc);
      else
        if (parameterPanel != null)
          this.parameterPanel.Controls.Add(mbc);
      if (dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
      {
        mbc.Expert = true;
        ControlMover.Init(mbc, true, true);
      }
      else
      {
        mbc.Expert = false;
      }
    }

    /// <summary>
    /// Parameters are matched by Id.strId, In and EnumIndex together. Returns true only when a new
    /// parameter was appended; updating or removing an existing one returns false.
    /// </summary>
    public bool UpdateParameterList(Diagnose.Parameter mbp, bool remove = false)
    {
      // Check if parameter is not null or if the selectedDatabase is set.
      if (mbp != null && selectedDatabase != null && selectedDatabase != null)
      {
        Parameter param = selectedDatabase.CoupledParameterList.Find(pm => pm.Id.strId == mbp.Id.strId &&
          pm.In == mbp.In && pm.EnumIndex == mbp.EnumIndex);
        // Since && binds before ||, a visible parameter is shown when the filter is off. With the
        // filter on, it is shown only if it is SPN-implemented or not an SPN parameter.
        if (param == null && remove == false)
        {
          selectedDatabase.CoupledParameterList.Add(mbp);
          if (mbp.Visual && showImplementedParameters == false ||
              mbp.Visual && showImplementedParameters == true && (mbp.spnImplemented == true || mbp.isSpn == false))
          {
            AddParameterControl(mbp);
            mbp.TriggerThreadsaveBinding();
          }
          return true;
        }
        else if (param != null)
        {
          // This parameter has already been set
          if (param.Visual && showImplementedParameters == false ||
              param.Visual && showImplementedParameters == true && (param.spnImplemented == true || mbp.isSpn == false))
          {
            // A control is created only when none exists yet, so repeated calls do not duplicate
            // it on the panel.
            if (param.Parametercontrol == null)
              AddParameterControl(param);
            param.TriggerThreadsaveBinding();
          }
          // Remove takes the control from the panel AddParameterControl placed it on, and the list
          // entry is dropped only for diagnose parameters; others stay coupled.
          if (remove)
          {
            if (param.Parametercontrol != null)
            {
              if (param.isSpn && spnParameterPanel != null)
                spnParameterPanel.Controls.Remove(param.Parametercontrol);
              else if (parameterPanel != null)
                parameterPanel.Controls.Remove(param.Parametercontrol);
              param.Parametercontrol = null;
            }
            if (param.isDiagnose == true)
            {
              selectedDatabase.CoupledParameterList.Remove(param);
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Direction is either a plain code or "group,code,index" with at least three parts. For
    /// example, "G1,V,2" starts the column at parameterPanel.Left + 438, and an unparsable index
    /// counts as 0.
    /// </summary>
    public void OrderParameters(string Direction)
    {
      if (parameterPanel != null && selectedDatabase != null)
      {
        // Try to retrieve the Group ID
        string deviceOrGroupID = "";
        string[] directionParams = Direction.Split(',');
        int virtDeviceID = 0;
        if (directionParams.Length > 2)
        {
          deviceOrGroupID = directionParams[0];
          Direction = directionParams[1];
          Int32.TryParse(directionParams[2], out virtDeviceID);
        }
        // With the plain form the group id stays empty, and that empty id is what is passed to
        // GetDeviceParams.
        List<Parameter> params_to_order = selectedDatabase.GetDeviceParams(deviceOrGroupID);


        if (params_to_order != null)
        {
          // Every parameter of the group is marked selected before the direction is checked, even
          // if the code is not V, H or B.
          foreach (Parameter pm in params_to_order)
          {
            pm.Selected = true;
          }
          // Each direction runs its own AlignParameters code and is followed by code 4, with the
          // start point placed at the panel's top or bottom edge.
          if (Direction == "V")
          {
            parameterPlacing.startX = parameterPanel.Left + (virtDeviceID * 219);
            parameterPlacing.startY = parameterPanel.Top;
            parameterPlacing.AlignParameters(6);
            parameterPlacing.AlignParameters(4);
          }
          if (Direction == "H")
          {
            parameterPlacing.startX = parameterPanel.Left;
            parameterPlacing.startY = parameterPanel.Top + parameterPanel.Height;
            parameterPlacing.AlignParameters(5);
            parameterPlacing.AlignParameters(4);
          }
          if (Direction == "B")
          {
            parameterPlacing.startX = parameterPanel.Left + (virtDeviceID * 219);
            parameterPlacing.startY = parameterPanel.Top + parameterPanel.Height;
            parameterPlacing.AlignParameters(7);
            parameterPlacing.AlignParameters(4);
          }
        }
      }
    }

    private void RemoveGraphics(Parameter pm)
    {
      // Nothing is removed unless the parameter itself has ShowGraphics set.
      if (pm != null && pm.ShowGraphics == true)
      {
        foreach (ParameterItem pi in parameterControls.ParameterItemList)
        {
          RemoveGraphic(pm, pi);
        }
      }
    }

    private void RemoveGraphic(Parameter pm, ParameterItem pi)
    {
      if (pm != null && pi != null)
      {
        // Looks up the component with enum index 0, takes its control off the skin panel and
        // clears the reference so ShowParamGraphic can create it again.
        ParameterComponent newCmpt = pm.FindParameterComponent(pi.Id, 0);
        if (newCmpt != null && newCmpt.ParameterComponentControl != null)
        {
          skinPanel.Controls.Remove(newCmpt.ParameterComponentControl);
          newCmpt.ParameterComponentControl = null;
        }
      }
    }

    private void ShowParamGraphic(Diagnose.Parameter mbp, ParameterItem pi)
    {
      if (mbp != null && pi != null)
      {
        ParameterComponent cmpt = mbp.FindParameterComponent(pi.Id, mbp.EnumIndex);
        if (cmpt != null)
        {
          // The scale and script path are refreshed even when the component already has a control.
          cmpt.XRes = hRes;
          cmpt.YRes = vRes;
          if (selectedDatabase != null)
            cmpt.ScriptFilePath = selectedDatabase.ScriptFilePath;
          // A control is created only when none exists and the parameter's EnumIndex equals the
          // component's, so other enum variants get no graphic here.
          if (cmpt.ParameterComponentControl == null && mbp.EnumIndex == cmpt.EnumIndex)
          {
            UserControl cu = pi.Ucontrol(mbp);
            // The opcode "ALREVEXOK" gets the OK image as background, and any other opcode gets
            // the logo; a missing image leaves the background unchanged.
            if (mbp.OpCode == "ALREVEXOK")
            {
              if (okImage != null)
              {
                cu.BackgroundImageLayout = ImageLayout.None;
                cu.BackgroundImage = okImage;
              }
            }
            else
            {
              if (logo != null)
              {
                cu.BackgroundImageLayout = ImageLayout.None;
                cu.BackgroundImage = logo;
              }
            }
            cmpt.ParameterComponentControl = cu;
            // The width comes from the component's ControlSize, and the height is whatever
            // Ucontrol produced.
            cu.Width = cmpt.ControlSize;
            if (skinPanel != null)
              skinPanel.Controls.Add(cu);
            if (dataBaseControl != null && dataBaseControl.InitialSettings.Expertmode)
              ControlMover.Init(cu, true, true);

            mbp.ExpertMode = mbp.ExpertMode;
          }
        }
      }
    }


    private void ShowParamGraphics(Diagnose.Parameter mbp, bool dontCheckParamControl = false)
    {
      // Needs the global showGraphics flag, and dontCheckParamControl bypasses only the
      // per-parameter ShowGraphics flag.
      if (mbp != null && (mbp.ShowGraphics == true || dontCheckParamControl) && showGraphics)
      {
        // Add the graphicParameters
        foreach (ParameterItem pi in parameterControls.ParameterItemList)
        {
          ShowParamGraphic(mbp, pi);
        }
      }
    }

    public void RemoveDeviceParameters(string Device, bool Ingoing = true)
    {
      if (selectedDatabase != null)
      {
        // The DIAGNOSE and LUA branches always remove from parameterPanel. Parameters stay in the
        // coupled list, and only their controls and graphics are dropped.
        if (Device == "DIAGNOSE")
        {

          List<Parameter> lpm = selectedDatabase.GetDeviceParams(Device);
          if (lpm != null)
          {
            foreach (Diagnose.Parameter mbp in lpm)
            {
              RemoveGraphics(mbp);
              if (mbp.Parametercontrol != null)
              {
                parameterPanel.Controls.Remove(mbp.Parametercontrol);
                mbp.Parametercontrol = null;
              }
            }
          }
        }
        else if (Device == "LUA")
        {
          List<Parameter> lpm = selectedDatabase.GetLuaParams();
          if (lpm != null)
          {
            foreach (Diagnose.Parameter mbp in lpm)
            {
              RemoveGraphics(mbp);
              if (mbp.Parametercontrol != null)
              {
                parameterPanel.Controls.Remove(mbp.Parametercontrol);
                mbp.Parametercontrol = null;
              }
            }
          }
        }
        else
        {
          List<Parameter> lpm = selectedDatabase.GetDeviceParams(Device);
          if (lpm != null)
          {
            foreach (Diagnose.Parameter mbp in lpm)
            {
              RemoveGraphics(mbp);
              if (mbp.Parametercontrol != null)
              {
                // Only the "SPN" group removes from the SPN panel; every other group uses the
                // parameter panel.
                if (Device == "SPN" && spnParameterPanel != null)
                  spnParameterPanel.Controls.Remove(mbp.Parametercontrol);
                else
                  parameterPanel.Controls.Remove(mbp.Parametercontrol);
                mbp.Parametercontrol = null;
              }
            }
          }
        }
      }
    }

    public void RemoveParameter(Diagnose.Parameter pm, string id = "")
    {
      if (pm != null)
      {
        // An empty id acts on every ParameterItem, while a given id acts on that one item. If the
        // lookup finds none, RemoveGraphic does nothing.
        if (string.IsNullOrEmpty(id))
          RemoveGraphics(pm);
        else
        {
          ParameterItem pi = parameterControls.GetParameterItemById(id);

          RemoveGraphic(pm, pi);
        }
      }
    }

    public void ShowParameter(Diagnose.Parameter pm, string id = "")
    {
      if (pm != null)
      {
        // Passes true so graphics appear even when the parameter's own ShowGraphics flag is off,
        // as long as the global flag is on.
        if (string.IsNullOrEmpty(id))
          ShowParamGraphics(pm, true);
        else
        {
          ParameterItem pi = parameterControls.GetParameterItemById(id);

          ShowParamGraphic(pm, pi);
        }
      }
    }

    public Diagnose.Parameter GetParameterByOpcode(string opcode)
    {
      // Returns the first coupled parameter with that opcode, or null when none matches; a
      // database must already be selected.
      return selectedDatabase.CoupledParameterList.Find(pm => pm.OpCode == opcode);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        // The two placing helpers belong to this component and are disposed with it.
        if (parameterPlacing != null)
          parameterPlacing.Dispose();
        if (controlPlacing != null)
          controlPlacing.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Both constructors call this before subscribing to ChangeSkinColor, so the colour dialog
    /// exists, starts at white and offers only solid colours.
    /// </summary>
    private void InitializeComponent()
    {
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.colorDialog.Color = System.Drawing.Color.White;
      this.colorDialog.SolidColorOnly = true;
    }
  }
}
