using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Action.Controls
{
	/// <summary>
	/// Owns the Actions and attaches them to controls and menu items.
	/// Gives each control and toolstrip item an "Action" property; changing the action changes all attached items,
	/// clicking any of them runs the action's Execute.
	/// </summary>
	[ProvideProperty("Action", typeof(Component))]
	public class ActionListProvider : Component, IExtenderProvider
	{
		/// <summary>
		/// The actions owned by the provider
		/// </summary>
		private ActionCollection actions;
		/// <summary>
		/// The imagelist handed to the actions
		/// </summary>
		private ImageList imageList;
		/// <summary>
		/// Every attached control or toolstrip item with the action it is attached to
		/// </summary>
		private Dictionary<Component, Action> targets = new Dictionary<Component, Action>();
		/// <summary>
		/// Shows the tooltiptext on attached controls. Toolstrip items show their own.
		/// </summary>
		private ToolTip toolTip = new ToolTip();

		/// <summary>
		/// Empty constructor
		/// </summary>
		public ActionListProvider() : base()
		{	actions = new ActionCollection(this);
		}

		/// <summary>
		/// Constructor used by the designer
		/// </summary>
		/// <param name="container">The container of the form's components</param>
		public ActionListProvider(IContainer container) : this()
		{	container.Add(this);
		}

		/// <summary>
		/// Gets the actions of the provider
		/// </summary>
		[Category("Action")]
		[Description("The actions of the provider")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(ActionCollectionEditor), typeof(UITypeEditor))]
		public ActionCollection Actions
		{	get{ return actions; }
		}

		/// <summary>
		/// Gets or sets the Imagelist the actions take their images from
		/// </summary>
		[Category("Action")]
		[DefaultValue(null)]
		public ImageList Imagelist
		{	get{ return imageList; }
			set
			{	// Actions that had no list, or the previous one, get the new list
				foreach(Action action in actions)
				{	if(action.Imagelist == null || action.Imagelist == imageList) action.Imagelist = value;
				}
				imageList = value;
			}
		}

		/// <summary>
		/// Determines which objects get the "Action" property
		/// </summary>
		/// <param name="extendee">The object</param>
		/// <returns>True for controls, except forms, and toolstrip items</returns>
		public bool CanExtend(object extendee)
		{	return (extendee is Control && !(extendee is Form)) || extendee is ToolStripItem;
		}

		/// <summary>
		/// Gets the Action the control or toolstrip item is attached to
		/// </summary>
		/// <param name="target">The control or toolstrip item</param>
		/// <returns>The action, or null</returns>
		[Category("Action")]
		[DefaultValue(null)]
		[Description("The action the item is attached to")]
		public Action GetAction(Component target)
		{	Action action;
			targets.TryGetValue(target, out action);
			return action;
		}

		/// <summary>
		/// Attaches the control or toolstrip item to the Action and gives it the action's properties
		/// </summary>
		/// <param name="target">The control or toolstrip item</param>
		/// <param name="action">The action, or null to detach the item</param>
		public void SetAction(Component target, Action action)
		{	Action old = GetAction(target);
			if(old == action) return;
			if(old != null)
			{	targets.Remove(target);
				HookClick(target, false);
			}
			if(action != null)
			{	targets[target] = action;
				UpdateText(action);
				UpdateEnabled(action);
				UpdateVisible(action);
				UpdateImage(action);
				UpdateImageAlign(action);
				UpdateToolTip(action);
				UpdateshortcutKeys(action);
				UpdateBackgroundColor(action);
				UpdateForeColor(action);
				AddExecuteTarget(action);
			}
		}

		/// <summary>
		/// Detaches all items attached to the Action
		/// </summary>
		/// <param name="action">The action</param>
		internal void RemoveTargets(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	SetAction(target, null);
			}
		}

		/// <summary>
		/// Gets the items attached to the Action
		/// </summary>
		/// <param name="action">The action</param>
		/// <returns>A copy of the list of items</returns>
		private List<Component> TargetsOf(Action action)
		{	List<Component> list = new List<Component>();
			foreach(KeyValuePair<Component, Action> pair in targets)
			{	if(pair.Value == action) list.Add(pair.Key);
			}
			return list;
		}

		/// <summary>
		/// Hooks the Click of the items attached to the Action to the action's Execute handlers
		/// </summary>
		/// <param name="action">The action</param>
		internal void AddExecuteTarget(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	// Unhooking first keeps every item hooked once, however often this is called
				HookClick(target, false);
				if(action.ExecuteHandlers != null) HookClick(target, true);
			}
		}

		/// <summary>
		/// Hooks or unhooks the Click of a control or toolstrip item
		/// </summary>
		/// <param name="target">The control or toolstrip item</param>
		/// <param name="hook">True to hook, false to unhook</param>
		private void HookClick(Component target, bool hook)
		{	Control control = target as Control;
			ToolStripItem item = target as ToolStripItem;
			if(control != null)
			{	if(hook) control.Click += new EventHandler(OnTargetClick);
				else control.Click -= new EventHandler(OnTargetClick);
			}
			else if(item != null)
			{	if(hook) item.Click += new EventHandler(OnTargetClick);
				else item.Click -= new EventHandler(OnTargetClick);
			}
		}

		/// <summary>
		/// Runs the Execute of the Action the clicked item is attached to
		/// </summary>
		/// <param name="sender">The clicked control or toolstrip item</param>
		/// <param name="e">Eventdata</param>
		private void OnTargetClick(object sender, EventArgs e)
		{	Action action = GetAction((Component)sender);
			if(action != null && action.ExecuteHandlers != null) action.ExecuteHandlers(action, e);
		}

		/// <summary>
		/// Sets the backgroundcolor of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateBackgroundColor(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	Control control = target as Control;
				ToolStripItem item = target as ToolStripItem;
				// Only a changed colour is set: setting the same colour on a button drops its visual style
				if(control != null && control.BackColor != action.Backgroundcolor) control.BackColor = action.Backgroundcolor;
				if(item != null && item.BackColor != action.Backgroundcolor) item.BackColor = action.Backgroundcolor;
			}
		}

		/// <summary>
		/// Sets the fontcolor of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateForeColor(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	Control control = target as Control;
				ToolStripItem item = target as ToolStripItem;
				if(control != null && control.ForeColor != action.ForeColor) control.ForeColor = action.ForeColor;
				if(item != null && item.ForeColor != action.ForeColor) item.ForeColor = action.ForeColor;
			}
		}

		/// <summary>
		/// Sets the enabledstate of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateEnabled(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is Control) ((Control)target).Enabled = action.Enabled;
				else ((ToolStripItem)target).Enabled = action.Enabled;
			}
		}

		/// <summary>
		/// Sets the text of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateText(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is Control) ((Control)target).Text = action.Text;
				else ((ToolStripItem)target).Text = action.Text;
			}
		}

		/// <summary>
		/// Sets the visiblestate of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateVisible(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is Control) ((Control)target).Visible = action.Visible;
				else ((ToolStripItem)target).Visible = action.Visible;
			}
		}

		/// <summary>
		/// Sets the image of the Action on its buttons, labels and toolstrip items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateImage(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is ButtonBase) ((ButtonBase)target).Image = action.Image;
				else if(target is Label) ((Label)target).Image = action.Image;
				else if(target is ToolStripItem) ((ToolStripItem)target).Image = action.Image;
			}
		}

		/// <summary>
		/// Sets the image alignment of the Action on its buttons, labels and toolstrip items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateImageAlign(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is ButtonBase) ((ButtonBase)target).ImageAlign = action.ImageAlign;
				else if(target is Label) ((Label)target).ImageAlign = action.ImageAlign;
				else if(target is ToolStripItem) ((ToolStripItem)target).ImageAlign = action.ImageAlign;
			}
		}

		/// <summary>
		/// Sets the tooltiptext of the Action on its items
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateToolTip(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is Control) toolTip.SetToolTip((Control)target, action.ToolTipText);
				else ((ToolStripItem)target).ToolTipText = action.ToolTipText;
			}
		}

		/// <summary>
		/// Registers the shortcutkeys of the Action on its menu items, whose Click then runs Execute
		/// </summary>
		/// <param name="action">The action</param>
		internal void UpdateshortcutKeys(Action action)
		{	foreach(Component target in TargetsOf(action))
			{	if(target is ToolStripMenuItem) ((ToolStripMenuItem)target).ShortcutKeys = action.ShortcutKeys;
			}
		}

		/// <summary>
		/// Disposes the tooltip
		/// </summary>
		/// <param name="disposing">True when called from Dispose</param>
		protected override void Dispose(bool disposing)
		{	if(disposing) toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
