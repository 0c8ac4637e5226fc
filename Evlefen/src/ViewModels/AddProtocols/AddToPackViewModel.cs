 /*
  * Drives the add-to-pack screen. It loads the customer's remaining recommended protocols and the
  * full supplement catalogue from the service module, switches between those two lists, and sends
  * add requests whose reply carries a new subtotal for the right-hand popup. Each network call
  * checks connectivity, shows a progress indicator, branches first on the HTTP status and then on
  * the Success flag, and reports any exception to App Center Crashes instead of rethrowing it. The
  * catalogue is held twice: AllSupplementsListUnfiltered keeps the last full download, and the
  * bound AllSupplementsList is replaced by search or category results built from that copy.
  * Commands are created on first use, and the page passed to the constructor is used for every
  * alert and page push.
  */
 using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.DependencyInjection;
using Evlefen.Views;
using Evlefen.Views.AddProtocols;
using Evlefen.Views.PillDetail;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Evlefen.Views.SupplementCategoriesPopup;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.ViewModels.AddProtocols
{
    public class AddToPackViewModel : BaseViewModel
    {
        /// <summary>
        /// Page given to the constructor; every alert, detail-page push and modal push in this
        /// class goes through it.
        /// </summary>
        readonly AddToPackPage addToPackPageRef;


        private ObservableCollection<Protocol> _remainingProtocols;
        private ObservableCollection<Supplement> _allSupplementsList;
        /// <summary>
        /// Last text-search result; only ExecuteListSearch writes it, and it then becomes the bound
        /// list.
        /// </summary>
        ObservableCollection<Supplement> AllSupplementsListFiltered;
        /// <summary>
        /// Full catalogue from the last successful download, set only in GetAllSupplements. Search,
        /// category filtering and clearing all start from this copy, so it stays null until the
        /// catalogue has loaded once.
        /// </summary>
        ObservableCollection<Supplement> AllSupplementsListUnfiltered;
        Command ShowAllProtocolsClickedCommand;
        Command ShowAllSupplementsClickedCommand;
        Command ListViewItemClickedCommand;
        Command _AllSupplementsListViewItemClickedCommand;
        Command _AddToPackClickedCommand;
        Command _AddSupplementToPackClickedCommand;
        private bool _ShowRightPopup;
        private string _RightPopupProductName;
        private string _RightPopupSubtotal;
        Command _AddMoreClicked;
        Command _ViewOrderClicked;
        Command _SearchCommand;
        Command _ShowCategoriesPopup;
        public ICommand ClosePopupTry { get; }
        private bool _ShowAllSupplements;
        private string _FilterCategoryName;
        private bool _ShowClearFilterButton;
        Command _ClearFilterClicked;

        /// <summary>
        /// Tab underline colours: the protocols tab starts highlighted with the HyperLinkBlue
        /// resource and the catalogue tab starts transparent. Both Execute Show methods swap them.
        /// The resource is read when the view model is built, so that key must already exist in the
        /// application resources.
        /// </summary>
        Color _TopSellingUnderline = (Color)Application.Current.Resources["HyperLinkBlue"];
        Color _AllSellingUnderline = Color.Transparent;
        /// <summary>
        /// Choice passed to the constructor; only the value "AllSupplements" is tested, in
        /// GetRemainingRecommendations.
        /// </summary>
        string UserSelection;
        public Color TopSellingUnderline
        {
            get { return _TopSellingUnderline; }
            set
            {
                SetProperty(ref _TopSellingUnderline, value);
            }
        }

        public Color AllSellingUnderline
        {
            get { return _AllSellingUnderline; }
            set
            {
                SetProperty(ref _AllSellingUnderline, value);
            }
        }
        public ObservableCollection<Protocol> RemainingProtocolsList
        {
            get => _remainingProtocols;
            set
            {
                SetProperty(ref _remainingProtocols, value);
            }
        }
        public ObservableCollection<Supplement> AllSupplementsList
        {
            get => _allSupplementsList;
            set
            {
                SetProperty(ref _allSupplementsList, value);
                OnPropertyChanged(nameof(AllSupplementsList));
            }
        }
        /// <summary>
        /// Starts true, so the recommended-protocols list is visible before any tab is tapped.
        /// </summary>
        bool _ShowRecommendedProtocols = true;
        public Command ShowAllProtocolsClicked
        {
            get
            {
                // Each command is built on its first get and cached in its backing field, so every
                // binding gets the same Command instance.
                return ShowAllProtocolsClickedCommand ??(ShowAllProtocolsClickedCommand = new Command(async () => await ExecuteShowAllProtocolsClicked()));
            }
        }

        public Command ShowAllSupplementsClicked
        {
            get
            {
                return ShowAllSupplementsClickedCommand ?? (ShowAllSupplementsClickedCommand = new Command(async () => await ExecuteShowAllSupplementsClicked()));
            }
        }
        public Command ListViewItemClicked
        {
            get
            {
                // The parameter must be the list's ItemTappedEventArgs, because the handler casts
                // it directly.
                return ListViewItemClickedCommand ?? (ListViewItemClickedCommand = new Command(ExecuteListViewItemClicked));
            }
        }
        public Command AllSupplementsListViewItemClicked
        {
            get
            {
                return _AllSupplementsListViewItemClickedCommand ?? (_AllSupplementsListViewItemClickedCommand = new Command(ExecuteAllSupplementsListViewItemClicked));
            }
        }

        public Command AddToPackClicked
        {
            get
            {
                // The command parameter is the Protocol of the row whose add button was tapped;
                // ExecuteListAddToPackClicked casts it.
                return _AddToPackClickedCommand ?? (_AddToPackClickedCommand = new Command(async (x) => await ExecuteListAddToPackClicked(x)));
            }
        }

        public Command AddSupplementToPackClicked
        {
            get
            {
                // The command parameter is the Supplement whose add button was tapped.
                return _AddSupplementToPackClickedCommand ?? (_AddSupplementToPackClickedCommand = new Command(async (x) => await ExecuteAddSupplementToPackClicked(x)));
            }
        }
        /// <summary>
        /// Shows the confirmation popup. Both add methods set it true after a successful add;
        /// ClosePopupTry and AddMoreClicked set it false.
        /// </summary>
        public bool ShowRightPopup
        {
            get { return _ShowRightPopup; }
            set { SetProperty(ref _ShowRightPopup, value); }

        }
        public string ProductName
        {
            get { return _RightPopupProductName; }
            set { SetProperty(ref _RightPopupProductName, value); }

        }
        public string SubtotalAmount
        {
            get { return _RightPopupSubtotal; }
            set { SetProperty(ref _RightPopupSubtotal, value); }

        }
        public Command AddMoreClicked
        {
            get
            {
                return _AddMoreClicked ?? (_AddMoreClicked = new Command(async () => await ExecuteAddMoreClicked()));
            }
        }
        public Command ViewOrderClicked
        {
            get
            {
                return _ViewOrderClicked ?? (_ViewOrderClicked = new Command(ExecuteViewOrderClicked));
            }
        }
        public bool ShowRecommendedProtocolsView
        {
            get { return _ShowRecommendedProtocols; }
            set { SetProperty(ref _ShowRecommendedProtocols, value); }
        }

        public bool ShowAllSupplementsView
        {
            get { return _ShowAllSupplements; }
            set { SetProperty(ref _ShowAllSupplements, value); }
        }
        /// <summary>
        /// The default command expects the search box's TextChangedEventArgs as its parameter; the
        /// setter lets the view replace it and raises the change notice.
        /// </summary>
        public Command SearchCommand
        {
            get
            {
                return _SearchCommand ?? (_SearchCommand = new Command(ExecuteListSearch));
            }
            set
            {
                _SearchCommand = value;
                OnPropertyChanged(nameof(SearchCommand));
            }
        }
        public Command ShowCategoriesPopup
        {
            get
            {
                return _ShowCategoriesPopup ?? (_ShowCategoriesPopup = new Command(async () => await ExecuteShowCategoriesPopup()));
            }
        }
        public string FilterCategoryName
        {
            get { return _FilterCategoryName; }
            set { SetProperty(ref _FilterCategoryName, value); }
        }

        public bool ShowClearFilterButton
        {
            get { return _ShowClearFilterButton; }
            set { SetProperty(ref _ShowClearFilterButton, value); }
        }
        public Command ClearFilterClicked
        {
            get
            {
                return _ClearFilterClicked ?? (_ClearFilterClicked = new Command(ExecuteClearFilterClicked));
            }
        }
        /// <summary>
        /// Only stores references and wires the back and popup-close commands; no data loads here.
        /// The lists stay empty until GetRemainingRecommendations or a tab command runs.
        /// </summary>
        public AddToPackViewModel(INavigation navigation, AddToPackPage addToPackPage, string choice)
        {
            this.navigationRef = navigation;
            this.addToPackPageRef = addToPackPage;
            UserSelection = choice;

            ClickBack = new Command(async () => await addToPackPage.ExecuteBack());
            ClosePopupTry = new Command(async () => await ExecuteClosePopup());
        }

        /// <summary>
        /// Loads the remaining recommended protocols for the CustomerID kept in settings. Offline,
        /// it shows the lost-internet alert without showing progress. On a non-OK status it shows
        /// the reply's Status text. On OK without Success, the current list is left as it was.
        /// </summary>
        public async Task GetRemainingRecommendations()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    string CustomerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                    var response = await IocHelper.Resolve<IServiceModule>().GetRemainingRecommendations(CustomerID);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        if (response.Success)
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            RemainingProtocolsList = new ObservableCollection<Protocol>(response.Protocols);
                        }
                        // Runs on every OK reply, not only the first. With the choice
                        // "AllSupplements", each refresh, including the one after the popup
                        // closes, switches to the catalogue tab and downloads the catalogue again.
                        if (UserSelection.Equals("AllSupplements"))
                        {
                            await ExecuteShowAllSupplementsClicked();
                        }
                        // Hides the indicator whether or not Success was true, since the earlier
                        // hide runs only on success.
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await addToPackPageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    await addToPackPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with file and method tags and is not rethrown; the
                // indicator is hidden and the sync-problem alert shown.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "GetRemainingRecommendations()"},
            });
                await addToPackPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }


        /// <summary>
        /// Downloads the full catalogue using the same connectivity, progress and status pattern as
        /// GetRemainingRecommendations.
        /// </summary>
        public async Task GetAllSupplements()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    var response = await IocHelper.Resolve<IServiceModule>().GetAllSupplements();
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        if (response.Success)
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            AllSupplementsList = new ObservableCollection<Supplement>(response.Supplements);
                            // A separate collection holds the same Supplement items, so later
                            // filters can replace AllSupplementsList without losing the full set.
                            AllSupplementsListUnfiltered = new ObservableCollection<Supplement>(AllSupplementsList);
                            FilterCategoryName = string.Empty;
                            ShowClearFilterButton = false;
                        }
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await addToPackPageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    await addToPackPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "GetAllSupplements()"},
            });
                await addToPackPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }
        /// <summary>
        /// Opens KCDetailsPage for the tapped protocol with the "AddProtocol" tag. The push is not
        /// awaited, and this handler has no try/catch, so an event argument of the wrong type
        /// throws.
        /// </summary>
        void ExecuteListViewItemClicked(object obj)
        {
            var data = (ItemTappedEventArgs)obj;
            var selectedItem = (Protocol)data.Item;

            addToPackPageRef.Navigation.PushAsync(new KCDetailsPage(selectedItem, "AddProtocol"));

        }

        void ExecuteAllSupplementsListViewItemClicked(object obj)
        {
            try
            {
                // Expects ItemTappedEventArgs whose Item is a Supplement; a cast failure is caught
                // and reported below.
                var data = (ItemTappedEventArgs)obj;
                var selectedItem = (Supplement)data.Item;

                Pill pill = new Pill();
                pill.UnitPrice = selectedItem.Price;
                pill.UniqueId = selectedItem.UniqueId;
                addToPackPageRef.Navigation.PushAsync(new PillDetailPage(pill, null, "AddSupplement"));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteAllSupplementsListViewItemClicked()"},
            });
            }
        }


        /// <summary>
        /// Switches the underline and list visibility before the download is awaited, so the tab
        /// changes at once. Every tap downloads the catalogue again.
        /// </summary>
        private async Task ExecuteShowAllSupplementsClicked()
        {
            TopSellingUnderline = Color.Transparent;
            AllSellingUnderline = (Color)Application.Current.Resources["HyperLinkBlue"];
            ShowRecommendedProtocolsView = false;
            ShowAllSupplementsView = true;
            await GetAllSupplements();
        }

        /// <summary>
        /// Mirror of ExecuteShowAllSupplementsClicked for the protocols tab; every tap reloads the
        /// recommendations.
        /// </summary>
        private async Task ExecuteShowAllProtocolsClicked()
        {
            TopSellingUnderline = (Color)Application.Current.Resources["HyperLinkBlue"];
            AllSellingUnderline = Color.Transparent;
            ShowRecommendedProtocolsView = true;
            ShowAllSupplementsView = false;
            await GetRemainingRecommendations();
        }

        /// <summary>
        /// Adds a recommended protocol to the pack by sending the stored CustomerID and the
        /// protocol's ProtocolId. On success the popup shows the protocol name and the returned
        /// subtotal. On failure it shows the reply's Message, or its Status when the HTTP status is
        /// not OK.
        /// </summary>
        private async Task ExecuteListAddToPackClicked(object obj)
        {
            try
            {
                var selectedItem = (Protocol)obj;

                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    string CustomerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                    var resultAdd = await IocHelper.Resolve<IServiceModule>().AddRecommendedProtocol(new AddRemoveProtocolSuppRequest { Cid = CustomerID, ProtocolId = selectedItem.ProtocolId});
                    if (resultAdd.StatusCode == HttpStatusCode.OK)
                    {
                        if (resultAdd.Success)
                        {
                            if (resultAdd != null)
                            {
                                ShowRightPopup = true;
                                ProductName = selectedItem.ProtocolName;
                                // No currency format is applied; "$" is put in front of SubTotal's
                                // plain ToString. For example, a SubTotal that prints as 42.5
                                // shows as "$42.5".
                                SubtotalAmount = "$" + resultAdd.SubTotal.ToString();
                            }
                        }
                        else
                        {
                            await addToPackPageRef.DisplayAlert("", resultAdd.Message, strings.OK);
                        }
                    }
                    else
                    {
                        await addToPackPageRef.DisplayAlert("", resultAdd.Status, strings.OK);
                    }
                    // Hidden once after all reply branches. Because DisplayAlert is awaited until
                    // it is dismissed, the indicator stays up behind any error alert.
                    DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    await addToPackPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteListAddToPackClicked()"},
            });
                await addToPackPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }


        /// <summary>
        /// Same flow as ExecuteListAddToPackClicked for one catalogue item. The supplement's
        /// UniqueId is sent in the request's NdcCode field, and the popup shows the supplement's
        /// ProductName.
        /// </summary>
        private async Task ExecuteAddSupplementToPackClicked(object obj)
        {
            try
            {
                var selectedItem = (Supplement)obj;


                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    string CustomerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                    var resultAdd = await IocHelper.Resolve<IServiceModule>().AddSupplement(new AddRemoveProtocolSuppRequest { Cid = CustomerID, NdcCode = selectedItem.UniqueId });
                    if (resultAdd.StatusCode == HttpStatusCode.OK)
                    {
                        if (resultAdd.Success)
                        {
                            if (resultAdd != null)
                            {
                                ShowRightPopup = true;
                                ProductName = selectedItem.ProductName;
                                SubtotalAmount = "$" + resultAdd.SubTotal.ToString();
                            }
                        }
                        else
                        {
                            await addToPackPageRef.DisplayAlert("", resultAdd.Message, strings.OK);
                        }
                    }
                    else
                    {
                        await addToPackPageRef.DisplayAlert("", resultAdd.Status, strings.OK);
                    }
                    DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    await addToPackPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteAddSupplementToPackClicked()"},
            });
                await addToPackPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }
        /// <summary>
        /// Closing the popup also reloads the recommendations, so the protocols list reflects the
        /// pack after the add.
        /// </summary>
        async Task ExecuteClosePopup()
        {
            ShowRightPopup = false;
            await GetRemainingRecommendations();
        }
        /// <summary>
        /// Does the same as ExecuteClosePopup: it hides the popup and reloads the recommendations.
        /// </summary>
        async Task ExecuteAddMoreClicked()
        {
            ShowRightPopup = false;
            await GetRemainingRecommendations();
        }

        /// <summary>
        /// Case-insensitive substring search on ProductName over the full catalogue copy. For
        /// example, typing "vit" keeps an item named "Vitamin D3". The search always starts from
        /// AllSupplementsListUnfiltered, not from any category result that is showing.
        /// </summary>
        void ExecuteListSearch(object obj)
        {
            try
            {
                var data = (TextChangedEventArgs)obj;

                if (string.IsNullOrEmpty(data.NewTextValue))
                {
                    // Empty or cleared text restores the list by reference: the bound list becomes
                    // the unfiltered collection object itself.
                    AllSupplementsList = AllSupplementsListUnfiltered;
                }
                else
                {

                    AllSupplementsListFiltered = new ObservableCollection<Supplement>(AllSupplementsListUnfiltered.Where(x => x.ProductName.ToLower().Contains(data.NewTextValue.ToLower())));
                    AllSupplementsList = AllSupplementsListFiltered;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteListSearch()"},
            });
            }
        }



        /// <summary>
        /// Fetches the supplement categories without a connectivity check or progress indicator. If
        /// the reply is OK, it opens CategoriesPopup modally and listens for the chosen category
        /// name; otherwise it shows the sync-problem alert.
        /// </summary>
        async Task ExecuteShowCategoriesPopup()
        {
            try
            {
                var response = await IocHelper.Resolve<IServiceModule>().GetAllSupplementCategories();
                if (response.StatusCode == HttpStatusCode.OK && response != null)
                {
                    // Drops any handler from an earlier opening, so each category message is
                    // handled once rather than once per time the popup was shown.
                    MessagingCenter.Unsubscribe<string>("SupplementsFilterCriteria", "SupplementsFilterCriteria");


                    // PushModalAsync completes when the popup is shown, not when it closes, so the
                    // subscription below is in place while the user picks.
                    await addToPackPageRef.Navigation.PushModalAsync(new CategoriesPopup(response));

                    ShouldNotRefresh = true;

                    // The handler stays registered after the popup closes, until the next opening
                    // replaces it. Each message sets the filter label, rebuilds the bound list and
                    // shows the clear-filter button.
                    MessagingCenter.Subscribe<string>("SupplementsFilterCriteria", "SupplementsFilterCriteria", (arg) =>
                    {
                        FilterCategoryName = arg;
                        // Keeps items whose Categories contain an element equal to the message
                        // string. A category with no matching items yields an empty list.
                        var result = AllSupplementsListUnfiltered.Where(x => x.Categories.Any(y => y.Equals(arg)));
                        // Count() runs the query once for this log line, and the collection
                        // constructor below runs it again.
                        Console.WriteLine("result:: " + result.Count().ToString());
                        AllSupplementsList = new ObservableCollection<Supplement>(result);
                        ShowClearFilterButton = true;
                    });
                }
                else
                {
                    await addToPackPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteShowCategoriesPopup()"},
            });
            }
        }

        /// <summary>
        /// Restores the full catalogue by reference, clears the category label and hides its
        /// button. This also drops any search result that is showing.
        /// </summary>
        void ExecuteClearFilterClicked(object obj)
        {
            try
            {
                AllSupplementsList = AllSupplementsListUnfiltered;
                FilterCategoryName = string.Empty;
                ShowClearFilterButton = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                { "Filename", "AddToPackViewModel.cs" },
                { "Where", "ExecuteClearFilterClicked()"},
            });
            }
        }

        /// <summary>
        /// Pops this page off the stored navigation stack without awaiting the pop.
        /// </summary>
        void ExecuteViewOrderClicked(object obj)
        {
            navigationRef.PopAsync();
        }
        /// <summary>
        /// Pops the page like ExecuteViewOrderClicked does.
        /// </summary>
        void ExecuteClickBack(object obj)
        {
            navigationRef.PopAsync();
        }
    }
}
