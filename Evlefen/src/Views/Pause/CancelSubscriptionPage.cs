/*
 * The step after DelayCancelSubscriptionPage. Delay (true) is the pause page: the next order moves
 * by one, two or three months. Cancel (false) first asks for the reasons in CancellationReasonPopUp,
 * then turns autoship off and sends the reasons, as ScheduleViewModel does when a shipment is
 * cancelled.
 */
using System.Net;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Autoship;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.DependencyInjection;
using Evlefen.Views.CancellationPopUp;
using Xamarin.Forms;

namespace Evlefen.Views.Pause
{
    public class CancelSubscriptionPage : PauseSubscriptionPage
    {
        readonly bool isDelay;
        bool reasonsShown;

        public CancelSubscriptionPage(bool isDelay)
        {
            this.isDelay = isDelay;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (isDelay || reasonsShown)
            {
                return;
            }
            reasonsShown = true;

            var reasons = await IocHelper.Resolve<IServiceModule>().GetCancellationReasons();
            if (reasons.StatusCode != HttpStatusCode.OK || reasons.Data?.Reasons == null)
            {
                await DisplayAlert("", "There was a problem", strings.OK);
                return;
            }
            // The popup hands the chosen reasons and comment on in this message before it closes;
            // once it has closed, this page listens no more.
            MessagingCenter.Subscribe<SubmitCancellationReasonsModel>(this, "ReasonsAndComment", async submitted => await CancelSubscription(submitted));
            var reasonsPopUp = new CancellationReasonPopUp(reasons);
            reasonsPopUp.Disappearing += (sender, e) => MessagingCenter.Unsubscribe<SubmitCancellationReasonsModel>(this, "ReasonsAndComment");
            await Navigation.PushModalAsync(reasonsPopUp);
        }

        async Task CancelSubscription(SubmitCancellationReasonsModel reasons)
        {
            var serviceModule = IocHelper.Resolve<IServiceModule>();
            var response = await serviceModule.CancelOrder(new AutoShipRequestModel { Cid = reasons.CustomerId, Autoship = false });
            if (response.StatusCode != HttpStatusCode.OK)
            {
                await DisplayAlert("", response.Status, strings.OK);
            }
            else if (response.Status == "Success")
            {
                await serviceModule.SubmitCancellationReasons(reasons);
                await DisplayAlert("", response.Data.Message, strings.OK);
                await Navigation.PopAsync();
            }
            else
            {
                await DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
            }
        }
    }
}
