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
		readonly string[] PermissionsLocation = { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
		const int RequestLocationId = 0;
		private string value = "";

		public async override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (grantResults.Length > 0 && (int)grantResults[0] == (int)Permission.Granted)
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

				Bundle bundle = this.Intent?.Extras;
				try
				{
					if (bundle != null)
					{
						value = bundle != null ? bundle.Get("ActionCall").ToString() : null;
					}
				}
				catch (Exception)
				{
					value = "";
				}

				if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted)
				{
					TryLoadTabsync();
				}
				else
				{
					LoadTabs();
				}
			}
			catch (Exception ex)
			{
				Toast.MakeText(ApplicationContext, ex.Source + ex.StackTrace, ToastLength.Short).Show();
			}
		}

		void AddTab(string tabText, int iconResourceId, Android.App.Fragment fragment, bool IsActive)
		{
			var tab = this.ActionBar.NewTab();
			tab.SetText(tabText);

			tab.TabSelected += (sender, args) =>
			{
				args.FragmentTransaction.Replace(Resource.Id.fragmentContainer, fragment);
			};
			this.ActionBar.AddTab(tab, IsActive);
		}

		private bool LoadTabs()
		{
			// Create your fragments for the tabs
			AddTab("Plan", Resource.Drawable.Icon, new PlanFragment(), value == "" ? true : false);
			AddTab("Todo", Resource.Drawable.Icon, new TodoFragment(), value == "Todo" ? true : false);
			AddTab("Finance", Resource.Drawable.Icon, new FinanceFragment(), value == "Finance" ? true : false);
			AddTab("Notes", Resource.Drawable.Icon, new NotesFragment(), value == "Notes" ? true : false);
			AddTab("Achivement", Resource.Drawable.Icon, new AchivementFragment(), value == "Achivement" ? true : false);
			AddTab("Inventory", Resource.Drawable.Icon, new InventoryFragment(), value == "Inventory" ? true : false);
			AddTab("Settings", Resource.Drawable.Icon, new SettingsFragment(), value == "Settings" ? true : false);

			
			return true;
		}
		private async Task TryLoadTabsync()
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
			RequestPermissions(PermissionsLocation, RequestLocationId);
		}

	}
}
