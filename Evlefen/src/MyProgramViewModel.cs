/*
 * Loads a customer's standing order for a program page and exposes its protocols, totals, upsell
 * products and display flags as bindable properties. GetStandingOrderData reads the customer ID
 * from settings and fetches the order. On success it loads upsell products, saves the gray-out
 * flag and fills the list and totals; otherwise it falls back to GetKnowledgeCenterData, which
 * shows recommended protocols or the no-order layout. Removing a protocol or adding an upsell
 * product calls the service and then reruns GetStandingOrderData. The other commands push pages or
 * open email, the phone dialer or a browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.BusinessObjects.Model.Upsell;
using Evlefen.DependencyInjection;
using Evlefen.Views.AddProtocols;
using Evlefen.Views.Medications;
using Evlefen.Views.Welcome;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Evlefen
{
    public class MyProgramViewModel : BaseViewModel
    {
        /// <summary>
        /// The main layout starts visible; only GetKnowledgeCenterData's no-order branch hides it
        /// in favour of the no-order layout.
        /// </summary>
        bool _ShowMainLayout = true;
        string _NoOrderText = "Hello there! Looks like you haven't taken an assessment. Please click below to take an assessment.";
        /// <summary>
        /// The page is used for alerts, for navigation pushes and for scrolling back to the top
        /// after an upsell product is added.
        /// </summary>
        readonly MyProgramPage myProgramPageRef;
        bool _ShowNoOrderLayout;
        string _FirstName;
        string _SubTotal;
        string _DiscountAmt;
        string _Total;
        string _MakeChangesText;
        Command ListViewItemClickedCommand;
        bool _ShowMakeChangesLbl;
        Command _SeeSupplementsTapped;
        Command _RemoveTapped;
        ObservableCollection<Protocol> _listStandingOrder;
        ObservableCollection<BestSellingProduct> _UpsellItems;
        public bool ShowNoOrderLayout
        {
            get
            {
                return _ShowNoOrderLayout;
            }
            set
            {
                SetProperty(ref _ShowNoOrderLayout, value);
            }
        }

        public bool ShowMakeChangesLbl
        {
            get
            {
                return _ShowMakeChangesLbl;
            }
            set
            {
                SetProperty(ref _ShowMakeChangesLbl, value);
            }
        }

        public bool ShowMainLayout
        {
            get
            {
                return _ShowMainLayout;
            }
            set
            {
                SetProperty(ref _ShowMainLayout, value);
            }
        }

        public string NoOrderText
        {
            get
            {
                return _NoOrderText;
            }
            set
            {
                SetProperty(ref _NoOrderText, value);
            }
        }

        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                SetProperty(ref _FirstName, value);
            }
        }

        public string SubTotal
        {
            get
            {
                return _SubTotal;
            }
            set
            {
                SetProperty(ref _SubTotal, value);
            }
        }

        public string MakeChangesText
        {
            get
            {
                return _MakeChangesText;
            }

            set
            {
                SetProperty(ref _MakeChangesText, value);
            }
        }

        public ObservableCollection<Protocol> ListStandingOrder
        {
            get
            {
                return _listStandingOrder;
            }
            set
            {
                SetProperty(ref _listStandingOrder, value);
            }
        }

        /// <summary>
        /// Cached on first read; see ExecuteListViewItemClicked for the parameter it expects.
        /// </summary>
        public Command ListViewItemClicked =>
            ListViewItemClickedCommand ?? (ListViewItemClickedCommand = new Command(ExecuteListViewItemClicked));

        #region Functions

        public MyProgramViewModel(INavigation navigation, MyProgramPage myProgramPage)
        {
            navigationRef = navigation;
            myProgramPageRef = myProgramPage;
        }

        /// <summary>
        /// Any exception is reported to crash tracking, hides the progress indicator and shows the
        /// sync-problem alert.
        /// </summary>
        internal async Task GetStandingOrderData()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    // A missing setting yields an empty string, which is passed to the service as
                    // is.
                    var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                    var serviceModule = IocHelper.Resolve<IServiceModule>();
                    var response = await serviceModule.GetStandingOrder(customerId);
                    // A non-OK status shows response.Status in an alert. An OK status with Success
                    // false is not treated as an error; it means there is no standing order, and
                    // recommendations are loaded instead.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Only a successful order reaches the upsell fetch. GetUpsellProducts
                        // catches its own exceptions, so an upsell failure leaves UpsellItems
                        // unchanged and the order still loads.
                        if (response.Success)
                        {
                            //WE GO ONLY IF DATA IS SUCCESS
                            await GetUpsellProducts();
                            // An auto-ship order leaves pages active; any other order sets
                            // GrayOutPages to true. The value is saved under "ShouldGrayOutPages"
                            // at once, so it persists in settings beyond this view model.
                            if (response.Data.AutoShip)
                            {
                                GrayOutPages = false;
                            }
                            else
                            {
                                GrayOutPages = true;
                            }

                            DependencyService.Get<ISettingsService>().AddOrUpdateValue("ShouldGrayOutPages", GrayOutPages);
                            DependencyService.Get<ISettingsService>().Save();

                            ////PROTOCOL
                            ListStandingOrder = new ObservableCollection<Protocol>(response.Data.Protocols);
                            // Only the subtotal gets a dollar sign here, e.g. a Subtotal of
                            // "49.99" binds as "$49.99". DiscountAmt and Total are bound exactly
                            // as the service sends them.
                            SubTotal = "$" + response.Data.Subtotal;
                            DiscountAmt = response.Data.DiscountAmount;
                            Total = response.Data.TotalAmount;
                            FirstName = response.Data.FirstName;
                            // Records in settings that order data has been loaded successfully at
                            // least once.
                            DependencyService.Get<ISettingsService>().AddOrUpdateValue("HasStandingOrderData", true);
                            DependencyService.Get<ISettingsService>().Save();

                            // A null or empty LastDayOrderChange hides the make-changes label. A
                            // value DateTime.Parse cannot read throws and ends in the catch below,
                            // so the whole load then reports a sync problem.
                            if (!string.IsNullOrEmpty(response.Data.LastDayOrderChange))
                            {
                                //DATE NOT NULL
                                var lastChangeDate = DateTime.Parse(response.Data.LastDayOrderChange);
                                // A date that is not empty but is already past hides the label.
                                if (lastChangeDate > DateTime.Now)
                                {
                                    ShowMakeChangesLbl = true;
                                    // Formats with the current culture; e.g. 5 March prints as
                                    // "Mar, 5" under an English culture.
                                    MakeChangesText = lastChangeDate.ToString("MMM, d");
                                }
                                else
                                {
                                    ShowMakeChangesLbl = false;
                                }
                            }
                            else
                            {
                                ShowMakeChangesLbl = false;
                            }
                        }
                        else
                        {
                            //NO ORDER, SO RECOMMENDATION
                            await GetKnowledgeCenterData();

                        }
                        // Hides the indicator after either branch; GetKnowledgeCenterData shows
                        // and hides its own indicator in between.
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await myProgramPageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    await myProgramPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // The indicator is hidden first, because the failure may come from any step after
                // it was shown.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>{ 
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "GetStandingOrderData()"}
                });
                await myProgramPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }


        }

        /// <summary>
        /// Fills UpsellItems from the best-selling products call. A response without success leaves
        /// the current list in place, and exceptions are only tracked, not rethrown, so the caller
        /// carries on either way.
        /// </summary>
        async Task GetUpsellProducts()
        {
            try
            {
                var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                var serviceModule = IocHelper.Resolve<IServiceModule>();
                var response = await serviceModule.GetBestSellingProductsAsync();
                if (response.Success)
                {
                    UpsellItems = new ObservableCollection<BestSellingProduct>(response.BestSellingProductsData.BestSellingProducts);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "GetUpsellProducts()"}
                });
            }

        }
        #endregion

        #region Commands


        /// <summary>
        /// Convert.ToString turns a null parameter into an empty string before it is handed to
        /// AddToPackPage; navigation errors are only tracked.
        /// </summary>
        async Task ExecuteShopPage(object y)
        {
            try
            {
                string param = Convert.ToString(y);
                await myProgramPageRef.Navigation.PushAsync(new AddToPackPage(param));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{ 
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "ExecuteShopPage()"}
                });
            }
        }

        /// <summary>
        /// Expects a Protocol as the command parameter; any other type throws InvalidCastException,
        /// which is tracked and otherwise ignored.
        /// </summary>
        async Task ExecuteSeeSupplementsTappedCommand(object y)
        {
            try
            {
                Protocol item = (Protocol)y;
                await myProgramPageRef.Navigation.PushAsync(new KCDetailsPage(item, null));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{ 
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "ExecuteSeeSupplementsTappedCommand()"}
                });
            }

        }

        /// <summary>
        /// Reached from GetStandingOrderData when the order call reports no success. On success it
        /// fills the same ListStandingOrder the order uses, now with recommended protocols;
        /// otherwise it swaps the main layout for the no-order layout.
        /// </summary>
        async Task GetKnowledgeCenterData()
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                var serviceModule = IocHelper.Resolve<IServiceModule>();
                var response = await serviceModule.GetKnowledgeCenterInfo(customerId);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    if (response.Success)
                    {
                        //SHOW DATA
                        DependencyService.Get<IProgressService>().HideProgress();
                        ListStandingOrder = new ObservableCollection<Protocol>(response.Data.Protocols);

                    }
                    else
                    {
                        //SHOW NO ORDER
                        ShowMainLayout = false;
                        ShowNoOrderLayout = true;
                    }

                    DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    await myProgramPageRef.DisplayAlert("", response.Status, strings.OK);
                }
            }
            else
            {
                await myProgramPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }

        }

        /// <summary>
        /// Retaking the assessment starts again at KycPage, pushed onto the page's own navigation
        /// stack.
        /// </summary>
        async Task ExecuteRetakeAssessment()
        {
            await myProgramPageRef.Navigation.PushAsync(new KycPage());
        }

        async Task ExecuteUpdateMedication()
        {
            await myProgramPageRef.Navigation.PushAsync(new MedicationsAssessmentPage("4800", true));
        }

        /// <summary>
        /// The ListView's tapped event args arrive as the parameter, and their Item must be a
        /// Protocol. Unlike the other handlers, this one has no try/catch and does not await the
        /// push.
        /// </summary>
        void ExecuteListViewItemClicked(object obj)
        {
            Protocol item = (Protocol)((ItemTappedEventArgs)obj).Item;
            myProgramPageRef.Navigation.PushAsync(new KCDetailsPage(item, null));
        }

        /// <summary>
        /// Built anew on every read, unlike the cached ListViewItemClicked, SeeSupplementsTapped
        /// and RemoveTapped commands. The same holds for RetakeAssessment, UpdateMedication,
        /// AddUpsellProduct, ContactUsTapped and ReferAFriendTapped.
        /// </summary>
        public ICommand ShowShopPage
        {
            get
            {
                return new Command(async y => await ExecuteShopPage(y));
            }
        }

        public ICommand RetakeAssessment
        {
            get
            {
                return new Command(async () => await ExecuteRetakeAssessment());
            }
        }

        public ICommand UpdateMedication
        {
            get
            {
                return new Command(async () => await ExecuteUpdateMedication());
            }
        }

        public Command SeeSupplementsTapped
        {
            get
            {
                return _SeeSupplementsTapped ?? (_SeeSupplementsTapped = new Command(async y => await ExecuteSeeSupplementsTappedCommand(y)));
            }
        }

        /// <summary>
        /// Builds a removal request from the stored customer ID and the tapped protocol's
        /// ProtocolId. On success, GetStandingOrderData reloads everything with its own
        /// connectivity check and progress indicator.
        /// </summary>
        async Task ExecuteRemoveTappedCommand(object y)
        {

            try
            {
                Protocol item = (Protocol)y;
                var serviceModule = IocHelper.Resolve<IServiceModule>();

                var model = new AddRemoveProtocolSuppRequest
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    ProtocolId = item.ProtocolId
                };
                // The call is made without a connectivity check; a failure shows the sync-problem
                // alert.
                var response = await serviceModule.RemoveProtocol(model);
                if (response.Success)
                {
                    await GetStandingOrderData();
                }
                else
                {
                    // A refusal from the server shows the same sync-problem alert as an exception
                    // does.
                    await myProgramPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "ExecuteRemoveTappedCommand()"}
                });
                await myProgramPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }


        }

        /// <summary>
        /// Adds the tapped best-selling product to the customer's order by its NdcCode. It then
        /// reloads the order and scrolls the page to the top, so the refreshed list is seen from
        /// its start.
        /// </summary>
        async Task ExecuteAddUpsellProduct(object y)
        {

            try
            {
                BestSellingProduct item = (BestSellingProduct)y;
                var serviceModule = IocHelper.Resolve<IServiceModule>();

                var model = new AddRemoveProtocolSuppRequest
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    NdcCode = item.NdcCode
                };
                var response = await serviceModule.AddSupplement(model);
                if (response.Success)
                {
                    await GetStandingOrderData();
                    await myProgramPageRef.ScrollToTop();
                }
                else
                {
                    await myProgramPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "ExecuteAddUpsellProduct()"}
                });
                await myProgramPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }


        }

        /// <summary>
        /// Cached on first read, like SeeSupplementsTapped.
        /// </summary>
        public Command RemoveTapped
        {
            get
            {
                return _RemoveTapped ??
                        (_RemoveTapped =
                        new Command(async y => await ExecuteRemoveTappedCommand(y)));
            }
        }
        public string DiscountAmt
        {
            get
            {
                return _DiscountAmt;
            }
            set
            {
                SetProperty(ref _DiscountAmt, value);
            }
        }
        public string Total
        {
            get
            {
                return _Total;
            }
            set
            {
                SetProperty(ref _Total, value);
            }
        }

        /// <summary>
        /// Replaced wholesale by GetUpsellProducts rather than edited item by item.
        /// </summary>
        public ObservableCollection<BestSellingProduct> UpsellItems
        {
            get
            {
                return _UpsellItems;
            }
            set
            {
                SetProperty(ref _UpsellItems, value);
            }
        }

        public ICommand AddUpsellProduct
        {
            get
            {
                return new Command(async y => await ExecuteAddUpsellProduct(y));
            }
        }

        public ICommand ContactUsTapped
        {
            get
            {
                return new Command(async s => await ExecuteContactUsCommand(s));
            }
        }

        public ICommand ReferAFriendTapped
        {
            get
            {
                return new Command(async () => await ExecuteReferAFriendCommand());
            }
        }
        #endregion

        /// <summary>
        /// The parameter "email" opens a mail composer with a fixed recipient; any other string
        /// dials a fixed number. A non-string parameter leaves param null, so Equals throws and the
        /// handler only tracks the exception.
        /// </summary>
        async Task ExecuteContactUsCommand(object s)
        {
            try
            {
                string param = s as string;
                if (param.Equals("email"))
                {
                    await Xamarin.Essentials.Email.ComposeAsync(new EmailMessage
                    {
                        To = new List<string> { "info@vitapack.example" }
                    });
                }
                else
                {
                    PhoneDialer.Open("+15550100100");
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{ 
                    {"Filename", "MyProgramViewModel.cs"},
                    {"Where", "ExecuteContactUsCommand()"}
                });
            }
        }

        /// <summary>
        /// Opens a fixed referral page in the browser; no exception is caught here.
        /// </summary>
        async Task ExecuteReferAFriendCommand()
        {
            await Browser.OpenAsync("https://www.vitapack.example/refer/");
        }

    }
}
