/*
 * Backs the recommendations screen: it fetches the recommended protocols, cart totals and a list
 * of best-selling upsell items, and exposes them as bindable properties and tap commands.
 * GetRecommendationsAsync is the central refresh, and the add/remove and upsell-add handlers call
 * it again after a successful cart change so the shown totals follow the server.
 * CheckCustomerStandingOrder may change NextButtonText, and ExecuteNextCommand branches on that
 * exact text, so the button label doubles as state. Alerts, scrolling and navigation all go
 * through the page reference given to the constructor. Most handlers catch exceptions and report
 * them to App Center crash tracking instead of letting them reach the UI.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects.Model.Shop;
using Evlefen.BusinessObjects.Model.Upsell;
using Evlefen.DependencyInjection;
using Evlefen.Views.Checkout;
using Evlefen.Views.Landing;
using Evlefen.Views.Recommendations;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Recommendations
{
    /// <summary>
    /// Recommendation ViewModel
    /// </summary>
    public class RecommendationViewModel : BaseViewModel
    {
        #region Private
        /// <summary>
        /// Set once in the constructor and used for every alert, scroll and navigation call below.
        /// </summary>
        private RecommendationPage recommendationPageRef;
        private ObservableCollection<RecommendedProtocols> _RecommendedProducts;
        private string _CustomerFirstName, _PerDayPrice, _SubTotal, _DiscountAmt, _Total;
        /// <summary>
        /// Backing fields for the lazily created commands; each getter builds its command on first
        /// read and reuses it afterwards.
        /// </summary>
        private Command _ContactUsTapped, _AddRemoveTapped, _SeeSupplementsTapped, NextBtnCommand,ShowShopPageCommand;
        /// <summary>
        /// Starts as "CHECKOUT" and becomes "UPDATE MY NEXT ORDER" in CheckCustomerStandingOrder;
        /// ExecuteNextCommand compares against that same literal, so both strings must stay
        /// identical.
        /// </summary>
        private string _NextButtonText = "CHECKOUT";
        private string _DiscountCartMsg;
        private ObservableCollection<BestSellingProduct> _UpsellItems;
        #endregion

        #region public

        /// <summary>
        /// Get/Set recommended products
        /// </summary>
        public ObservableCollection<RecommendedProtocols> RecommendedProducts
        {
            get { return _RecommendedProducts; }
            set { SetProperty(ref _RecommendedProducts, value); }
        }

        public string CustomerFirstName
        {
            get { return _CustomerFirstName; }
            set { SetProperty(ref _CustomerFirstName, value); }
        }

        /// <summary>
        /// Display string derived from the subtotal in GetRecommendationsAsync, for example
        /// "$3.00/day".
        /// </summary>
        public string PerDayPrice
        {
            get { return _PerDayPrice; }
            set { SetProperty(ref _PerDayPrice, value); }
        }

        /// <summary>
        /// Holds the subtotal exactly as the server returned it, without reformatting.
        /// </summary>
        public string Subtotal
        {
            get { return _SubTotal; }
            set { SetProperty(ref _SubTotal, value); }
        }

        public string DiscountAmt
        {
            get { return _DiscountAmt; }
            set { SetProperty(ref _DiscountAmt, value); }
        }

        /// <summary>
        /// Server-supplied discount text, shown as received.
        /// </summary>
        public string DiscountCartMsg
        {
            get { return _DiscountCartMsg; }
            set { SetProperty(ref _DiscountCartMsg, value); }
        }

        public string Total
        {
            get { return _Total; }
            set { SetProperty(ref _Total, value); }
        }

        /// <summary>
        /// Get/Set Next Btn Text
        /// </summary>
        public string NextButtonText
        {
            get { return _NextButtonText; }
            set { SetProperty(ref _NextButtonText, value); }
        }

        /// <summary>
        /// Get Contact Us Tapped Command
        /// </summary>
        public Command ContactUsTapped
        {
            get
            {
                // The command parameter is cast to string; "email" opens the mail composer and any
                // other value dials the phone.
                return _ContactUsTapped ??
                       (_ContactUsTapped = new Command(async (y) =>
                           await ExecuteContactUsCommand(y)));
            }
        }

        /// <summary>
        /// Get AddRemove Tapped Command
        /// </summary>
        public Command AddRemoveTapped
        {
            get
            {
                // The command parameter must be a RecommendedProtocols item; any other type throws
                // inside the handler and is only logged.
                return _AddRemoveTapped ??
                       (_AddRemoveTapped = new Command(async (y) =>
                           await ExecuteAddRemoveTappedCommand(y)));
            }
        }

        /// <summary>
        /// Get See Supplements Tapped Command
        /// </summary>
        public Command SeeSupplementsTapped
        {
            get
            {
                // Also expects a RecommendedProtocols item, which is handed on to the details
                // page.
                return _SeeSupplementsTapped ??
                       (_SeeSupplementsTapped = new Command(async (y) =>
                           await ExecuteSeeSupplementsTappedCommand(y)));
            }
        }

        public Command NextCommand
        {
            get
            {
                // Its behaviour depends on the current NextButtonText; see ExecuteNextCommand.
                return NextBtnCommand ??
                       (NextBtnCommand = new Command(async (y) => await ExecuteNextCommand(y)));
            }
        }

        public Command ShowShopPage
        {
            get
            {
                // The parameter is converted to a string and passed to ShopPage as its choice.
                return ShowShopPageCommand ??
                       (ShowShopPageCommand = new Command(async (y) => await ExecuteShowShopPage(y)));
            }
        }

        /// <summary>
        /// Get Back command
        /// </summary>
        public ICommand ClickRecommendationsBack
        {
            get
            {
                // Unlike the commands above, this getter returns a new Command on every read.
                return new Command(async (x) =>
                    {
                        await ExecuteClickRecommendationsBack(x);
                    });
            }
        }

        /// <summary>
        /// Filled by GetUpsellProducts; it keeps its previous value, null before the first
        /// successful load, when the upsell call fails.
        /// </summary>
        public ObservableCollection<BestSellingProduct> UpsellItems
        {
            get { return _UpsellItems; }
            set
            {
                SetProperty(ref _UpsellItems, value);
            }
        }

        public ICommand AddUpsellProduct
        {
            get
            {
                // Expects a BestSellingProduct as the command parameter; a new Command is created
                // on each read.
                return new Command(async (y) =>
                {
                    await ExecuteAddUpsellProduct(y);
                });
            }
        }



        #endregion

        /// <summary>
        /// Recomendation ViewModel
        /// </summary>
        public RecommendationViewModel(INavigation navigation, RecommendationPage recommendationPage)
        {
            // Nothing is loaded here; the properties stay empty until CheckCustomerStandingOrder
            // and GetRecommendationsAsync are called.
            this.recommendationPageRef = recommendationPage;
            this.navigationRef = navigation;
            
        }

        /// <summary>
        /// API call to get check if customer has standing order
        /// </summary>
        internal async Task CheckCustomerStandingOrder()
        {
            try
            {
                // When offline, the service is never called and only the lost-connection alert is
                // shown.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    Xamarin.Forms.DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    CheckCustomerStandingOrderResponse response = await IocHelper.Resolve<IServiceModule>().CheckIfCustomerHasStandingOrder();
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        
                        // Only this exact message switches the button; a false Success or any
                        // other message leaves it as "CHECKOUT". A null Data throws and is caught
                        // below.
                        if (response.Success && response.Data.Message.Equals("User has standing order"))
                        {
                            NextButtonText = "UPDATE MY NEXT ORDER";
                        }
                    }
                    else
                    {
                        // A non-OK status code shows the generic sync error, and the button text
                        // is left unchanged.
                        await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }
                }
                else
                {
                    await recommendationPageRef.DisplayAlert("", strings.LostInternet, "OK");
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "CheckCustomerStandingOrder()" }});
            }
        }

        /// <summary>
        /// API Call to Get Recommendations
        /// </summary>
        internal async Task GetRecommendationsAsync()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    Xamarin.Forms.DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    // The response's Data is read without a null check, so a successful response
                    // with no data throws and reaches the catch block.
                    GetRecommendationsResponse response = await IocHelper.Resolve<IServiceModule>().GetRecommendedProtocols();
                    
                    if (response.Success)
                    {
                        // Upsells are awaited before any recommendation property is set, and their
                        // errors are swallowed inside GetUpsellProducts, so a failed upsell load
                        // does not block the main data.
                        await GetUpsellProducts();
                        // Replaces the whole collection instead of editing it, so bindings receive
                        // a new instance on every refresh.
                        RecommendedProducts = new ObservableCollection<RecommendedProtocols>(response.Data.Protocols);
                        CustomerFirstName = response.Data.FirstName;
                        double pricePerDay =Convert.ToDouble(response.Data.SubTotal)/ 28;
                        // The "0.00" format rounds to two decimals, so 3.14159 becomes
                        // "$3.14/day".
                        PerDayPrice = "$"+string.Format("{0:0.00}",pricePerDay) + "/day";
                        Subtotal = response.Data.SubTotal;
                        DiscountAmt = response.Data.DiscountAmount;
                        DiscountCartMsg = response.Data.DiscountCartMessage;
                        Total = response.Data.TotalAmount;
                        
                    }
                    else
                    {
                       await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }
                }
                else
                {
                    await recommendationPageRef.DisplayAlert("", strings.LostInternet, "OK");
                }
                // Reached after the success, failure and offline branches alike, so the progress
                // overlay shown above is hidden on every non-throwing path.
                Xamarin.Forms.DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "GetRecommendationsAsync()" }});
                // On an exception the overlay is hidden before the alert, so the two never
                // overlap.
                Xamarin.Forms.DependencyService.Get<IProgressService>().HideProgress();
                await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
            }
        }

        /// <summary>
        /// API Call to Get upsells
        /// </summary>
        /// <returns></returns>
        private async Task GetUpsellProducts()
        {
            try
            {
                // Makes no connectivity check of its own; it relies on the caller having checked,
                // and catches its own errors so the caller carries on.
                BestSellingProductsModel upsellItemsResponse = await IocHelper.Resolve<IServiceModule>().GetBestSellingProductsAsync();
                // When Success is false nothing is assigned and no alert is shown.
                if (upsellItemsResponse.Success)
                {
                    UpsellItems = new ObservableCollection<BestSellingProduct>(upsellItemsResponse.BestSellingProductsData.BestSellingProducts);
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "GetUpsellProducts()" }});
            }
        }

        private async Task ExecuteAddUpsellProduct(object y)
        {
            try
            {

                // The overlay is shown before the cast and the service call; the HideProgress
                // after the try/catch then covers every path, including exceptions.
                Xamarin.Forms.DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                // Throws InvalidCastException for a wrong parameter type, which the catch below
                // logs.
                BestSellingProduct upSellItem = (BestSellingProduct)y;
                IServiceModule serviceModule = IocHelper.Resolve<IServiceModule>();

                // The customer id comes from settings and falls back to an empty string when none
                // is stored; the quantity is always the string "1".
                AddRemoveSupplementToCartRequestModel upsellRequestModel = new AddRemoveSupplementToCartRequestModel()
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    NdcCode = upSellItem.NdcCode,
                    Quantity = "1"

                };

                // The "Add" argument asks the service module for the add operation on this
                // supplement.
                AddRemoveSupplementToCartResponseModel result = await serviceModule.AddRemoveSupplementToCart(upsellRequestModel, "Add");

                if (result.Success == true)
                {
                    // The refresh recomputes totals and upsells, then the page scrolls back to the
                    // top.
                    await GetRecommendationsAsync();
                    await recommendationPageRef.ScrollToTop();
                }
                else
                {
                    // A failed add leaves the cart view unchanged and shows only the generic sync
                    // error.
                    await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "ExecuteRemoveTappedCommand()" }});
            }
            // Sits outside the try/catch, so it runs even after a logged exception; on success,
            // GetRecommendationsAsync has already hidden the overlay once.
            DependencyService.Get<IProgressService>().HideProgress();

        }

        /// <summary>
        /// Contact Us Tapped Command
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private async Task ExecuteContactUsCommand(object y)
        {
            try
            {
                // The match is exact and case-sensitive; a null parameter throws
                // NullReferenceException, which is logged and nothing opens.
                if (((string)y).Equals("email"))
                {
                    await Email.ComposeAsync(new EmailMessage { To = new System.Collections.Generic.List<string> { "info@supplements.example" } });
                    // The return stops the phone dialer from opening after the email composer.
                    return;
                }
                PhoneDialer.Open("+15550100000");
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "ExecuteContactUsCommand()" }});
            }
        }

        /// <summary>
        /// Add/Remove Maintenance to cart Tapped Command
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private async Task ExecuteAddRemoveTappedCommand(object y)
        {
            try
            {
                // The tapped protocol supplies both the id sent to the server and the Active flag
                // used below.
                RecommendedProtocols item = (RecommendedProtocols)y;
                IServiceModule serviceModule = IocHelper.Resolve<IServiceModule>();

                AddRemoveFromCartRequestModel addRemoveProductRequestModel = new AddRemoveFromCartRequestModel()
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    ProtocolId = item.ProtocolId
                };


                // The item's Active flag is passed with the request, so the protocol's current
                // state decides which cart operation the service module runs.
                AddRemoveFromCartResponseModel result = await serviceModule.AddRemoveProductsFromCart(addRemoveProductRequestModel, item.Active);
                // There are three outcomes: OK with success refreshes the page, OK without success
                // shows the server's own message, and any other status shows the generic error.
                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    if (result.Success)
                    {
                        await GetRecommendationsAsync();
                    }
                    else
                    {
                        await recommendationPageRef.DisplayAlert("", result.Data.Message, "OK");
                    }
                }
                else
                {
                    await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "ExecuteAddRemoveTappedCommand()" }});
            }
        }

        /// <summary>
        /// See Supplements tapped execute command
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private async Task ExecuteSeeSupplementsTappedCommand(object y)
        {
            try
            {
                RecommendedProtocols item = (RecommendedProtocols)y;
                // Pushes the details page for the tapped protocol onto the page's navigation
                // stack.
                await recommendationPageRef.Navigation.PushAsync(new ProtocolDetailsPage(item));
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "ExecuteSeeSupplementsTappedCommand()" }});
            }
        }

        /// <summary>
        /// Next tapped execute command
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private async Task ExecuteNextCommand(object y)
        {
            // Exact string comparison with the label set in CheckCustomerStandingOrder; any other
            // label, including the default "CHECKOUT", goes to account creation.
            if (NextButtonText.Equals("UPDATE MY NEXT ORDER"))
            {
                try
                {
                    IServiceModule serviceModule = IocHelper.Resolve<IServiceModule>();

                    // Only the customer id is sent; it is an empty string when settings hold none.
                    ChangeNextOrderRequestModel requestModel = new ChangeNextOrderRequestModel()
                    {
                        Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                        
                    };

                    // The change-order reply is read with the same response type as the
                    // standing-order check.
                    CheckCustomerStandingOrderResponse response = await serviceModule.ChangeNextOrder(requestModel);
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Success==true)
                        {
                            // The server's message is shown first, and the landing page is pushed
                            // only after the alert is dismissed.
                            await recommendationPageRef.DisplayAlert("", response.Data.Message, "OK");
                            await recommendationPageRef.Navigation.PushAsync(new LandingTabbedPage());
                        }
                        else
                        {
                            await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                        }
                    }
                    else
                    {
                        await recommendationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }
                }
                catch (Exception ex)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                        new System.Collections.Generic.Dictionary<string, string> {
                        { "Filename", "RecommendationViewModel.cs" },
                        { "Where", "ExecuteNextCommand()" }});
                }
            }
            else
            {
                // This branch has no try/catch, so a navigation or analytics failure reaches the
                // command; the checkout goal is recorded only after the push completes.
                await recommendationPageRef.Navigation.PushAsync(new CreateAccountPage());
                IocHelper.Resolve<IAnalytics>().TrackGoal("Initiate Checkout", "RECOMMENDATIONS");
            }
        }

        /// <summary>
        /// Show shop page execute command
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        private async Task ExecuteShowShopPage(object y)
        {
            // Convert.ToString turns a null parameter into an empty string instead of throwing.
            string choice=Convert.ToString(y);
            await recommendationPageRef.Navigation.PushAsync(new Evlefen.Views.Shop.ShopPage(choice));

        }

        /// <summary>
        /// Recommendations Back button Tapped Command
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private async Task ExecuteClickRecommendationsBack(object x)
        {
            // Pops from the page's own navigation stack, not from the stored navigationRef.
            await recommendationPageRef.Navigation.PopAsync();
        }
    }
}
