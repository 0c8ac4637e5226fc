// Stand-in for Android.App's screens: Activity with its ActionBar tabs, Fragment, DialogFragment,
// FragmentManager/FragmentTransaction, Application and the component attributes. A fragment is attached
// when its transaction commits: OnCreate, then OnCreateView, and its view goes into the container.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Activity : Context
	{
		internal View ContentView;

		public Activity()
		{
			ActionBar = new ActionBar(this);
			FragmentManager = new FragmentManager(this);
		}

		public Intent Intent { get; set; }
		public ActionBar ActionBar { get; }
		public FragmentManager FragmentManager { get; }

		protected internal virtual void OnCreate(Bundle savedInstanceState) { }

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

		public bool RequestWindowFeature(WindowFeatures featureId) => true;

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(this).Inflate(layoutResID, null);

		/// <summary>
		/// This stub always returns false, while Android returns true after the user has denied the
		/// permission without choosing not to be asked again.
		/// </summary>
		public bool ShouldShowRequestPermissionRationale(string permission) => false;

		// The system asks the user (Device.AllowPermissions is the answer) and reports back.
		public void RequestPermissions(string[] permissions, int requestCode)
		{
			if (Device.AllowPermissions)
				Device.Granted.UnionWith(permissions);
			var result = Device.AllowPermissions ? Permission.Granted : Permission.Denied;
			// This stub calls the result callback before RequestPermissions returns, while Android
			// delivers it later, after the user answers the system dialog.
			OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => result).ToArray());
		}
	}

	public enum ActionBarNavigationMode { Tabs = 2 }

	public class ActionBar : Java.Lang.Object
	{
		readonly Activity activity;
		readonly List<Tab> tabs = new List<Tab>();

		internal ActionBar(Activity activity) { this.activity = activity; }

		public ActionBarNavigationMode NavigationMode { get; set; }
		public Tab SelectedTab { get; private set; }
		public int TabCount => tabs.Count;

		public void SetDisplayShowHomeEnabled(bool showHome) { }
		public void SetDisplayShowTitleEnabled(bool showTitle) { }
		public Tab NewTab() => new Tab();
		public Tab GetTabAt(int index) => tabs[index];

		public void AddTab(Tab tab, bool setSelected)
		{
			tabs.Add(tab);
			if (setSelected)
				SelectTab(tab);
		}

		public void SelectTab(Tab tab)
		{
			if (tab == SelectedTab)
				return;
			SelectedTab = tab;
			var transaction = activity.FragmentManager.BeginTransaction();
			tab.Selected(transaction);
			transaction.Commit();
		}

		public class Tab : Java.Lang.Object
		{
			public string Text { get; private set; }
			public event EventHandler<TabEventArgs> TabSelected;

			public Tab SetText(string text) { Text = text; return this; }

			internal void Selected(FragmentTransaction transaction) => TabSelected?.Invoke(this, new TabEventArgs(transaction));
		}

		public class TabEventArgs : EventArgs
		{
			internal TabEventArgs(FragmentTransaction transaction) { FragmentTransaction = transaction; }
			public FragmentTransaction FragmentTransaction { get; }
		}
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; private set; }
		public Context Context => Activity;
		public View View { get; private set; }

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		internal View Attach(Activity activity, ViewGroup container)
		{
			Activity = activity;
			OnCreate(null);
			return View = OnCreateView(LayoutInflater.From(activity), container, null);
		}
	}

	public class DialogFragment : Fragment
	{
		public void Show(FragmentTransaction transaction, string tag)
		{
			// This stub leaves the transaction unused and ignores the tag, while Android's Show
			// adds the fragment under that tag and commits the transaction.
			Attach(transaction.Manager.Activity, null);
			Device.Dialogs.Add(this);
		}

		public void Dismiss() => Device.Dialogs.Remove(this);
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly Activity Activity;
		internal FragmentManager(Activity activity) { Activity = activity; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		internal readonly FragmentManager Manager;
		readonly List<(int container, Fragment fragment)> replaces = new List<(int, Fragment)>();

		internal FragmentTransaction(FragmentManager manager) { Manager = manager; }

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			replaces.Add((containerViewId, fragment));
			return this;
		}

		/// <summary>
		/// This stub applies every replacement at once, unlike Android's commit, which only
		/// schedules the transaction to run later on the main thread.
		/// </summary>
		internal void Commit()
		{
			foreach (var (id, fragment) in replaces)
			{
				var container = Manager.Activity.ContentView.FindViewById<ViewGroup>(id);
				container.RemoveAllViews();
				container.AddView(fragment.Attach(Manager.Activity, container));
			}
		}
	}

	public class Application : Context
	{
		public static Context Context => Device.AppContext;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { }
		public string Resource { get; set; }
	}
}
