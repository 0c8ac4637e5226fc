/*
 * Sets the status bar to white with a dark style every time the page appears. Only on the first
 * appearance does it build the view model. When online, it reads the customer's standing order for
 * the next order date and alerts on failure or a lost connection. It then creates
 * PauseSubscriptionViewModel with that date, which may be null.
 */
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Pause;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Pause
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PauseSubscriptionPage : BaseContentPage
    {
        public PauseSubscriptionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void, this returns to a subclass's base.OnAppearing call while the request
        /// is still pending.
        /// </summary>
        protected override async void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#ffffff");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();

            // The view model delays the next order date, so it is made once the standing order has
            // been read.
            if (BindingContext == null)
            {
                // Stays null when offline or when the response carries no data, and the view model
                // is still created with it.
                string nextOrderDate = null;
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    var standingOrder = await IocHelper.Resolve<IServiceModule>().GetStandingOrder(DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty));
                    nextOrderDate = standingOrder.Data?.NextOrderDate;
                    // A 200 response that did not succeed shows the sync-problem text; any other
                    // status shows the response's own Status.
                    if (!standingOrder.Success)
                        await DisplayAlert("", standingOrder.StatusCode == System.Net.HttpStatusCode.OK ? strings.ProblemInSync : standingOrder.Status, strings.OK);
                }
                else
                {
                    await DisplayAlert("", strings.LostInternet, strings.OK);
                }
                // Once set, the BindingContext check above makes later appearances skip the whole
                // load.
                BindingContext = new PauseSubscriptionViewModel(this, nextOrderDate);
            }
        }
    }
}
