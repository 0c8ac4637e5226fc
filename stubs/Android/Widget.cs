// Stand-in for Android.Widget's views (TextView, EditText, Button, CheckBox, ImageButton, DatePicker),
// ListView with its adapters (rows are made by the adapter's GetView, reusing the old row at that position,
// as a ListView recycles them), RemoteViews (what a home-screen widget shows), Android.Text's
// TextChangedEventArgs and Android.Graphics.Typeface.
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		string text = "";
		internal string Hint;

		// Setting the text hides an error shown on the field and tells the listeners, as typing does.
		public string Text
		{
			get => text;
			set
			{
				text = value ?? "";
				Error = null;
				TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs());
			}
		}

		public string Error { get; set; }
		public Typeface Typeface { get; set; }
		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
	}

	public class EditText : TextView { }

	public class Button : TextView { }

	public class CheckBox : Button
	{
		public bool Checked { get; set; }

		public override bool PerformClick()
		{
			Checked = !Checked;
			return base.PerformClick();
		}
	}

	public class ImageButton : View
	{
		internal int ImageResource;
		public void SetImageResource(int resId) => ImageResource = resId;
	}

	public class DatePicker : View
	{
		public long MinDate { get; set; }
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public class AdapterView : ViewGroup
	{
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

		internal void PerformItemLongClick(int position) => ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(position));

		public class ItemLongClickEventArgs : EventArgs
		{
			internal ItemLongClickEventArgs(int position) { Position = position; }
			public int Position { get; }
		}
	}

	public class ListView : AdapterView
	{
		BaseAdapter adapter;

		public BaseAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter != null)
					adapter.Changed -= Layout;
				adapter = value;
				RemoveAllViews();   // a new adapter makes new rows
				if (value != null)
					value.Changed += Layout;
				Layout();
			}
		}

		void Layout()
		{
			var old = new List<View>();
			for (int i = 0; i < ChildCount; i++)
				old.Add(GetChildAt(i));
			RemoveAllViews();
			for (int i = 0; i < adapter.Count; i++)
				AddView(adapter.GetView(i, i < old.Count ? old[i] : null, this));
		}
	}

	public class RemoteViews : Java.Lang.Object
	{
		internal readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
		internal readonly Dictionary<int, App.PendingIntent> Clicks = new Dictionary<int, App.PendingIntent>();

		public RemoteViews(string packageName, int layoutId) { }

		public void SetTextViewText(int viewId, string text) => Texts[viewId] = text;
		public void SetOnClickPendingIntent(int viewId, App.PendingIntent pendingIntent) => Clicks[viewId] = pendingIntent;
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Graphics
{
	public class Typeface : Java.Lang.Object
	{
		public static Typeface SansSerif { get; } = new Typeface();
	}
}
