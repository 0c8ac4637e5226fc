/*
 * Loads tracking data for the customer's latest order, and optionally the order before it, and
 * exposes it as bindable strings for the tracking page. The constructor starts the fetch without
 * awaiting it, so the properties fill in later through change notifications. A response with a
 * tracking URL fills in the number, URL and carrier; a response without one swaps the label for a
 * no-tracking message. Tapping a tracking number opens its URL, in an in-app Safari view on iOS
 * and through Device.OpenUri elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Tracking;
using Evlefen.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.TrackOrder
{
    public class TrackingViewModel : BaseViewModel
    {
        Views.TrackOrder.TrackingPage trackingPageRef;
        /// <summary>
        /// Expression-bodied, so each read builds a new Command. Its parameter is taken as the URL
        /// to open.
        /// </summary>
        public ICommand TrackingClicked => new Command(TrackingNumberClicked);

        private string _TrackingNumber;
        public string TrackingNumber
        {
            get => _TrackingNumber;
            set => SetProperty(ref _TrackingNumber, value);
        }

        private string _TrackingUrl;
        public string TrackingUrl
        {
            get => _TrackingUrl;
            set => SetProperty(ref _TrackingUrl, value);
        }

        string _LastOrderDate = "";
        public string LastOrderDate
        {
            get => _LastOrderDate;
            set => SetProperty(ref _LastOrderDate, value);
        }

        private string _PreviousTrackingUrl;
        public string PreviousTrackingUrl
        {
            get => _PreviousTrackingUrl;
            set => SetProperty(ref _PreviousTrackingUrl, value);
        }

        private string _ShipCarrier;
        public string ShipCarrier
        {
            get => _ShipCarrier;
            set => SetProperty(ref _ShipCarrier, value);
        }

        private string _PreviousOrderProcessDate = string.Empty;
        public string PreviousOrderProcessDate
        {
            get => _PreviousOrderProcessDate;
            set => SetProperty(ref _PreviousOrderProcessDate, value);
        }

        private string _PreviousOrderTrackingNumber = string.Empty;
        public string PreviousOrderTrackingNumber
        {
            get => _PreviousOrderTrackingNumber;
            set => SetProperty(ref _PreviousOrderTrackingNumber, value);
        }

        /// <summary>
        /// Prefix shown before the tracking number. SetTrackingInfo replaces it with a message when
        /// no tracking URL comes back.
        /// </summary>
        private string _TrackingDisplayLabel = "Tracking number: ";
        public string TrackingDisplayLabel
        {
            get => _TrackingDisplayLabel;
            set => SetProperty(ref _TrackingDisplayLabel, value);
        }

        /// <summary>
        /// Set only when the latest order has no tracking URL.
        /// </summary>
        private bool _ShowCheckBackLabel;
        public bool ShowCheckBackLabel
        {
            get => _ShowCheckBackLabel;
            set => SetProperty(ref _ShowCheckBackLabel, value);
        }

        public TrackingViewModel(INavigation navigation, Views.TrackOrder.TrackingPage page)
        {
            trackingPageRef = page;
            navigationRef = navigation;
            // Not awaited: the call runs up to its first await, then the constructor continues and
            // assigns ClickBack while the request is still in flight.
            GetTrackingDetails();
            ClickBack = new Command(async () => await trackingPageRef.ExecuteBack());
        }

        //=================================================================================================
        private async Task GetTrackingDetails()
        {
            try
            {
                if(DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    // Falls back to an empty customer ID when none has been saved.
                    string CustomerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    IServiceModule ServiceModule = IocHelper.Resolve<IServiceModule>();
                    TrackOrderResponseModel response = await ServiceModule.GetLastOrderTrackingInfo(CustomerId);

                    // Only a non-OK status shows the server's Status text. An OK status with
                    // Success false changes nothing and shows no alert.
                    if(response.StatusCode == HttpStatusCode.OK)
                    {
                        if(response.Success && response != null)
                        {
                            SetTrackingInfo(response);
                            if(!string.IsNullOrWhiteSpace(response.LastOrderDate))
                            {
                                // DateTime.Parse uses the current culture, and an unparseable
                                // value throws into the catch below. The result is formatted as an
                                // abbreviated month, an unpadded day and a four-digit year.
                                DateTime receivedLastOrderDate = DateTime.Parse(response.LastOrderDate);
                                LastOrderDate = receivedLastOrderDate.ToString("MMM d, yyyy");
                            }

                            // All three previous-order fields must be non-blank; otherwise the
                            // previous-order properties keep their defaults.
                            if(!string.IsNullOrWhiteSpace(response.PreviousOrderDate) &&
                            !string.IsNullOrWhiteSpace(response.PreviousOrderDocketNumber) &&
                            !string.IsNullOrWhiteSpace(response.PreviousOrderTrackingUrl))
                            {
                                DateTime receivedOrderDate = DateTime.Parse(response.PreviousOrderDate);
                                PreviousOrderProcessDate = receivedOrderDate.ToString("MMM d, yyyy");
                                PreviousOrderTrackingNumber = response.PreviousOrderDocketNumber;
                                PreviousTrackingUrl = response.PreviousOrderTrackingUrl;
                            }
                        }
                    }
                    else
                        await trackingPageRef.DisplayAlert("", response.Status, strings.OK);
                }
                else
                    await trackingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","TrackingViewModel.cs" },
                    {"Where","GetTrackingDetails()" }
                });
                // Parse failures and service errors get the same generic message, after the
                // exception is logged with its file and method name.
                await trackingPageRef.DisplayAlert("", "There was a problem", strings.OK);
            }

            // Runs on every path, including the offline one where no indicator was shown.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        //==============================================================================
        private void SetTrackingInfo(TrackOrderResponseModel response)
        {
            // The branch depends on the tracking URL alone, so a docket number without a URL is
            // treated as no tracking.
            if(!string.IsNullOrEmpty(response.LastOrderTrackingUrl))
            {
                TrackingNumber = response.LastOrderDocketNumber;
                TrackingUrl = response.LastOrderTrackingUrl;
                ShipCarrier = response.LastOrderShipCarrier;
            }
            else
            {
                // TrackingNumber, TrackingUrl and ShipCarrier stay unset on this path.
                TrackingDisplayLabel = "There is no tracking information available";
                ShowCheckBackLabel = true;
            }
        }

        //==============================================================================
        private void TrackingNumberClicked(object obj)
        {
            // obj.ToString() must yield an absolute URL, and a null argument throws here. On
            // non-iOS platforms the Uri constructor also throws for a relative or malformed
            // string.
            if(Device.RuntimePlatform == "iOS")
                DependencyService.Get<ISafariVCService>().ShowSafariPage(obj.ToString());
            else
                Device.OpenUri(new Uri(obj.ToString()));
        }
    }
}
