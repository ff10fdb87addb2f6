using System;
using System.Windows.Forms;
using System.Drawing;

namespace CustomControls
{
	public class ShadeListView : ListView
	{
    /// <summary>
    /// A new ListView Control the .NET ListView isn't set up to dig down
    /// into the ListItem and ListSubItems collections very easily.  If it's
    /// shading rows you want then this control needs shading rows as they're
    /// added.
    /// 
    /// Starting with the Add and AddRange methods and proceeding up the 
    /// hierarchy of collections we added support for getting a delegate fired
    /// when an item is added - although the ListViewItemCollection from 
    /// System.Windows gets it's Add() method called from the public accessor
    /// Add() method, the ListViewItemCollection Indexer does not, and neither 
    /// does the ListViewSubItemCollection Add(), Indexer or Insert().
    ///
    /// Attempted to get some support for removing items as well.
    /// </summary>

    #region Delegate & Event Declarations
    public delegate void ListViewItemDelegate(ListViewItem item);
		public event ListViewItemDelegate ItemAdded;

		public delegate void ListViewItemRangeDelegate(ListViewItem[] item);
		public event ListViewItemRangeDelegate ItemRangeAdded;

		public delegate void ListViewRemoveDelegate(ListViewItem item);
		public event ListViewRemoveDelegate ItemRemoved;

		public delegate void ListViewRemoveAtDelegate(int index, ListViewItem item);
		public event ListViewRemoveAtDelegate ItemRemovedAt;
    #endregion

    /// <summary>
    /// This field hides the inherited Items property, so code holding the control as a plain
    /// ListView reaches the base collection and raises none of these events.
    /// </summary>
    public ListViewItemCollectionNewEvent Items;

    #region Constructor
    public ShadeListView()
		{
			//Create a new collection of items that raises our events
			Items = new ListViewItemCollectionNewEvent(this);
		}
		#endregion

    #region Interval Variables & Property
    Color shadeColor = Color.FromArgb(240, 240, 240);

    public Color ShadeColor
    {
      get { return shadeColor; }
      // Setting the colour does not repaint anything; it applies at the next PaintShade call.
      set { shadeColor = value; }
    }
    #endregion

    #region Row Shading Method
    public void PaintShade()
    {
      //Have to use a counter we Items don't contain a reference to their index
      int index = 0;
      // No row repaints while the colours change; EndUpdate repaints the list once.
      BeginUpdate();

      foreach (ListViewItem lvItem in Items)
      {
        // Rows at positions 1, 3, 5 and so on take the shade; rows at even positions keep whatever
        // BackColor they already have.
        if (index++ % 2 == 1)
        {
          lvItem.BackColor = shadeColor;
          // Lets the subitems share the row's shaded background.
          lvItem.UseItemStyleForSubItems = true;
        }
      }
      EndUpdate();
    }
    #endregion

    #region Internal Events

    private void AddedItem(ListViewItem lvi)
		{
			if (ItemAdded != null)
				ItemAdded(lvi);
		}

		private void AddedItemRange(ListViewItem[] lvi)
		{
			if (ItemRangeAdded != null)
				ItemRangeAdded(lvi);
		}

		/// <summary>
		/// When an item is removed...
		/// </summary>
		/// <param name="lvi">The ListViewItem removed</param>
		private void RemovedItem(ListViewItem lvi)
		{
			if (ItemRemoved != null)
				ItemRemoved(lvi);
		}

		/// <summary>
		/// When an item is removed at a specified index...
		/// </summary>
		/// <param name="index">The index of the ListView item</param>
		/// <param name="item">The ListViewItem removed</param>
		private void RemovedItem(int index, ListViewItem item)
		{
			if (ItemRemovedAt != null)
				ItemRemovedAt(index, item);
		}
		#endregion

    #region A Better Item Collection
    /// <summary>
    /// These members hide the base methods rather than override them, so the events fire only when
    /// calls go through a reference of this type.
    /// </summary>
    public class ListViewItemCollectionNewEvent : ListView.ListViewItemCollection
		{
			/// <summary>
			/// Enables us to use the parent on the Add event
			/// </summary>
			ListView parent;

			/// <summary>
			/// The owner must be a ShadeListView, because every add or remove casts parent to it to
			/// raise the events.
			/// </summary>
			public ListViewItemCollectionNewEvent(ListView owner) : base(owner) 
			{
				parent = owner;
			}

			/// <summary>
			/// Adds a ListViewItem to the list and raises ItemAdded
			/// </summary>
			/// <param name="Lvi">A ListViewItem to add to the list</param>
			public void Add(ListViewItem Lvi) 
			{
				//Must call this method
				base.Add(Lvi);

				//Using our own constructs
				((ShadeListView)parent).AddedItem(Lvi);
			}
			
			/// <summary>
			/// Adds several ListViewItems to the list and raises ItemRangeAdded
			/// </summary>
			/// <param name="Lvi">The ListViewItems to add to the list</param>
			public void AddRange(ListViewItem[] Lvi) 
			{
				//Must call this method
				base.AddRange(Lvi);

				//Using our own constructs
				((ShadeListView)parent).AddedItemRange(Lvi);
			}

			/// <summary>
			/// The event fires after the base removal, so handlers see the list without the item.
			/// </summary>
			public void Remove(ListViewItem Lvi)
			{
				//Must call this method
				base.Remove(Lvi);

				//Using our own constructs
				((ShadeListView)parent).RemovedItem(Lvi);
			}

			/// <summary>
			/// Handlers receive the index the item held before it was removed.
			/// </summary>
			public void RemoveAt(int index)
			{
				//Need to do this first or the mapping of index to item is lost.
				ListViewItem item = this[index];

				//Must call this method
				base.RemoveAt(index);

				//Using our own constructs
				((ShadeListView)parent).RemovedItem(index, item);
			}
		}
		#endregion
	}
}
