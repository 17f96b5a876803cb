using System.Collections.ObjectModel;
using System.Linq;

namespace Thunder.IrcClient
{
	/// <summary>
	/// An observable collection that can sort itself.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public class SortableObservableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Sorts the items by their default order.
		/// </summary>
		public void Sort()
		{
			T[] sorted = this.OrderBy(item => item).ToArray();

			for (int index = 0; index < sorted.Length; index++)
			{
				this.Move(this.IndexOf(sorted[index]), index);
			}
		}
	}
}
