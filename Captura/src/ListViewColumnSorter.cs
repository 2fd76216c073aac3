using System;
using System.Windows.Forms;
using System.Collections;

namespace Captura
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		/// <summary>
		/// Specifies the column to be sorted
		/// </summary>
		private int ColumnToSort;
		/// <summary>
		/// Specifies the order in which to sort (i.e. 'Ascending').
		/// </summary>
		private SortOrder OrderOfSort;
		/// <summary>
		/// Case insensitive comparer object
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;
		/// <summary>
		/// Data Type of column to sort
		/// </summary>
		private ColumnDataType intColumnDataType;

		/// <summary>
		/// The type of data each column contains
		/// </summary>
		public enum ColumnDataType : int
		{
			/// <summary>
			/// Integer columns are compared on the text before the first space, as in "12 something",
			/// or on the whole text when there is none, as in "7".
			/// </summary>
			LCInteger,
			LCDate,
			LCString,
		}

		/// <summary>
		/// Class constructor.  Initializes various elements
		/// </summary>
		public ListViewColumnSorter()
		{
			// Initialize the column to '0'
			ColumnToSort = 0;

			// Initialize the sort order to 'none'
			OrderOfSort = SortOrder.None;

			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(object x, object y)
		{
			int compareResult;
			ListViewItem listviewX, listviewY;

			// Cast the objects to be compared to ListViewItem objects
			listviewX = (ListViewItem)x;
			listviewY = (ListViewItem)y;

			// Compare the two items
			if(this.intColumnDataType == ColumnDataType.LCString)
			{
				// The comparison is case-insensitive, so "abc" and "ABC" tie and keep no fixed
				// relative order.
				compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

				// Calculate correct return value based on object comparison
				if (OrderOfSort == SortOrder.Ascending)
				{
					// Ascending sort is selected, return normal result of compare operation
					return compareResult;
				}
				else if (OrderOfSort == SortOrder.Descending)
				{
					// Descending sort is selected, return negative result of compare operation
					return (-compareResult);
				}

				// With SortOrder.None every pair compares equal, so the list order is left
				// unspecified.
				return 0;
			}

			if(this.intColumnDataType == ColumnDataType.LCInteger)
			{
				string int1, int2;

				// The number is the text before the first space, or the whole text when it has no
				// space after its first character.
				if(listviewX.SubItems[ColumnToSort].Text.IndexOf(' ') > 0)
					int1 = listviewX.SubItems[ColumnToSort].Text.Substring(0,listviewX.SubItems[ColumnToSort].Text.IndexOf(' '));
				else
					int1 = listviewX.SubItems[ColumnToSort].Text;

				if(listviewY.SubItems[ColumnToSort].Text.IndexOf(' ') > 0)
					int2 = listviewY.SubItems[ColumnToSort].Text.Substring(0,listviewY.SubItems[ColumnToSort].Text.IndexOf(' '));
				else
					int2 = listviewY.SubItems[ColumnToSort].Text;

				// Calculate correct return value based on object comparison
				if (OrderOfSort == SortOrder.Ascending)
				{
					// Convert.ToInt32 turns an empty cell into a FormatException.
					if (Convert.ToInt32(int1) > Convert.ToInt32(int2) ) return 1;
					else if (Convert.ToInt32(int1) < Convert.ToInt32(int2) ) return -1;
					else return 0;

				}
				else if (OrderOfSort == SortOrder.Descending)
				{
					// The descending order is written out with the tests swapped rather than
					// negating a result; keep both branches in step.
					if (Convert.ToInt32(int1) < Convert.ToInt32(int2) ) return 1;
					else if (Convert.ToInt32(int1) > Convert.ToInt32(int2) ) return -1;
					else return 0;
			
				}
			}

			// An integer column under SortOrder.None falls through here, and then to the final
			// return 0.
			if(this.intColumnDataType == ColumnDataType.LCDate)
			{
				DateTime date1, date2;

				// The cell text is parsed with the current culture's date format, so text the
				// culture cannot parse throws FormatException.
				date1 = Convert.ToDateTime(listviewX.SubItems[ColumnToSort].Text);
				date2 = Convert.ToDateTime(listviewY.SubItems[ColumnToSort].Text);

				// CaseInsensitiveComparer falls back to the DateTime comparison for non-string
				// values, so this orders by date and time.
				compareResult = ObjectCompare.Compare(date1, date2);
				 
				// Calculate correct return value based on object comparison
				if (OrderOfSort == SortOrder.Ascending)
				{
					// Ascending sort is selected, return normal result of compare operation
					return compareResult;
				}
				else if (OrderOfSort == SortOrder.Descending)
				{
					// Descending sort is selected, return negative result of compare operation
					return (-compareResult);
				}

				return 0;
			}
			
			return 0;

		}

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
		/// </summary>
		public int SortColumn
		{
			set
			{
				ColumnToSort = value;
			}
			get
			{
				return ColumnToSort;
			}
		}

		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
		/// </summary>
		public System.Windows.Forms.SortOrder Order
		{
			set
			{
				OrderOfSort = value;
			}
			get
			{
				return OrderOfSort;
			}
		}

		/// <summary>
		/// Get or set data type of elements in list to order (e.g. String, Integer, or Date).
		/// </summary>
		public ColumnDataType SortDataType
		{
			set
			{
				intColumnDataType = value;
			}
			get
			{
				return intColumnDataType;
			}
		}

	}
}
