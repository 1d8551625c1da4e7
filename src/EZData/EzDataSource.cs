namespace EZData
{
	/// <summary>
	/// Represents a command that can be invoked.
	/// </summary>
	public delegate void Command
	();

	/// <summary>
	/// Represents a binding that will provide self resolution for context changes.
	/// </summary>
	public interface IBinding
	{
		/// <summary>
		/// Provides self resolution, usually executed on both context change or after initialization.
		/// </summary>
		void OnContextChange();
		
		/// <summary>
		/// List of context paths this binding is "touching", used for resolving context changes on related properties.
		/// </summary>
		System.Collections.Generic.IList<string> ReferencedPaths { get; }
		
	}

	/// <summary>
	/// Represents a method that can be informed when an item has been added to an observable collection.
	/// </summary>
	public delegate void ItemInsertDelegate
	(int position, Context insertedItem);

	/// <summary>
	/// Represents a method that can be informed when an item has been removed from an observable collection.
	/// </summary>
	public delegate void ItemRemoveDelegate
	(int position);

	/// <summary>
	/// Represents a method that can be informed when the items have been cleared from an observable collection
	/// (Not all collections support this).
	/// </summary>
	public delegate void ItemsClearDelegate
	();

	/// <summary>
	/// Represents a method that can be informed when the items have been reordered.
	/// </summary>
	public delegate void ItemsReorderDelegate
	(int oldPosition, int newPosition);

	/// <summary>
	/// Represents a method that is called to provide property change notifications.
	/// </summary>
	public delegate void NotifyPropertyChanged
	();

	/// <summary>
	/// Represents a selection change notifier that tells whether or an internal selected flag for an element has changed.
	/// </summary>
	public delegate void SelectionChangeDelegate();

	/// <summary>
	/// Takes no arguments, like NotifyPropertyChanged and SelectionChangeDelegate, so a handler
	/// learns only that the variable context changed and must read the new context itself.
	/// </summary>
	public delegate void VariableContextChangeDelegate();
}
