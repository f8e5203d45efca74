using System.Collections;

namespace Action.Controls
{
	/// <summary>
	/// The collection of Actions owned by an ActionListProvider, edited by the ActionCollectionEditor
	/// </summary>
	public class ActionCollection : CollectionBase
	{
		/// <summary>
		/// Reference to the actionsprovider who owns the collection
		/// </summary>
		internal ActionListProvider Provider;

		/// <summary>
		/// Custom constructor
		/// </summary>
		/// <param name="provider">The actionsprovider who owns the collection</param>
		public ActionCollection(ActionListProvider provider)
		{	Provider = provider;
		}

		/// <summary>
		/// Gets the Action at the index
		/// </summary>
		public Action this[int index]
		{	get{ return (Action)List[index]; }
		}

		/// <summary>
		/// Adds an Action to the provider
		/// </summary>
		/// <param name="action">The action to add</param>
		/// <returns>The index of the added action</returns>
		public int Add(Action action)
		{	return List.Add(action);
		}

		/// <summary>
		/// Removes an Action from the provider
		/// </summary>
		/// <param name="action">The action to remove</param>
		public void Remove(Action action)
		{	List.Remove(action);
		}

		/// <summary>
		/// Refuses an Action the list already holds
		/// </summary>
		/// <param name="index">Where the action is inserted</param>
		/// <param name="value">The action</param>
		protected override void OnInsert(int index, object value)
		{	if(List.Contains(value)) throw new ActionAlreadyExistsException();
		}

		/// <summary>
		/// Hands the provider and its imagelist to the added Action
		/// </summary>
		/// <param name="index">Where the action was inserted</param>
		/// <param name="value">The action</param>
		protected override void OnInsertComplete(int index, object value)
		{	Action action = (Action)value;
			action.Provider = Provider;
			if(action.Imagelist == null) action.Imagelist = Provider.Imagelist;
		}

		/// <summary>
		/// Detaches the removed Action from the provider and its targets
		/// </summary>
		/// <param name="index">Where the action was</param>
		/// <param name="value">The action</param>
		protected override void OnRemoveComplete(int index, object value)
		{	Action action = (Action)value;
			Provider.RemoveTargets(action);
			action.Provider = null;
		}
	}
}
