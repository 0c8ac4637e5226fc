/*
 * Shows one recommended protocol's details and lets the user remove a supplement from the cart.
 * The constructor copies the name, reason, pricing and products from the given
 * RecommendedProtocols into bindable properties once, so later changes to that object do not reach
 * the view. A removal calls the service module's cart endpoint with "Remove" and, if it succeeds,
 * alerts the user and leaves the page. The back command pops the page through the page's own
 * navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects.Model.Shop;
using Evlefen.DependencyInjection;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Recommendations
{
    public class ProtocolDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Page used to show alerts and, in GoBack, to reach its navigation stack.
        /// </summary>
        Views.Recommendations.ProtocolDetailsPage ProtocolDetailsPageRef;
        public string ProtocolName { get; set; }
        public string TheWhy { get; set; }
        public string Price { get; set; }
        public bool StrikeThroughPrice { get; set; }
        public string ProtocolDiscountAmount { get; set; }

        /// <summary>
        /// The getter builds a new Command on every read, so each binding holds whichever instance
        /// it read.
        /// </summary>
        public ICommand ClickAssessmentBack => new Command(async () => await GoBack());

        public ObservableCollection<Product> ProductList { get; set; }

        /// <summary>
        /// This property will verify whether a recommended products added by user previously.
        /// if user added this products previously in that case we will show delete button otherwise not.
        /// </summary>
        public bool ShowRemoveBtn { get; set; }

        /// <summary>
        /// This command will reomve product from shopping cart
        /// </summary>
        public ICommand RemoveSupplement => new Command(async (obj) => await ExecuteRemoveSupplement(obj));

        /// <summary>
        /// recommendedProtocols, its ProtocolName and its Products must be non-null, because the
        /// string comparison and the collection copy below would throw otherwise.
        /// </summary>
        public ProtocolDetailsViewModel(Xamarin.Forms.INavigation navigation,
            Views.Recommendations.ProtocolDetailsPage protocolDetailsPage,
            RecommendedProtocols recommendedProtocols)
        {
            navigationRef = navigation;
            ProtocolDetailsPageRef = protocolDetailsPage;
            ProtocolName = recommendedProtocols.ProtocolName;
            TheWhy = recommendedProtocols.TheWhy;
            Price = recommendedProtocols.Price;
            StrikeThroughPrice = recommendedProtocols.StrikeThroughPrice;
            ProtocolDiscountAmount = recommendedProtocols.ProtocolDiscountAmount;
            // Copies the products into a new collection, so changing this list does not change the
            // source list.
            ProductList = new ObservableCollection<Product>(recommendedProtocols.Products);

            // Ordinal, case-sensitive match: only these two exact names enable removal, and any
            // other name leaves ShowRemoveBtn false.
            if (ProtocolName.Equals("Supplements Added") ||
                ProtocolName.Equals("Add On"))
            {
                ShowRemoveBtn = true;
            }
        }

        #region Execute Commands

        /// <summary>
        /// This method will remove supplement product with the help of api call.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private async Task ExecuteRemoveSupplement(object obj)
        {
            try
            {
                // A command parameter that is not a Product throws here and is handled by the
                // catch below.
                Product product = (Product)obj;
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                // The customer id comes from settings and falls back to an empty string when none
                // is stored. Each call removes one unit, keyed by the product's UniqueId.
                var addRemoveRequest = new AddRemoveSupplementToCartRequestModel
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    NdcCode = product.UniqueId,
                    Quantity = "1"
                };
                var result = await serviceModule.AddRemoveSupplementToCart(addRemoveRequest, "Remove");
                // There are two checks: a non-OK HTTP status shows the generic sync message, and
                // an OK status defers to the server's Success flag and message.
                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    if (result.Success)
                    {
                        await ProtocolDetailsPageRef.DisplayAlert("", result.Data.Message, strings.OK);
                        // Only a successful removal closes this page, after the user dismisses the
                        // alert; a failure keeps the page open.
                        await navigationRef.PopAsync();
                    }
                    else
                        await ProtocolDetailsPageRef.DisplayAlert("", result.Data.Message, "OK");
                }
                else
                {
                    await ProtocolDetailsPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            catch (System.Exception ex)
            {
                // No progress indicator is used here, so an error needs no cleanup.
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>
                { { "Filename", "ProtocolDetailsViewModel.cs" }, { "Where", "ExecuteRemoveSupplement()" } });
                await ProtocolDetailsPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
            }
        }

        /// <summary>
        /// This command will navigate us to previous page.
        /// </summary>
        /// <returns></returns>
        private async Task GoBack()
        {
            // Uses the page's Navigation rather than navigationRef, which ExecuteRemoveSupplement
            // uses.
            await ProtocolDetailsPageRef.Navigation.PopAsync();
        }
        #endregion
    }
}
