using System;
using System.Windows.Forms;

namespace ActionExample
{
	using Action.Controls;

	/// <summary>
	/// A button and a menu item attached to one Action through an ActionListProvider
	/// </summary>
	public class ExampleForm : Form
	{
		private ActionListProvider provider = new ActionListProvider();
		private Action saveAction = new Action();
		private Button button = new Button();
		private MenuStrip menu = new MenuStrip();
		private ToolStripMenuItem menuItem = new ToolStripMenuItem();
		private Label label = new Label();
		private int executed;

		/// <summary>
		/// Builds the form; with selfTest the form clicks both items, changes the action, prints what it sees and closes
		/// </summary>
		/// <param name="selfTest">True to run by itself</param>
		public ExampleForm(bool selfTest)
		{	menu.Items.Add(menuItem);
			button.SetBounds(20, 40, 120, 30);
			label.SetBounds(20, 80, 250, 20);
			Controls.Add(button);
			Controls.Add(label);
			Controls.Add(menu);
			MainMenuStrip = menu;
			Text = "Action example";

			provider.Actions.Add(saveAction);
			saveAction.Text = "Save";
			saveAction.ShortcutKeys = Keys.Control | Keys.S;
			saveAction.Execute += new EventHandler(OnSave);
			provider.SetAction(button, saveAction);
			provider.SetAction(menuItem, saveAction);

			if(selfTest) Shown += new EventHandler(OnSelfTest);
		}

		/// <summary>
		/// Execute of the action: runs for the button, the menu item and Ctrl+S alike
		/// </summary>
		private void OnSave(object sender, EventArgs e)
		{	executed++;
			label.Text = "Execute ran " + executed + " time(s)";
		}

		/// <summary>
		/// Clicks both items, changes Text and Enabled of the action, prints the items' state and closes
		/// </summary>
		private void OnSelfTest(object sender, EventArgs e)
		{	button.PerformClick();
			Console.WriteLine("button click: executed " + executed);
			menuItem.PerformClick();
			Console.WriteLine("menu click: executed " + executed);
			saveAction.Text = "Store";
			saveAction.Enabled = false;
			Console.WriteLine("button: '" + button.Text + "' enabled " + button.Enabled);
			Console.WriteLine("menu item: '" + menuItem.Text + "' enabled " + menuItem.Enabled);
			bool ok = executed == 2 && button.Text == "Store" && menuItem.Text == "Store" && !button.Enabled && !menuItem.Enabled;
			Console.WriteLine(ok ? "OK" : "FAILED");
			Environment.ExitCode = ok ? 0 : 1;
			Close();
		}

		/// <summary>
		/// Starts the example; "--selftest" makes it run by itself and exit
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{	Application.EnableVisualStyles();
			Application.Run(new ExampleForm(Array.IndexOf(args, "--selftest") >= 0));
		}
	}
}
