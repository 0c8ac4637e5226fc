// Stand-in for Android.Views: View and ViewGroup (a tree found by id, with Click), the LayoutInflater that
// builds that tree from the app's Resources/layout/*.axml files, and the few constants and gesture types used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		internal string IdName;   // the name the layout gave the id

		public int Id { get; set; }
		public object Tag { get; set; }
		public float Alpha { get; set; } = 1;

		public event EventHandler Click;
		public bool HasOnClickListeners => Click != null;

		public virtual bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public bool RequestFocus() => true;

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		internal virtual View Find(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public int ChildCount => children.Count;
		public View GetChildAt(int index) => children[index];
		public void AddView(View child) => children.Add(child);
		public void RemoveAllViews() => children.Clear();

		internal override View Find(int id)
		{
			if (Id == id)
				return this;
			foreach (var child in children)
				if (child.Find(id) is View found)
					return found;
			return null;
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		public static LayoutInflater From(Context context) => new LayoutInflater();

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, false);

		// The app never attaches the new view to root: it passes no root, or attachToRoot false.
		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var file = Path.Combine(Device.Dir, "Resources", "layout", Device.ResourceName("Layout", resource) + ".axml");
			return Build(XElement.Load(file));
		}

		// Element names are Android.Widget classes; layouts (LinearLayout, FrameLayout, ...) are plain ViewGroups.
		static View Build(XElement element)
		{
			var type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(ViewGroup);
			var view = (View)Activator.CreateInstance(type);
			string Attribute(string name) => (string)element.Attribute(Device.A + name);

			if (Attribute("id") is string id)
			{
				view.IdName = id.Substring(id.IndexOf('/') + 1);
				view.Id = Device.ResourceId("Id", view.IdName);
			}
			if (view is Android.Widget.TextView text)
			{
				text.Text = Attribute("text") ?? "";
				text.Hint = Attribute("hint");
			}
			if (view is Android.Widget.ImageButton image && Attribute("src") is string src)
				image.SetImageResource(Device.ResourceId("Drawable", src.Substring(src.IndexOf('/') + 1)));
			if (view is ViewGroup group)
				foreach (var child in element.Elements())
					group.AddView(Build(child));
			return view;
		}
	}

	public enum WindowFeatures { ActionBar = 8 }

	public class MotionEvent : Java.Lang.Object { }

	public class GestureDetector : Java.Lang.Object
	{
		public class SimpleOnGestureListener : Java.Lang.Object
		{
			public virtual bool OnDown(MotionEvent e) => false;
			public virtual bool OnDoubleTap(MotionEvent e) => false;
		}
	}
}
