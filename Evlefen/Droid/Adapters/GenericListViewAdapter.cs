using System.Collections.Generic;

using Android.Content;
using Android.Widget;

namespace Evlefen.Adapters
{
	/// Base of the list adapters: shows the caller's list itself (not a copy), so a change to it shows after NotifyDataSetChanged
	public abstract class GenericListViewAdapter<T> : BaseAdapter<T>
	{
		protected Context mContext;
		protected List<T> mItems;

		protected GenericListViewAdapter(Context context, List<T> items)
		{
			mContext = context;
			mItems = items;
		}

		public override int Count => mItems.Count;

		public override T this[int position] => mItems[position];

		public override long GetItemId(int position)
		{
			return position;
		}
	}
}
