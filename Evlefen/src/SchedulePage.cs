/*
 * A Xamarin.Forms page for scheduling shipments, which binds itself to a ScheduleViewModel built
 * with its Navigation and the page itself. The constructor sets padding from stored iOS inset
 * settings and starts the calendar at the current month. Tap handlers log an analytics event and
 * then hand the action to the view model. The public methods forward scroll and date-dialog
 * requests to the page's named controls.
 */
using System;
using System.Collections.Generic;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    public partial class SchedulePage : BaseContentPage
    {
        readonly ScheduleViewModel scheduleViewModel;
        public SchedulePage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                // Both insets are read from settings and default to 0 when absent. For example,
                // bottom 34 and top 44 give Thickness(20, 44, 20, 34).
                double bottom = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeBottom", 0d);
                double top = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeTop", 0d);
                // A bottom inset of zero or less discards the top inset and uses a uniform 20
                // padding, the same as on other platforms.
                if (bottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, top, 20, bottom);
                }
                else
                {
                    ParentLayout.Padding = new Thickness(20);
                }
            }
            else
            {
                ParentLayout.Padding = new Thickness(20);
            }
            // Created after InitializeComponent, then set as the BindingContext so the page's
            // bindings resolve against it.
            scheduleViewModel = new ScheduleViewModel(Navigation, this);
            BindingContext = scheduleViewModel;
            CalendarControl.Month = DateTime.Now.Month;
            CalendarControl.Year = DateTime.Now.Year;
        }

        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            IocHelper.Resolve<AnalyticsService.IAnalytics>().LogEvent("Billing & Shipping Page", "Update Shipping Date Button", "User Actions/Clicks");
            scheduleViewModel.OpenDatePicker(false);
        }

        private async void OnTapCancelShipment(object sender, EventArgs args)
        {
            IocHelper.Resolve<AnalyticsService.IAnalytics>().LogEvent("Billing & Shipping Page", "Cancel Shipment Button", "User Actions/Clicks");
            // DisplayAlert returns true only for "Yes". Connectivity is checked after
            // confirmation, and when offline CancelShipment is never called.
            if (await DisplayAlert("", "Are you sure you want to cancel your shipment?", "Yes", "No"))
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    scheduleViewModel.CancelShipment(false);
                }
                else
                {
                    await DisplayAlert("", strings.LostInternet, "OK");
                }
            }
        }

        public void SetScroll()
        {
            // Not awaited, so this returns before the animated scroll finishes.
            scrollView.ScrollToAsync(0, -1, true);
        }

        public void SetAlertDatePickerData(Action<string> CancelAction, Action<string, string> OkAction, string mode, string displayDate, string maxDate, string classID, DateTime MinDate)
        {
            alertDatePicker.SetData(CancelAction, OkAction, mode, displayDate, maxDate, classID, MinDate);
        }

        public void ShowDateDialog(Action<string> CancelAction, Action<string, string> dateSelectedAction, string mode, string displayDate, string maxDate, string classID, bool show, DateTime MinDate, bool MustSelectDate)
        {
            alertDatePicker.ShowDateDialog(CancelAction, dateSelectedAction, mode, displayDate, maxDate, classID, show, MinDate, MustSelectDate);
        }

        protected override void OnAppearing()
        {
            // The status bar is restyled before base.OnAppearing runs, and the screen is tracked
            // afterwards.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
            IocHelper.Resolve<AnalyticsService.IAnalytics>().TrackScreen("Schedule Page");
        }
    }
}
