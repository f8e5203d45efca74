/*
 * Checks that an ActionListProvider keeps a button and a menu item bound to one Action. A change
 * to the action's text or enabled state shows on both controls, and a click on either control
 * raises Execute.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Programmer.Tests
{
	using Action.Controls;

	public class ActionControlsTests
	{
		private readonly ActionListProvider provider = new ActionListProvider();
		private readonly Action action = new Action();
		private readonly Button button = new Button();
		private readonly ToolStripMenuItem menuItem = new ToolStripMenuItem();

		/// <summary>
		/// xUnit builds a new instance for every test, so each test starts with a fresh action
		/// bound to both controls and with no Execute handlers.
		/// </summary>
		public ActionControlsTests()
		{	provider.Actions.Add(action);
			provider.SetAction(button, action);
			provider.SetAction(menuItem, action);
		}

		[Fact]
		public void AttachedItemsFollowTextAndEnabled()
		{	action.Text = "Save";
			action.Enabled = false;
			Assert.Equal(new[] { "Save", "Save" }, new[] { button.Text, menuItem.Text });
			Assert.False(button.Enabled || menuItem.Enabled);
			action.Enabled = true;
			Assert.True(button.Enabled && menuItem.Enabled);
		}

		[Fact]
		public void ClickOnEitherItemRaisesExecuteOnce()
		{	int executed = 0;
			action.Execute += (s, e) => executed++;
			button.PerformClick();
			Assert.Equal(1, executed);
			menuItem.PerformClick();
			Assert.Equal(2, executed);
		}

		[Fact]
		public void AddingTheSameActionTwiceThrows()
		{	Assert.Throws<ActionAlreadyExistsException>(() => provider.Actions.Add(action));
		}
	}
}
