using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Action.Controls
{
	#region Other Types

  /// <summary>
  /// Defines the possibilities of changing autoedit from codefile instead of directly from the properties
  /// </summary>
  public enum fuzzy { Set_true, Set_false, Unchanged }

	/// <summary>
	/// Exception thrown when adding a preexisting Action to the Action list
	/// </summary>
	public class ActionAlreadyExistsException : ArgumentException
	{
		/// <summary>
		/// Empty constructor
		/// </summary>
		public ActionAlreadyExistsException() : base() {}
	}

	/// <summary>
	/// Custom collection editor for adding Actions
	/// </summary>
	internal class ActionCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		/// <summary>
		/// Custom constructor for the collection editor
		/// </summary>
		/// <param name="type">The type of collection that should be edited</param>
		public ActionCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// Adds the ActionListProvider to the new Action on creation
		/// </summary>
		/// <param name="editValue">The collection object</param>
		/// <param name="value">The value of the new objects</param>
		protected override object SetItems(object editValue, object[] value)
		{
			// The editor is only meant for ActionCollection. Any other collection type throws
			// InvalidCastException here.
			ActionCollection collection = (ActionCollection)editValue;
			object result = base.SetItems(editValue, value);

			// Runs after base.SetItems so the collection already holds the new items. Each one
			// then gets the collection's provider, so later property changes reach the attached
			// buttons and menu items.
			foreach( object o in value)
			{	((Action)o).Provider = collection.Provider;
			}

			// Return what the base editor produced, because the designer keeps that object as the
			// edited value.
			return result;
		}
	}

	#endregion

	/// <summary>
	/// An action you can attach buttons or menu items to.
	/// The actions enables opportunitys to write more configurable applications.
	/// </summary>
  [DefaultEvent("Execute")]
  [ToolboxItem(false)]
	public class Action : Component
	{
		/// <summary>
		/// Reference to the actionsprovider who owns it
		/// </summary>
		internal ActionListProvider Provider;

    /// <summary>
    /// These starting values match the DefaultValue attributes on the properties, so the designer
    /// only writes out values that differ from them.
    /// </summary>
    private bool enabled = true;
    private string text = "";
    private Image image;
    private string toolTipText = "";
    private bool visible = true;
    private Keys shortcutKeys = Keys.None;
    private bool skinOnly;
    /// <summary>
    /// The colours default to the system control colours. Their properties declare no DefaultValue.
    /// </summary>
    private Color backGroundColor = SystemColors.Control;
    private Color foreColor = SystemColors.ControlText;
    private ImageList imageList;
    private ContentAlignment imageAlign = ContentAlignment.MiddleCenter;
    private bool propertiesFixed = true;
    private FlatStyle buttonFlatStyle = FlatStyle.Standard;
    /// <summary>
    /// -1 means no image from the list has been chosen.
    /// </summary>
    private int selected_image_index = -1;

		/// <summary>
		/// The EventHandlerlist the executetarget is attached to
		/// </summary>
		internal EventHandler ExecuteHandlers;

		/// <summary>
		/// Empty constructor
		/// </summary>
		public Action() : base()
		{	Disposed += new EventHandler(OnDisposed);
			if(Provider != null)
			{	imageList = Provider.Imagelist;
			}
		}

		/// <summary>
		/// Occurs when actionobject is disposed
		/// </summary>
		/// <param name="sender">The actionobject</param>
		/// <param name="e">Eventdata</param>
		private void OnDisposed(object sender, EventArgs e)
		{	if(Provider != null) Provider.Actions.Remove(this);
		}

    /// <summary>
    /// Determines if properties maybe changed by provider
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines if properties maybe changed by provider")]
    [Category("Action")]
    public bool PropertiesFixed
    {
      get { return propertiesFixed; }
      // This only stores the flag. No code in this class reads it.
      set { propertiesFixed = value; }
    }

    /// <summary>
    /// Gets or sets the Imagelist that the SelectedImageIndex belongs to
    /// </summary>
    [Category("Action")]
    [DefaultValue(null)]
    [Localizable(true)]
    public ImageList Imagelist
    {
      get { return imageList; }
      set 
			{	imageList = value;
        // The index is only applied when it falls inside the new list. With a negative index, for
        // example the default -1, or one past the end, such as 5 when the list holds 3 images, the
        // current image stays unchanged.
        if( imageList != null && selected_image_index >= 0 && selected_image_index < imageList.Images.Count )
        {	image = imageList.Images[selected_image_index];
          // This updates the stored image directly and not through the Image property, so the
          // provider is notified explicitly here.
          if(Provider != null) Provider.UpdateImage(this);
        }
      }
    }

    /// <summary>
    /// Gets or sets the image shown on labels and checkboxes
    /// </summary>
    [Category("Action")]
    [DefaultValue(-1)]
    [RelatedImageList("imageList")]
    [TypeConverter(typeof(ImageIndexConverter))]
    [RefreshProperties(RefreshProperties.Repaint)]
    [Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [Localizable(true)]
    public int SelectedImageIndex
    {
      get { return selected_image_index; }
      set
      {
        // Negative values are ignored, so this setter cannot return the index to -1. The image has
        // to be replaced through Image instead.
        if( value >= 0 )
        {	selected_image_index = value;
          // Without an image list the index is only stored. It is applied later when Imagelist is
          // assigned.
          if(imageList != null) 
					{	image = imageList.Images[selected_image_index];
            if(Provider != null) Provider.UpdateImage(this);
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets if the Action should be usable for more than looks in order to prevent bugs
    /// </summary>
    [DefaultValue(false)]
    [Description("Determines if action is only used for looks")]
    [Category("Action")]
    public bool SkinOnly
    {
      get{ return skinOnly; } 
      // This only stores the flag. No code in this class reads it.
      set{ skinOnly = value; }
    }

		/// <summary>
		/// Gets or sets the backgroundcolor
		/// </summary>
    [Category("Action")]
		[Description("Background color")]
    public Color Backgroundcolor
    {
      get{ return backGroundColor; }
      set
      {	backGroundColor = value;
				if(Provider != null) Provider.UpdateBackgroundColor(this);
			}
		}

    /// <summary>
    /// Gets or sets the fontcolor
    /// </summary>
    [Category("Action")]
    [Description("Font color")]
    public Color ForeColor
    {
      get { return foreColor; }
      set
      {	foreColor = value;
				if (Provider != null) Provider.UpdateForeColor(this);
			}
    }

    /// <summary>
    /// Get or sets enabledstates of all buttons attached to the action
    /// </summary>
    [Category("Action")]
    [DefaultValue(true)]
    public bool Enabled
    {
      get { return enabled; }
      set
      {	enabled = value;
        // Every setter stores its value first and then asks the provider to push it to the
        // attached items. With no provider the value is only kept until one is set.
        if(Provider != null) Provider.UpdateEnabled(this);
			}
    }

    /// <summary>
    /// Gets or sets the texts shown on all buttons attached to the action
    /// </summary>
    [Category("Action")]
    public string Text
    {
      get { return text; }
      set
      {	text = value;
				if(Provider != null) Provider.UpdateText(this);
			}
    }

    /// <summary>
    /// Gets or sets the image shown on buttons or labels attached
    /// </summary>
    [Category("Action")]
    [DefaultValue(null)]
    [Localizable(true)]
    public Image Image
    {
      get{ return image; }
      set
      {	image = value;
        // The provider copies this image to all attached items. A null image is passed on as it
        // is.
        if(Provider != null) Provider.UpdateImage(this);
      }
	  }

    /// <summary>
    /// Gets or sets where the image shuld be shown on buttons or labels attached
    /// </summary>
    [DefaultValue(ContentAlignment.MiddleCenter)]
    [Category("Action")]
    public ContentAlignment ImageAlign
    {
      get{ return imageAlign; }
      set
      {	imageAlign = value;
        if(Provider != null) Provider.UpdateImageAlign(this);
      }
    }

    /// <summary>
    /// Gets or sets the tooltiptext shown when focus is over the buttons attached
    /// </summary>
    [Category("Action")]
    public string ToolTipText
    {
      get{ return toolTipText; }
      set
      {	toolTipText = value;
				if(Provider != null) Provider.UpdateToolTip(this);
			}
    }

    /// <summary>
    /// Gets or sets the shortcutkeys pressed for running execute
    /// </summary>
    [DefaultValue(Keys.None)]
    [Localizable(true)]
    [Category("Action")]
    public Keys ShortcutKeys
    {
      get{ return shortcutKeys; }
      set
      {	shortcutKeys = value;
				// The provider re-registers the keys on the attached items, which lets the
				// shortcut run Execute.
				if(Provider != null) Provider.UpdateshortcutKeys(this);
			}
    }

    /// <summary>
    /// Gets or sets the visiblestate of all buttons attached to the action
    /// </summary>
    [DefaultValue(true)]
    [Category("Action")]
    public bool Visible
    {
      get { return visible; }
      set
      {	visible = value;
				if (Provider != null) Provider.UpdateVisible(this);
			}
    }

		/// <summary>
		/// Event fired when any actiontarget is invoked
		/// </summary>
		public event EventHandler Execute
		{	add{ ExecuteHandlers += value;
				// The provider is told on every subscription, so it can hook the attached targets
				// up to this action's handlers.
				if(Provider != null) Provider.AddExecuteTarget(this);
			}
			remove
			{	ExecuteHandlers -= value;
				if(Provider != null) Provider.AddExecuteTarget(this);
			}
		}
	}
}
