/*
 * Orders ListView rows by comparing sub-item text over a list of signed one-based column numbers,
 * where the sign sets the direction. ListViewBottomItem rows sort after other rows. Empty cells
 * compare as plain strings, and the comparer stored at the column's index decides the rest.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace InitDatabase
{
	internal class ListViewSorter : IComparer
	{
		int [] sortColumns;
		ArrayList	comparers;
	    public ListViewSorter(ArrayList sortColumns, ArrayList comparers)
	    {
	            // Every element of sortColumns must be an Int32, or ToArray throws.
	            this.sortColumns = (int []) sortColumns.ToArray (typeof (Int32));
	        this.comparers = comparers;
	    }
        public int Compare(Object lhs, Object rhs)
        {
            ListViewItem left  = lhs as System.Windows.Forms.ListViewItem;
            ListViewItem right = rhs as System.Windows.Forms.ListViewItem;
            if(lhs is ListViewBottomItem)
            	return 1;
			if(rhs is ListViewBottomItem)
				return -1;
            if ((left == null) || (right == null))
                return 0;
            
            ListViewItem.ListViewSubItemCollection leftSubItem = left.SubItems;
            ListViewItem.ListViewSubItemCollection rightSubItem = right.SubItems;
            
            foreach (int sortColumn in sortColumns) 
            {
            	// For example, column -3 reads sub-item 2 and negates its result, giving
            	// descending order.
            	int  index = Math.Abs (sortColumn) - 1;
                string leftKey = (leftSubItem.Count > index) ? leftSubItem [index].Text : String.Empty;
                string rightKey = (rightSubItem.Count > index) ? rightSubItem [index].Text : String.Empty;
				int res = 0;
				// An empty cell bypasses the column comparer, so it ranks before any nonempty text
				// before the sign is applied.
				if( (leftKey.Length==0)  || (rightKey.Length == 0) )
				 	res = leftKey.CompareTo (rightKey);
				else
					res = ((IListViewSorter)comparers[index]).Compare(leftKey,rightKey);

	           	if (res != 0) 
            		return res * Math.Sign (sortColumn);
            }
            // The rows tie on every listed column, or no columns were given.
            return 0;
        }
	}
}
