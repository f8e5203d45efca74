/*
 * A WinForms user control that shows the items of a parameter's list as a tree and lets the user
 * search, select, open, add, import, export and delete them. init must be called with a Parameter
 * before most actions work: it loads the icons, subscribes to the parameter's events and to its
 * list's events. The ModeChange handler builds the popup menu and picks which context menu and
 * buttons are shown. updateTree rebuilds the nodes from the list's level-0 objects and then
 * re-selects SelectedPdb. The fields selectedNode, CurrentRootNode, SelectedPdb and
 * lastSelectedIcon are shared by the selection, search and rebuild paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Drawing.Drawing2D;
using Base;
using Diagnose;
using XmlSerialiser;

namespace ParameterControls
{
  public class ParameterTree : UserControl
  {
    /// <summary>
    /// Fixed identity of this control; it becomes the Tag, is passed to the parameter and popup
    /// menu, and is matched against ParameterComponent.ControlId so that only this control's
    /// component settings are applied.
    /// </summary>
    public readonly IdBase Id = new IdBase(new Guid("1FFDF19E-981D-49CC-928C-5E7DAED2F834"));
    Parameter _parameter = null;
    bool showBackground = false;
    bool expertMode = false;
    int oldWidth = 0;
    int oldHeight = 0;
    /// <summary>
    /// Size taken from the component by UpdateParam; init copies these into Width and Height, and a
    /// value of 0 is raised to 50 by the Resize clamp.
    /// </summary>
    int width = 0;
    int height = 0;
    /// <summary>
    /// Set when the cached background bitmap must be rebuilt on the next OnPaintBackground.
    /// </summary>
    bool requiresRedraw = false;
    bool ShowPreview = false;
    bool filterDate = false;
    bool defaultCollapse = false;
    Image backgroundImg = null;
    Image logo = null;
    Rectangle rectImg;
    /// <summary>
    /// Tree node currently selected; set by BeforeSelect, AfterSelect, the re-select search and by
    /// add/import, and cleared when the list raises ListUpdate.
    /// </summary>
    PdTreeNode selectedNode = null;
    /// <summary>
    /// List item to find and re-select after the tree is rebuilt or after the list saves its
    /// selected item.
    /// </summary>
    PDBase SelectedPdb = null;
    public ParameterComponent pc = null;
    /// <summary>
    /// Level-0 node above the current selection or search hit; the add command copies fields from
    /// its item into new children.
    /// </summary>
    TreeNode CurrentRootNode = null;
    ParameterPopupMenu pmMenu = null;
    bool selectedRootItemVisible = false;

    private IContainer components = null;
    private TreeView treeView1;
    private TextBox txtResult;
    private Button btnSearch;
    private RadioButton rBCollapseAll;
    private RadioButton rBExpandAll;
    private OpenFileDialog openFileDialog1;
    private Button btnSelect;
    private Button btnUpdate;
    private Button btnExport;
    private Button btnImport;
    private Button btnAdd;
    private CheckBox chckBxFilter;

    public event EventHandler SelectedIndexChanged;

    public event EventHandler OpenItem;

    protected void OnIndexChanged(Object Item, EventArgs e)
    {
      if (SelectedIndexChanged != null)
      {
        SelectedIndexChanged(Item, e);
      }
    }

    protected void OnOpenItem(Object Item, EventArgs e)
    {
      if (OpenItem != null)
      {
        OpenItem(Item, e);
      }
    }

    public ContextMenu contextMenu = new ContextMenu();
    public MenuItem mItmOpen = new MenuItem("Open");
    public MenuItem mItmExport = new MenuItem("Export");
    public MenuItem mItmImport = new MenuItem("Import");
    ImageList ImageList1;
    Color dialColor = Color.Transparent;
    /// <summary>
    /// Color.Transparent has white RGB, so forcing alpha 255 gives an opaque white brush until
    /// DailColor is set.
    /// </summary>
    Brush backGroundBrush = new SolidBrush(Color.FromArgb(0xff, Color.Transparent));
    /// <summary>
    /// Icon index the selected node had before it was marked with the selection icon 3, so it can
    /// be put back when selection moves.
    /// </summary>
    int lastSelectedIcon = 0;
    Color rimColor = Color.SlateGray;
    Brush RimColorBrush = new SolidBrush(Color.FromArgb(100, Color.SlateGray));
    Color fontColor = Color.Black;
    private DateTime selectedDate = DateTime.Now;
    public int LijstCount = 0;
    public int PageCount = 0;

    public ParameterTree()
    {
      InitializeComponent();

      contextMenu.MenuItems.Clear();
      contextMenu.MenuItems.Add(mItmOpen);
      contextMenu.MenuItems.Add(mItmExport);
      contextMenu.MenuItems.Add(mItmImport);
      mItmOpen.Click += new EventHandler(MItmOpen_Click);
      mItmExport.Click += new EventHandler(MItmExport_Click);
      mItmImport.Click += new EventHandler(MItmImport_Click);

      InitControl();
    }

    public ParameterTree(Parameter pm)
    {
      InitializeComponent();

      contextMenu.MenuItems.Clear();
      contextMenu.MenuItems.Add(mItmOpen);
      contextMenu.MenuItems.Add(mItmExport);
      contextMenu.MenuItems.Add(mItmImport);
      mItmOpen.Click += new EventHandler(MItmOpen_Click);
      mItmExport.Click += new EventHandler(MItmExport_Click);
      mItmImport.Click += new EventHandler(MItmImport_Click);

      InitControl();
      init(pm);
    }

    /// <summary>
    /// The set image is kept as logo and never handed to the base control, and the getter always
    /// returns null, so the base class never paints a background image itself.
    /// </summary>
    public override Image BackgroundImage
    {
      set
      {
        logo = value;
        base.BackgroundImage = null;
        requiresRedraw = true;
        this.Invalidate();
      }
      get
      {
        return null;
      }

    }

    [Category("Scale")]
    [Description("Digital scale color")]
    public Color DailColor
    {
      get { return dialColor; }
      set
      {
        // The brush is rebuilt only on a real change; the old one is disposed first so each colour
        // change doesn't leak a GDI brush.
        if (dialColor != value)
        {
          dialColor = value;
          if (backGroundBrush != null) { backGroundBrush.Dispose(); }
          backGroundBrush = new SolidBrush(Color.FromArgb(255, dialColor));
          this.Invalidate();
        }
      }
    }

    [Category("Scale")]
    [Description("Rimcolor")]
    public Color RimColor
    {
      get { return rimColor; }
      set
      {
        rimColor = value;

        if (RimColorBrush != null) { RimColorBrush.Dispose(); }
        RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));

        requiresRedraw = true;
        this.Invalidate();
      }
    }

    [Category("Item selection")]
    [System.ComponentModel.DefaultValue(false)]
    [Description("Determines if selected root item should only be visible.")]
    public bool SelectedRootItemOnlyVisible
    {
      get { return selectedRootItemVisible; }
      set
      {
        selectedRootItemVisible = value;
      }
    }

    [Category("Item selection")]
    [System.ComponentModel.DefaultValue(false)]
    [Description("Filters the subitems on the default date or the date in the list parameter")]
    public bool FilterDate
    {
      get { return filterDate; }
      set { filterDate = value; }
    }

    [Category("collapse all")]
    [System.ComponentModel.DefaultValue(false)]
    [Description("Collapse the subitems if true")]
    public bool DefaultCollapse
    {
      get { return defaultCollapse; }
      set { defaultCollapse = value; }
    }

    [Category("Item selection")]
    [Description("Selects only the items on this date.")]
    public DateTime SelectedDate
    {
       // Setting the date rebuilds the tree at run time; updateTree writes the field directly, so
       // it does not re-enter this setter.
       get { return this.selectedDate; }
      set { 
              this.selectedDate = value;
              if (!this.DesignMode) { updateTree(); }
          }
    }

    /// <summary>
    /// Does nothing on null. Otherwise it reads the resource folder next to the assembly, sets the
    /// collapse mode from the parameter, wires events and applies the stored size.
    /// </summary>
    public void init(Parameter SelectedParameter)
    {
      if (SelectedParameter != null)
      {
        string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
        // Windows gives "file:\C:\...", mono "file:/...": only the scheme and Windows' separator go.
        path = path.Remove(0, path.StartsWith("file:\\") ? 6 : 5) + "\\Resources\\".Replace('\\', Path.DirectorySeparatorChar);

        // The order of images fixes the indices used throughout the control: 0 for plain roots, 1
        // for added or deeper nodes, 3 for the selected or re-found node, 4 for a search hit.
        ImageList1 = new ImageList();
        ImageList1.Images.Add(Image.FromFile(path + "action.bmp"));
        ImageList1.Images.Add(Image.FromFile(path + "copy.png"));
        ImageList1.Images.Add(Image.FromFile(path + "cut.png"));
        ImageList1.Images.Add(Image.FromFile(path + "add.bmp"));
        ImageList1.Images.Add(Image.FromFile(path + "spyGlass.png"));
        this.treeView1.ImageList = ImageList1;

        _parameter = SelectedParameter;
        DefaultCollapse = _parameter.Collapse;

        // Checking a radio button raises its CheckedChanged handler, which also writes
        // DefaultCollapse and expands or collapses the tree.
        if (DefaultCollapse)
        {
          this.rBCollapseAll.Checked = true;
        }
        else
        {
          this.rBExpandAll.Checked = true;
        }

        // Handlers are attached before UpdateParameterComponent is called, so any
        // ParameterComponentChange it raises already reaches this control.
        _parameter.ModeChange += new EventHandler(_parameter_ModeChange);
        _parameter.ParameterComponentChange += new EventHandler(_parameter_ParameterComponentChange);
        _parameter.UpdateParameterComponent(Id.strId);

        this.Width = this.width;
        this.Height = this.height;

        _parameter.ChangeTrue += new EventHandler(_parameter_ChangeTrue);

        // Only a normal-type list unit with a list gets the list's save and update events; the
        // same three-part test guards addRoot and the mode-change rebuild.
        if ((_parameter.idUnit == "list") && (_parameter.ParameterList != null) && (_parameter.TypeList == ListType.Normal))
        {
          _parameter.ParameterList.SaveSelectedItem += new EventHandler(ParameterList_SaveSelectedItem);
          _parameter.ParameterList.ListUpdate += new EventHandler(ParameterList_ListUpdate);
        }
      }
    }

    void _parameter_ModeChange(object sender, EventArgs e)
    {
      // The new expert-mode flag arrives as the sender, a boxed bool.
      expertMode = (bool)sender;

      // The popup menu and its handlers are created only once, on the first call.
      if (pmMenu == null)
      {
        pmMenu = new ParameterPopupMenu(_parameter, Id.strId);
        pmMenu.mItmAdd.Click += new EventHandler(mItmAdd_Click);
        pmMenu.mItmEdit.Click += new EventHandler(mItmEdit_Click);
        pmMenu.mItmSelect.Click += new EventHandler(mItmSelect_Click);
        pmMenu.mItmAddRoot.Click += new EventHandler(mItmAddRoot_Click);
        pmMenu.mItmExport.Click += new EventHandler(mItmExport_Click);
        pmMenu.mItmImport.Click += new System.EventHandler(this.mItmImport_Click);
        pmMenu.mItmReset.Click += new System.EventHandler(this.mItmReset_Click);
      }

      // Otherwise control falls through and installs the basic Open/Export/Import menu.
      if (expertMode || this._parameter.ShowMenuInList)
      {
        this.ContextMenu = pmMenu.PmMenu;

        // The tree is rebuilt only for a normal list unit; the buttons below are shown in both
        // cases.
        if ((_parameter.idUnit == "list") && (_parameter.ParameterList != null) && (_parameter.TypeList == ListType.Normal))
        {
          updateTree();
        }
        btnSelect.Visible = true;
        btnExport.Visible = true;
        btnImport.Visible = true;
        return;
      }

      this.ContextMenu = this.contextMenu;
      btnSelect.Visible = false;
      btnExport.Visible= false;
      btnImport.Visible= false;
    }

    void MItmImport_Click(object sender, EventArgs e)
    {
        import();
    }
    
    void MItmExport_Click(object sender, EventArgs e)
    {
        export();
    }

    void MItmOpen_Click(object sender, EventArgs e)
    {
        open();
    }

    /// <summary>
    /// Puts back the default icons everywhere: 0 for level-0 nodes, 1 for any deeper node. Only
    /// ImageIndex changes, not SelectedImageIndex.
    /// </summary>
    private void resetTree()
    {
      TreeNodeCollection tnc = this.treeView1.Nodes;
      resetTreeRecursive(tnc);
    }
    
    private void mItmReset_Click(object sender, System.EventArgs e)
    {
      resetTree();
    }

    private void mItmImport_Click(object sender, System.EventArgs e)
    {
      import();
    }

    /// <summary>
    /// Uses pmMenu, which exists only after the first ModeChange, to show the edit form for the
    /// selected item.
    /// </summary>
    private void open()
    {
      if ((selectedNode != null) && (_parameter != null) && (_parameter.RootNode != null))
      {
          PDBase pdNode = selectedNode.PdNode;
          pmMenu.CreateEditForm(pdNode, this.backgroundImg, true, "9", "Times new roman");
      }
    }

    private void import()
    {
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps the XmlDocument from fetching external entities or DTDs referenced
        // by the chosen file.
        doc.XmlResolver = null;
        doc.Load(openFileDialog1.FileName);

        XmlObjectSerializer xmldes = new XmlObjectSerializer();

        // The result is cast to PDBase; only an object reporting Saved is added as a new level-0
        // node, stored in the list and made the selected item.
        PDBase imPdb = (PDBase)xmldes.Deserialize(doc, false, _parameter.ParameterList, true);

        if (imPdb.Saved)
        {
          PdTreeNode tr = new PdTreeNode(imPdb, false, null);
          tr.ImageIndex = 0;
          tr.SelectedImageIndex = 0;
          this.treeView1.Nodes.Add(tr);
          _parameter.ParameterList.AddAndSave(imPdb);
          _parameter.ParameterList.SelectedItem = imPdb;
          selectedNode = tr;
          this.treeView1.SelectedNode = tr;
        }
      }

    }

    /// <summary>
    /// Needs a selected node with an item; the item's info text is the suggested file name.
    /// </summary>
    private void export()
    {
      if ((selectedNode != null) && (selectedNode.PdNode != null))
      {
        SaveFileDialog myDialog = new SaveFileDialog();

        myDialog.FileName = @selectedNode.PdNode.info;
        myDialog.Filter = @"xml files (*.xml)|*.xml|Csv files (*.csv)|*.csv";
        myDialog.FilterIndex = 1;
        myDialog.RestoreDirectory = true;

        if ((myDialog.ShowDialog() == DialogResult.OK) &&
               (!string.IsNullOrEmpty(myDialog.FileName)))
        {
          int typeFile = myDialog.FilterIndex;
          // Only the XML filter (index 1) writes a file, using the serializer's document for the
          // selected item; any other index falls to default.
          switch (typeFile)
          {
            case 1:
              XmlObjectSerializer serializer = new XmlObjectSerializer();
              XmlDocument doc = serializer.SerializePdb(selectedNode.PdNode, null, true);
              StreamWriter writer = new StreamWriter(@myDialog.FileName);
              doc.Save(writer);
              writer.Close();
              break;
            default:
              break;
          }
        }
      }
    }

    /// <summary>
    /// Creates a new root item first and then lets the edit form confirm it; on cancel the item is
    /// taken back out of pdBaseList so the list holds no unconfirmed root.
    /// </summary>
    private void addRoot()
    {
      if ((this._parameter.idUnit == "list") && (_parameter.ParameterList != null) && (_parameter.TypeList == ListType.Normal))
      {
        var createdNode = this._parameter.AddNewRoot();

        // The previously selected node gets back its saved icon before the new node takes the
        // selection.
        if (selectedNode != null)
        {
          selectedNode.ImageIndex = lastSelectedIcon;
          selectedNode.SelectedImageIndex = lastSelectedIcon;
        }

        if (pmMenu.CreateEditForm(createdNode, this.backgroundImg, false, "9", "Times new roman"))
        {
          PdTreeNode node = new PdTreeNode(createdNode, false, null);
          node.ImageIndex = 1;
          node.SelectedImageIndex = 1;
          this.treeView1.Nodes.Add(node);
          _parameter.ParameterList.SelectedItem = createdNode;
          selectedNode = node;
          this.treeView1.SelectedNode = node;
        }
        else
        {
          this._parameter.ParameterList.pdBaseList.Remove(createdNode);
        }
      }
    }

    void mItmExport_Click(object sender, EventArgs e)
    {
        export();
    }

    void mItmAddRoot_Click(object sender, EventArgs e)
    {
      addRoot();
    }

    void ParameterList_ListUpdate(object sender, EventArgs e)
    {
      this.selectedNode = null;
      updateTree();
    }

    /// <summary>
    /// Rebuilds all nodes from the list. First it keeps the current node's item in SelectedPdb so
    /// findPdbInTree can select it again; in root-only mode with a RootNode set this is cleared, so
    /// no re-selection happens.
    /// </summary>
    private void updateTree()
    {
      if ((selectedNode != null) && (selectedNode.PdNode != null))
      {
        SelectedPdb = selectedNode.PdNode;
      }

      if ((_parameter != null) && (_parameter.ParameterList != null))
      {
        if (this.selectedRootItemVisible || this._parameter.ShowRootnodeOnly)
        {
            if (_parameter.RootNode != null)
            {
                SelectedPdb = null;
            }
        }
        
        this.btnAdd.Visible = false;
        this.chckBxFilter.Visible = false;
        
        this.treeView1.Nodes.Clear();

        // In root-only mode just the level-0 object whose id equals RootNode's id gets a node,
        // stamped with the parameter's timestamp; otherwise every level-0 object gets a plain
        // node.
        foreach (var root in _parameter.ParameterList.FindObjectsByTreelevel(0))
        {
          if (((this.selectedRootItemVisible) || (this._parameter.ShowRootnodeOnly)) && (_parameter.RootNode != null))
          {
            if (root.Id.strId == _parameter.RootNode.Id.strId)
            {
                selectedDate = this._parameter.Timestamp;
                root.BaseTimestamp = selectedDate;
                
                ListField filterfield = null;
                
                // With the filter box checked, the first filter field flagged Filter is used and
                // its property name becomes the box's caption; with none flagged filterfield stays
                // null.
                if (chckBxFilter.Checked)
                {
                    foreach (ListField fl in this._parameter.GetFilterFields())
                    {
                        if (fl.Filter) 
                        { 
                            filterfield = fl;  
                            this.chckBxFilter.Text = fl.PropName; 
                            break;
                        }
                    }
                }
                              
                PdTreeNode node;
                
                if (this._parameter.DateFilter) 
                {   node = new PdTreeNode(root, true, filterfield); }
                else
                {   node = new PdTreeNode(root, false, filterfield); }

                this.treeView1.Nodes.Add(node);
            }
          }
          else
          {
            PdTreeNode node = new PdTreeNode(root, false, null);
            this.treeView1.Nodes.Add(node);
          }
        }

        // Fresh nodes carry no selection mark, so the remembered icon is reset to 0.
        lastSelectedIcon = 0;

        findPdbInTree();
      }

      // Expanding or collapsing runs even when no parameter is set, on whatever nodes the tree
      // holds.
      if (DefaultCollapse)
      {
          collapseAll();
      }
      else
      {
          expandAll();
      }

    }

    void mItmSelect_Click(object sender, EventArgs e)
    {
      if (selectedNode != null)
      {
        // The list's selected item is set only when a root item is known, so a selection made
        // before any AfterSelect is ignored.
        if ((_parameter != null) && (_parameter.RootNode != null)) { _parameter.ParameterList.SelectedItem = selectedNode.PdNode; }
      }
    }

    /// <summary>
    /// Does nothing unless SelectedPdb is set; after the search marks the match, the root of the
    /// tree's selected node is recorded and its detail list prepared.
    /// </summary>
    private void findPdbInTree()
    {
      if (SelectedPdb != null)
      {
        TreeNodeCollection tnc = this.treeView1.Nodes;
        findPdbInTreeRecursive(tnc);
        if (this.treeView1.SelectedNode is PdTreeNode) { FindRootNode((PdTreeNode)this.treeView1.SelectedNode); }
      }
    }

    /// <summary>
    /// The list raises this with the saved item as sender; any other sender is ignored.
    /// </summary>
    void ParameterList_SaveSelectedItem(object sender, EventArgs e)
    {
      if (sender is PDBase)
      {
        SelectedPdb = sender as PDBase;
        findPdbInTree();
      }
    }

    /// <summary>
    /// Raises OpenItem with the item before the edit form is shown, so listeners see the item
    /// first.
    /// </summary>
    void mItmEdit_Click(object sender, EventArgs e)
    {
      if (selectedNode != null)
      {
        PDBase pdNode = selectedNode.PdNode;
        OnOpenItem(pdNode, e);
        pmMenu.CreateEditForm(pdNode, this.backgroundImg, true, "9", "Times new roman");
      }
    }

    void mItmAdd_Click(object sender, EventArgs e)
    {
      if (selectedNode != null)
      {
        // The child is created one level below the selected item; if a root node is known its
        // clone fields are copied onto the child before the name dialog opens.
        PDBase newChild = selectedNode.PdNode.NewSubDetail(selectedNode.PdNode.TreeLevel + 1);
        
        if ((this.CurrentRootNode != null) && (((PdTreeNode)this.CurrentRootNode).PdNode != null))
        {
            CloneFields(((PdTreeNode)this.CurrentRootNode).PdNode, newChild);
        }
        
        if (ShowMyDialogBox())
        {
          // The name typed in the dialog is set both before and after Save.
          newChild.info = this.txtResult.Text;
          newChild.Save();
          newChild.info = this.txtResult.Text;

          PdTreeNode node = new PdTreeNode(newChild, false, null);

          node.ImageIndex = 1;
          node.SelectedImageIndex = 1;
          // The new node hangs under the selected node, with icon 1, and becomes the selection in
          // both the tree and the list.
          this.selectedNode.Nodes.Add(node);
          this._parameter.ParameterList.pdBaseList.Add(newChild);
          this._parameter.ParameterList.SelectedItem = newChild;
          this.selectedNode = node;
          this.treeView1.SelectedNode = node;
        }
      }
    }

    private void CloneFields(PDBase root, PDBase pdb)
    {
      foreach (ListField field in _parameter.GetCloneFields())
      {
          field.CloneFieldValue(root, pdb);
      }
    }

    /// <summary>
    /// Returns true only when the dialog closes with OK; the entered text is handed back through
    /// txtResult, which mItmAdd_Click then reads.
    /// </summary>
    public bool ShowMyDialogBox()
    {
      bool result = false;

      Form2 testDialog = new Form2();

      // Show testDialog as a modal dialog and determine if DialogResult = OK.
      if (testDialog.ShowDialog(this) == DialogResult.OK)
      {
        // Read the contents of testDialog's TextBox.
        txtResult.Text = testDialog.textBox1.Text;
        result = true;
      }
      testDialog.Dispose();

      return result;
    }


    private void resetTreeRecursive(TreeNodeCollection tnc)
    {
      if (tnc != null)
      {
        for (int i = 0; i < tnc.Count; i++)
        {
          if (tnc[i].Level == 0)
          {
            tnc[i].ImageIndex = 0;
          }
          else
          {
            tnc[i].ImageIndex = 1;
          }

          resetTreeRecursive(tnc[i].Nodes);
        }
      }
    }

    /// <summary>
    /// Walks every node depth first. CurrentRootNode follows the last level-0 node passed, so each
    /// hit expands the root it lies under. Matching is case-sensitive and substring-based:
    /// searching "ab" marks a node named "Cab" with icon 4.
    /// </summary>
    private void findInTreeRecursive(TreeNodeCollection tnc)
    {
      if (tnc != null)
      {
        for (int i = 0; i < tnc.Count; i++)
        {
          if (tnc[i].Level == 0)
          {
            this.CurrentRootNode = tnc[i];
          }

          if (tnc[i].Text.Contains(this.txtResult.Text))
          {
            (tnc[i] as PdTreeNode).ImageIndex = 4;
            this.CurrentRootNode.ExpandAll();
          }

          findInTreeRecursive(tnc[i].Nodes);
        }
      }
    }

    /// <summary>
    /// Same walk as the text search but matches by item id. Each match gets the item's info as
    /// text, icon 3, becomes the selection and has its root expanded; the walk goes on after a
    /// match, so with duplicate ids the last one stays selected.
    /// </summary>
    private void findPdbInTreeRecursive(TreeNodeCollection tnc)
    {
      if (tnc != null)
      {
        for (int i = 0; i < tnc.Count; i++)
        {
          if (tnc[i].Level == 0)
          {
            this.CurrentRootNode = tnc[i];
          }

          if ((tnc[i] as PdTreeNode).PdNode.Id.strId == SelectedPdb.Id.strId)
          {
            ((PdTreeNode)tnc[i]).Text = ((PdTreeNode)tnc[i]).PdNode.info;
            selectedNode = (PdTreeNode)tnc[i];
            this.treeView1.SelectedNode = selectedNode;
            (tnc[i] as PdTreeNode).ImageIndex = 3;
            this.CurrentRootNode.ExpandAll();
          }

          findPdbInTreeRecursive(tnc[i].Nodes);
        }
      }
    }

    void _parameter_ChangeTrue(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Called from both constructors after InitializeComponent; the styles let the control paint a
    /// transparent, double-buffered background itself.
    /// </summary>
    private void InitControl()
    {
      this.Tag = Id;
      this.ResizeRedraw = true;
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      this.BackColor = Color.Transparent;
      this.Resize += new EventHandler(ParameterTree_Resize);
    }

    /// <summary>
    /// Keeps the control between 50 and 500 pixels wide and 50 and 850 high; a width of 600 becomes
    /// 500. Setting Width inside the handler raises Resize again, and that second pass finds the
    /// size in range.
    /// </summary>
    void ParameterTree_Resize(object sender, EventArgs e)
    {
      if (this.Width > 500) { this.Width = 500; }
      if (this.Width < 50) { this.Width = 50; }

      if (this.Height > 850) { this.Height = 850; }
      if (this.Height < 50) { this.Height = 50; }

      if (oldWidth != this.Width)
      {
        oldWidth = this.Width;
      }

      if (oldHeight != this.Height)
      {
        oldHeight = this.Height;
      }
      requiresRedraw = true;
    }


    void _parameter_ParameterComponentChange(object sender, EventArgs e)
    {
      ParameterComponent updatedPc = sender as ParameterComponent;
      // Only a component whose ControlId is this control's Id is taken and applied.
      if ((updatedPc != null) && (updatedPc.ControlId == Id.strId))
      {
        pc = updatedPc;
        UpdateParam(pc);
      }
    }

    /// <summary>
    /// Copies size, position, rim colour and display flags from the component; the size only
    /// reaches the control when init next applies width and height. The position is stored the same
    /// way in ParameterTree_MouseUp, so the values round-trip.
    /// </summary>
    private void UpdateParam(ParameterComponent pc)
    {
      if (pc != null)
      {
        width = pc.ControlSize;
        height = pc.ControlHeight;
        this.Top = pc.X;
        this.Left = pc.Y;
        this.BackColor = Color.Transparent;
        RimColor = pc.ControlRimColor;
        if (RimColorBrush != null) { RimColorBrush.Dispose(); }
        RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
        showBackground = pc.ControlDefaultScale;
        fontColor = pc.ControlScaleNumbersColor;
        ShowPreview = pc.ControlShowdigits;
        this.Invalidate();
      }
    }


    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // F1 and F2 open the keyword index of two help files; returning true consumes the key so the
      // base class does not process it.
      if (keyData == Keys.F1)
      {
        HelpNavigator helpNavigator = HelpNavigator.KeywordIndex;
        Help.ShowHelp(this, "Belravan.chm", helpNavigator, @"Treeview");
        return true;
      }
      if (keyData == Keys.F2)
      {
        HelpNavigator helpNavigator = HelpNavigator.KeywordIndex;
        Help.ShowHelp(this, "AlrevexComponents.chm", helpNavigator, @"Informatie");
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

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
    /// Draws the background from a cached bitmap that is rebuilt when missing or when
    /// requiresRedraw is set, then copied onto the control.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);

      if ((backgroundImg == null) || (requiresRedraw))
      {
        if (backgroundImg != null) { backgroundImg.Dispose(); }
        backgroundImg = new Bitmap(this.Width, this.Height);
        Graphics g = Graphics.FromImage(backgroundImg);
        g.SmoothingMode = SmoothingMode.HighQuality;

        rectImg = new Rectangle(0, 0, this.Width, this.Height);

        if (backGroundBrush == null)
        {
          backGroundBrush = new SolidBrush(Color.FromArgb(120, dialColor));
        }

        g.FillRectangle(backGroundBrush, 0, 0, this.Width, this.Height);


        if (showBackground)
        {
          if (RimColorBrush == null)
          {
            RimColorBrush = new SolidBrush(Color.FromArgb(100, rimColor));
          }

          // The rim pen width comes from integer division before scaling: a width of 375 gives 375
          // / 5 = 75, times 0.03 = 2.25 pixels; a width of 50 gives 0.3.
          Pen himPen = new Pen(RimColorBrush, (float)(this.Width / 5 * .03));
          g.DrawRectangle(himPen, rectImg);
          himPen.Dispose();

          Pen mypen = new Pen(this.rimColor);
          g.DrawRectangle(mypen, rectImg);
          mypen.Dispose();
        }

        g.Dispose();
        requiresRedraw = true;
      }

      e.Graphics.DrawImage(backgroundImg, rectImg);

    }

    /// <summary>
    /// Only in expert mode and once a component is known: the component is fetched again by Id and
    /// takes the control's current position and size, and it is saved only when it has a backing
    /// object.
    /// </summary>
    private void ParameterTree_MouseUp(object sender, MouseEventArgs e)
    {
      if ((_parameter != null) && (pc != null) && (_parameter.ExpertMode))
      {
        pc = _parameter.FindParameterComponent(Id.strId, 0);
        pc.X = this.Top;
        pc.Y = this.Left;
        pc.ControlSize = this.Width;
        pc.ControlHeight = this.Height;
        if (pc.DmObject != null) { pc.Save(); }
      }
    }

    /// <summary>
    /// Runs after BeforeSelect has already marked the node; this finds its level-0 ancestor and
    /// makes that ancestor's item the parameter's RootNode.
    /// </summary>
    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if ((e.Node != null) && (e.Node is PdTreeNode))
      {
        selectedNode = (PdTreeNode)e.Node;
        if (selectedNode != null)
        {
          FindRootNode(selectedNode);
          selectedNode.PdNode.CurrentTreeNodeText = selectedNode.Text;
          if (CurrentRootNode != null)
          {
            _parameter.RootNode = ((PdTreeNode)CurrentRootNode).PdNode;
          }
        }
      }
      else
      {
        MessageBox.Show("No valid root objects...");
      }
    }

    /// <summary>
    /// Climbs parent links until level 0, stopping early if a parent is not a PdTreeNode; the
    /// root's item gets its detail list created on first use.
    /// </summary>
    private void FindRootNode(PdTreeNode selectedNode)
    {
      if (selectedNode.Level == 0)
      {
        this.CurrentRootNode = selectedNode;
        PDBase node = ((PdTreeNode)CurrentRootNode).PdNode;

        if ((node != null) && (node.DetailList == null)) { ((PdTreeNode)CurrentRootNode).PdNode.CreateDetailList(); }

      }
      else if ((selectedNode.Parent != null) && (selectedNode.Parent is PdTreeNode))
      {
        FindRootNode((PdTreeNode)selectedNode.Parent);
      }
    }

    private void findInTree()
    {
      TreeNodeCollection tnc = this.treeView1.Nodes;
      findInTreeRecursive(tnc);
      if (this.treeView1.SelectedNode is PdTreeNode) { FindRootNode((PdTreeNode)this.treeView1.SelectedNode); }
    }

    /// <summary>
    /// An empty search box does nothing. Icons are reset and all roots collapsed first, so after
    /// the search only roots that contain a hit are expanded.
    /// </summary>
    private void btnSearch_Click(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(this.txtResult.Text))
      {
        resetTree();
        collapseAll();
        findInTree();
      }
    }

    private void expandAll()
    {
      TreeNodeCollection tnc = this.treeView1.Nodes;

      for (int i = 0; i < tnc.Count; i++)
      {
        tnc[i].ExpandAll();
      }
    }

    private void collapseAll()
    {
      TreeNodeCollection tnc = this.treeView1.Nodes;

      for (int i = 0; i < tnc.Count; i++)
      {
        tnc[i].Collapse();
      }
    }

    /// <summary>
    /// Both radio handlers run on check and on uncheck, and either order leaves the same result:
    /// choosing Collapse all makes this one set DefaultCollapse to true as it unchecks.
    /// </summary>
    private void rBExpandAll_CheckedChanged(object sender, EventArgs e)
    {
      if (((RadioButton)sender).Checked && !this.DesignMode) { expandAll(); }
      DefaultCollapse = !((RadioButton)sender).Checked;
    }

    private void rBCollapseAll_CheckedChanged(object sender, EventArgs e)
    {
      if (((RadioButton)sender).Checked && !this.DesignMode) { collapseAll(); }
      DefaultCollapse = ((RadioButton)sender).Checked;
    }

    private void treeView1_DoubleClick(object sender, EventArgs e)
    {
      if (selectedNode != null)
      {
        // Opening by double-click needs expert mode or the parameter's DoubleClickInList; the
        // OpenItem event fires before the list selection changes.
        if (expertMode || ((_parameter != null) && _parameter.DoubleClickInList))
        {
          PDBase pdNode = selectedNode.PdNode;
          OnOpenItem(pdNode, e);

          _parameter.ParameterList.SelectedItem = selectedNode.PdNode;
        }
      }
    }

    private void treeView1_KeyDown(object sender, KeyEventArgs e)
    {
      // Only a node with no children can be deleted, after a Yes confirmation. A child item is
      // deleted and its node removed from its parent; a root item is also taken out of pdBaseList
      // first.
      if ((e.KeyCode == Keys.Delete) && (selectedNode != null) && (!selectedNode.hasChildNodes()))
      {
        var selectedPdb = selectedNode.PdNode;
        if (MessageBox.Show("Are you sure?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          if ((selectedNode.Parent != null) && (selectedNode.Parent is PdTreeNode))
          {
            selectedPdb.Delete();
            ((PdTreeNode)selectedNode.Parent).Nodes.Remove(selectedNode);
          }
          else
          {
            this._parameter.ParameterList.pdBaseList.Remove(selectedPdb);
            selectedPdb.Delete();
            this.treeView1.Nodes.Remove(selectedNode);
          }
        }
      }
    }

    private void btnSelect_Click(object sender, EventArgs e)
    {
      open();
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
      export();
    }

    private void btnImport_Click(object sender, EventArgs e)
    {
      import();
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      addRoot();
    }

    private void chckBxFilter_CheckedChanged(object sender, EventArgs e)
    {
      updateTree();
    }

    private void btnUpdate_Click(object sender, EventArgs e)
    {
      updateTree();
    }

    /// <summary>
    /// Gives the node being left its remembered icon back, remembers the new node's own icon and
    /// then shows icon 3 on it for as long as it stays selected.
    /// </summary>
    private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
      if (selectedNode != null)
      {
        selectedNode.ImageIndex = lastSelectedIcon;
        selectedNode.SelectedImageIndex = lastSelectedIcon;
      }

      if ((e.Node != null) && (e.Node is PdTreeNode))
      {
        selectedNode = (PdTreeNode)e.Node;

        if (selectedNode != null)
        {
          lastSelectedIcon = selectedNode.ImageIndex;
          selectedNode.ImageIndex = 3;
          selectedNode.SelectedImageIndex = 3;

        }
      }
    }

    /// <summary>
    /// The popup menu, cached bitmap and brushes are disposed inside the components check, together
    /// with components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();

        if (pmMenu != null) { pmMenu.Dispose(); }
        if (backgroundImg != null) { backgroundImg.Dispose(); }
        if (backGroundBrush != null) { backGroundBrush.Dispose(); }
        if (RimColorBrush != null) { RimColorBrush.Dispose(); }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the child controls. The placeholder "Root" node is cleared by the first updateTree.
    /// Update, Export, Import, Add and the filter box start hidden, and ModeChange later shows
    /// Select, Export and Import.
    /// </summary>
    private void InitializeComponent()
    {
      TreeNode rootTreeNode = new TreeNode("Root");
      this.treeView1 = new TreeView();
      this.txtResult = new TextBox();
      this.rBCollapseAll = new RadioButton();
      this.rBExpandAll = new RadioButton();
      this.btnSearch = new Button();
      this.openFileDialog1 = new OpenFileDialog();
      this.btnSelect = new Button();
      this.btnUpdate = new Button();
      this.btnExport = new Button();
      this.btnImport = new Button();
      this.btnAdd = new Button();
      this.chckBxFilter = new CheckBox();
      this.SuspendLayout();
      // 
      // treeView1
      // 
      this.treeView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.treeView1.Location = new Point(3, 70);
      this.treeView1.Name = "treeView1";
      rootTreeNode.Name = "Root";
      rootTreeNode.Text = "Root";
      this.treeView1.Nodes.AddRange(new TreeNode[] { rootTreeNode });
      this.treeView1.Size = new Size(369, 247);
      this.treeView1.TabIndex = 0;
      this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
      this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
      this.treeView1.DoubleClick += new EventHandler(this.treeView1_DoubleClick);
      this.treeView1.KeyDown += new KeyEventHandler(this.treeView1_KeyDown);
      // 
      // txtResult
      // 
      this.txtResult.Location = new Point(7, 7);
      this.txtResult.Name = "txtResult";
      this.txtResult.Size = new Size(149, 20);
      this.txtResult.TabIndex = 1;
      // 
      // rBCollapseAll
      // 
      this.rBCollapseAll.AutoSize = true;
      this.rBCollapseAll.Location = new Point(86, 33);
      this.rBCollapseAll.Name = "rBCollapseAll";
      this.rBCollapseAll.Size = new Size(78, 17);
      this.rBCollapseAll.TabIndex = 4;
      this.rBCollapseAll.TabStop = true;
      this.rBCollapseAll.Text = "Collapse all";
      this.rBCollapseAll.UseVisualStyleBackColor = true;
      this.rBCollapseAll.CheckedChanged += new EventHandler(this.rBCollapseAll_CheckedChanged);
      // 
      // rBExpandAll
      // 
      this.rBExpandAll.AutoSize = true;
      this.rBExpandAll.Location = new Point(9, 33);
      this.rBExpandAll.Name = "rBExpandAll";
      this.rBExpandAll.Size = new Size(74, 17);
      this.rBExpandAll.TabIndex = 3;
      this.rBExpandAll.TabStop = true;
      this.rBExpandAll.Text = "Expand all";
      this.rBExpandAll.UseVisualStyleBackColor = true;
      this.rBExpandAll.CheckedChanged += new EventHandler(this.rBExpandAll_CheckedChanged);
      // 
      // btnSearch
      // 
      this.btnSearch.Location = new Point(165, 7);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new Size(49, 27);
      this.btnSearch.TabIndex = 2;
      this.btnSearch.Text = "Search";
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.DefaultExt = "rtf";
      this.openFileDialog1.FileName = "openFileDialog1";
      this.openFileDialog1.Filter = "XML Files|*.xml";
      // 
      // btnSelect
      // 
      this.btnSelect.Location = new Point(215, 7);
      this.btnSelect.Name = "btnSelect";
      this.btnSelect.Size = new Size(45, 27);
      this.btnSelect.TabIndex = 5;
      this.btnSelect.Text = "Open";
      this.btnSelect.UseVisualStyleBackColor = true;
      this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
      // 
      // btnUpdate
      // 
      this.btnUpdate.Location = new Point(165, 37);
      this.btnUpdate.Name = "btnUpdate";
      this.btnUpdate.Size = new Size(53, 27);
      this.btnUpdate.TabIndex = 6;
      this.btnUpdate.Text = "Update";
      this.btnUpdate.UseVisualStyleBackColor = true;
      this.btnUpdate.Visible = false;
      this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
      // 
      // btnExport
      // 
      this.btnExport.Location = new Point(263, 7);
      this.btnExport.Name = "btnExport";
      this.btnExport.Size = new Size(45, 27);
      this.btnExport.TabIndex = 7;
      this.btnExport.Text = "Export";
      this.btnExport.UseVisualStyleBackColor = true;
      this.btnExport.Visible = false;
      this.btnExport.Click += new EventHandler(this.btnExport_Click);
      // 
      // btnImport
      // 
      this.btnImport.Location = new Point(312, 7);
      this.btnImport.Name = "btnImport";
      this.btnImport.Size = new Size(45, 27);
      this.btnImport.TabIndex = 8;
      this.btnImport.Text = "Import";
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Visible = false;
      this.btnImport.Click += new EventHandler(this.btnImport_Click);
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new Point(312, 37);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new Size(45, 27);
      this.btnAdd.TabIndex = 9;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Visible = false;
      this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
      // 
      // chckBxFilter
      // 
      this.chckBxFilter.AutoSize = true;
      this.chckBxFilter.Location = new Point(224, 43);
      this.chckBxFilter.Name = "chckBxFilter";
      this.chckBxFilter.Size = new Size(48, 17);
      this.chckBxFilter.TabIndex = 10;
      this.chckBxFilter.Text = "Filter";
      this.chckBxFilter.UseVisualStyleBackColor = true;
      this.chckBxFilter.Visible = false;
      this.chckBxFilter.CheckedChanged += new EventHandler(this.chckBxFilter_CheckedChanged);
      // 
      // ParameterTree
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.chckBxFilter);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.btnImport);
      this.Controls.Add(this.btnExport);
      this.Controls.Add(this.btnUpdate);
      this.Controls.Add(this.btnSelect);
      this.Controls.Add(this.rBExpandAll);
      this.Controls.Add(this.rBCollapseAll);
      this.Controls.Add(this.txtResult);
      this.Controls.Add(this.treeView1);
      this.Controls.Add(this.btnSearch);
      this.Name = "ParameterTree";
      this.Size = new Size(375, 327);
      this.MouseUp += new MouseEventHandler(this.ParameterTree_MouseUp);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
