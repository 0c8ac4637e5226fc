/*
 * Launcher activity that builds a tabbed action bar with one fragment per app section. OnCreate
 * reads an optional ActionCall extra naming the tab to open first. If write-storage permission is
 * already held, the tabs load at once. Otherwise they load directly on older Android, or the user
 * is asked first. OnRequestPermissionsResult loads the tabs when permission is granted and shows a
 * toast when it is refused.
 */
using System;
using System.Threading.Tasks;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Evlefen.ORM;

namespace Evlefen
{
	[Activity(Label = "Evlefen", MainLauncher = true, Icon = "@drawable/icon")]
	public class WelcomeActivity : Activity, ActivityCompat.IOnRequestPermissionsResultCallback
	{
		readonly string[] PermissionsStorage = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
		const int RequestStorageId = 0;
		private string actionCall = "";

		/// <summary>
		/// Only the first result is checked; it belongs to the read-storage entry, because
		/// PermissionsStorage lists that first.
		/// </summary>
		public async override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
			{
				//Permission granted
				LoadTabs();
			}
			else
			{
				//Permission Denied :(
				Toast.MakeText(ApplicationContext, "Permissions are required to run application", ToastLength.Short).Show();
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				RequestWindowFeature(WindowFeatures.ActionBar);
				ActionBar.SetDisplayShowHomeEnabled(false);
				ActionBar.SetDisplayShowTitleEnabled(false);

				SetContentView(Resource.Layout.Welcome);
				ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

				// Extras are null on a plain launch. If the ActionCall key is missing, Get returns
				// null and ToString throws, and the catch then falls back to the default tab.
				Bundle bundle = this.Intent?.Extras;
				try
				{
					if (bundle != null)
					{
						actionCall = bundle.Get("ActionCall").ToString();
					}
				}
				catch (Exception)
				{
					actionCall = "";
				}

				if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
				{
					TryLoadTabsAsync();
				}
				else
				{
					LoadTabs();
				}
			}
			catch (Exception ex)
			{
				// Any setup failure is shown as a short toast with its source and stack trace
				// instead of ending the activity.
				Toast.MakeText(ApplicationContext, ex.Source + ex.StackTrace, ToastLength.Short).Show();
			}
		}

		void AddTab(string tabText, int iconResourceId, Android.App.Fragment fragment, bool IsActive)
		{
			var tab = this.ActionBar.NewTab();
			tab.SetText(tabText);

			// Each tab swaps its own fragment instance into the container when selected, and
			// reuses that instance on every reselection.
			tab.TabSelected += (sender, args) =>
			{
				args.FragmentTransaction.Replace(Resource.Id.fragmentContainer, fragment);
			};
			this.ActionBar.AddTab(tab, IsActive);
		}

		private bool LoadTabs()
		{
			// Create your fragments for the tabs
			AddTab("Plan", Resource.Drawable.Icon, new PlanFragment(), actionCall == "");
			AddTab("Todo", Resource.Drawable.Icon, new TodoFragment(), actionCall == "Todo");
			AddTab("Finance", Resource.Drawable.Icon, new FinanceFragment(), actionCall == "Finance");
			AddTab("Notes", Resource.Drawable.Icon, new NotesFragment(), actionCall == "Notes");
			AddTab("Achivement", Resource.Drawable.Icon, new AchivementFragment(), actionCall == "Achivement");
			AddTab("Inventory", Resource.Drawable.Icon, new InventoryFragment(), actionCall == "Inventory");
			AddTab("Settings", Resource.Drawable.Icon, new SettingsFragment(), actionCall == "Settings");

			
			return true;
		}
		private async Task TryLoadTabsAsync()
		{
			//Check for permissions
			if ((int)Build.VERSION.SdkInt < 23)
			{
				//No checking required
				LoadTabs();
			}
			else
			{
				await GetStoragePermission();
			}
		}

		private async Task GetStoragePermission()
		{
			ShouldShowRequestPermissionRationale(Android.Manifest.Permission.WriteExternalStorage);
			// The answer arrives later through OnRequestPermissionsResult, tagged with
			// RequestStorageId.
			RequestPermissions(PermissionsStorage, RequestStorageId);
		}

	}
}
