/*
 * Drives a shop page that lists supplements under two tabs, best sellers and all, and changes cart
 * quantities. GetTopOrAllSupplements loads the full list into a private backing collection. Both
 * tab commands rebuild AllProducts from that collection and swap the two underline colors that
 * mark the active tab. Add and remove taps send one-unit requests to the service module; on
 * success they adjust the product's AddedQuantityCount string locally instead of reloading. The
 * choice string passed to the constructor decides only which tab shows after a load.
 */
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects.Model.Shop;
using Evlefen.DependencyInjection;
using Evlefen.Views.Assessment;
using Evlefen.Views.PillDetail;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Shop
{
    public class ShopViewModel : BaseViewModel
    {
        /// <summary>
        /// Page used for alerts, modal detail pages and back navigation.
        /// </summary>
        private Evlefen.Views.Shop.ShopPage ShopPageRef;

        #region Define Dynamic Properties & Commands

        private ObservableCollection<Product> _AllProducts;
        /// <summary>
        /// Items currently bound to the list. Each tab switch or load replaces the whole
        /// collection, and SetProperty raises the change notification.
        /// </summary>
        public ObservableCollection<Product> AllProducts
        {
            get { return _AllProducts; }
            set { SetProperty(ref _AllProducts, value); }
        }

        /// <summary>
        /// Full list from the last load; both tabs filter from this, so they stay empty until
        /// GetTopOrAllSupplements succeeds.
        /// </summary>
        private ObservableCollection<Product> _AllProductsUnFiltered = new ObservableCollection<Product>();

        private Command ShowTopSellingProtocolsClickedCommand;
        /// <summary>
        /// Each command is created on first read and then cached, so bindings keep the same
        /// instance.
        /// </summary>
        public Command ShowTopSellingProtocolsClicked => ShowTopSellingProtocolsClickedCommand ?? (ShowTopSellingProtocolsClickedCommand = new Command(ExecuteShowTopSellingProtocolsClicked));
        private Command ShowAllSupplementsClickedCommand;
        public Command ShowAllSupplementsClicked => ShowAllSupplementsClickedCommand ?? (ShowAllSupplementsClickedCommand = new Command(ExecuteShowAllSupplementsClicked));

        /// <summary>
        /// The starting colors match the best-seller tab, which GetTopOrAllSupplements shows first.
        /// </summary>
        private Color _TopSellingUnderline = (Color)Xamarin.Forms.Application.Current.Resources["HyperLinkBlue"];
        public Color TopSellingUnderline
        {
            get { return _TopSellingUnderline; }
            set { SetProperty(ref _TopSellingUnderline, value); }
        }

        private Color _AllSellingUnderline = Color.Transparent;
        public Color AllSellingUnderline
        {
            get { return _AllSellingUnderline; }
            set { SetProperty(ref _AllSellingUnderline, value); }
        }


        private Command MinusTappedCommand;
        /// <summary>
        /// The minus button binds here; it forwards to ExecuteMinusTappedCommand, which sends a
        /// "Remove" request.
        /// </summary>
        public Command RemoveTapped =>
           MinusTappedCommand ?? (MinusTappedCommand = new Command(async (x) => { await ExecuteMinusTappedCommand(x); }));

        private Command AddTappedCommand;
        public Command AddTapped =>
           AddTappedCommand ?? (AddTappedCommand = new Command(async (x) => { await ExecuteAddTappedCommand(x); }));

        /// <summary>
        /// Unlike the cached commands, this builds a new Command on every read.
        /// </summary>
        public ICommand InfoTapped => new Command(async (x) => { await ExecuteInfoTapped(x); });

        #region RownAndGridView

        private Command ClickShopBackCommand;
        public Command ClickShopBack => ClickShopBackCommand ?? (ClickShopBackCommand = new Command(async () => await ExecuteClickBackCommand()));

        #endregion

        #endregion

        #region Declare Constructor

        /// <summary>
        /// Only the exact value "AllSupplements" switches to the all tab after a load; any other
        /// value keeps best sellers.
        /// </summary>
        private string UserSelection;
        public ShopViewModel(Evlefen.Views.Shop.ShopPage shopPage, string choice)
        {
            ShopPageRef = shopPage;
            UserSelection = choice;
        }
        #endregion

        /// <summary>
        /// Without internet access it only shows an alert, and the progress indicator is neither
        /// shown nor hidden.
        /// </summary>
        public async Task GetTopOrAllSupplements()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    IServiceModule service = IocHelper.Resolve<IServiceModule>();
                    ShoppingSupplementsResponse result = await service.GetShoppingSupplementsAsync();
                    _AllProductsUnFiltered = new ObservableCollection<Product>(result.Data.Products);
                    // Best sellers are the default view. For example, 10 loaded products with 3
                    // flagged BestSeller leave 3 items in AllProducts.
                    AllProducts = new ObservableCollection<Product>(_AllProductsUnFiltered.Where(x => x.BestSeller));
                    // This runs after the filtered assignment, so within the same call the full
                    // list replaces the best-seller list.
                    if(UserSelection.Equals("AllSupplements")) { ExecuteShowAllSupplementsClicked(); }
                }
                catch (Exception ex)
                {
                    // Failures are logged and shown as a sync problem; the list keeps its previous
                    // contents.
                    Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "Filename", "ShopViewModel.cs" }, { "Where", "GetTopOrAllSupplements()" } }); //Adds Crash file
                    await ShopPageRef.DisplayAlert("", strings.ProblemInSync, "OK");

                }
                // Runs after both success and a handled failure, closing the indicator opened
                // above.
                DependencyService.Get<IProgressService>().HideProgress();
            }
            else
            {
                await ShopPageRef.DisplayAlert("", strings.LostInternet, "OK");
            }
        }




        #region Declare Command Executive
        private void ExecuteShowTopSellingProtocolsClicked()
        {
            // Filters into a fresh collection, so the unfiltered list is left unaltered.
            AllProducts = new ObservableCollection<Product>(_AllProductsUnFiltered.Where(x => x.BestSeller));
            TopSellingUnderline = (Color)Xamarin.Forms.Application.Current.Resources["HyperLinkBlue"];
            AllSellingUnderline = Color.Transparent;
        }
        private void ExecuteShowAllSupplementsClicked()
        {
            // Binds the backing collection itself, not a copy, so AllProducts and
            // _AllProductsUnFiltered are the same instance until the next switch or load.
            AllProducts = _AllProductsUnFiltered;
            TopSellingUnderline = Color.Transparent;
            AllSellingUnderline = (Color)Xamarin.Forms.Application.Current.Resources["HyperLinkBlue"];
        }

        private async Task ExecuteAddTappedCommand(object x)
        {
            Product p = (Product)x;
            await PerfromAddRemoveFromCart("Add", p);
            return;
        }
        private async Task ExecuteInfoTapped(object obj)
        {
            Product p = (Product)obj;
            // Opens the product details modally, keyed by the product's NdcCode.
            await ShopPageRef.Navigation.PushModalAsync(new PillDetailWeb(p.NdcCode));
            return;
        }
        private async Task ExecuteMinusTappedCommand(object x)
        {
            Product p = (Product)x;
            await PerfromAddRemoveFromCart("Remove", p);
        }

        /// <summary>
        /// The choice is sent to the service as the action and also picks the local update: exactly
        /// "Add" increments the count, and any other value decrements it.
        /// </summary>
        private async Task PerfromAddRemoveFromCart(string choice, Product product)
        {
            try
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                IServiceModule service = IocHelper.Resolve<IServiceModule>();
                var requestModel = new AddRemoveSupplementToCartRequestModel
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    NdcCode = product.NdcCode,
                    Quantity = "1"
                };

                // Unlike the protocol page, this checks only Success and does not look at the HTTP
                // status code.
                var result = await service.AddRemoveSupplementToCart(requestModel, choice);
                if (result.Success)
                {
                    if (choice.Equals("Add"))
                    {
                        // The count is stored as a string, so "2" becomes "3". A null count
                        // converts to 0 and gives "1".
                        product.AddedQuantityCount = (Convert.ToInt32(product.AddedQuantityCount) + 1).ToString();
                    }
                    else
                    {
                        // Removing from "0" gives -1, which is clamped back to "0", so the count
                        // never goes negative. A non-numeric count throws a FormatException, which
                        // the catch below handles.
                        int newCount = Convert.ToInt32(product.AddedQuantityCount) - 1;
                        if (newCount >= 0) { product.AddedQuantityCount = newCount.ToString(); }
                        else { product.AddedQuantityCount = "0"; }
                    }
                }
                else
                {
                    // On failure the count stays unchanged and the server's message is shown.
                    await ShopPageRef.DisplayAlert("", result.Data.Message, "OK");
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "Filename", "ShopViewModel.cs" }, { "Where", "PerfromAddRemoveFromCart()" } }); //Adds Crash file
                await ShopPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
            }
            // Hides the indicator after both success and handled errors, matching the ShowProgress
            // call at the start.
            DependencyService.Get<IProgressService>().HideProgress();
        }


        private async Task ExecuteClickBackCommand()
        {
            // Pops the shop page from the navigation stack of the page passed to the constructor.
            await ShopPageRef.Navigation.PopAsync();
        }
        #endregion
    }
}
