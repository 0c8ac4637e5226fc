/*
 * Shows the signed-in customer's order history. The constructor styles a white header with navy
 * text, hands the menu and home taps to the page, and starts loading the orders. Loading checks
 * connectivity, shows a progress view, fetches all orders for the stored customer ID, and on
 * success replaces OrderDataList, which the page binds to. A failed reply or lost connection ends
 * in an alert on the page.
 */
using Evlefen.DependencyInjection;
using Evlefen.Views.History;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Evlefen.BusinessObjects;
using System.Net;
using Evlefen.AnalyticsService;

namespace Evlefen.ViewModels.History
{
    public class OrderHistoryViewModel : BaseViewModel
    {
        #region Variables
        readonly OrderHistoryPage orderHistoryPageRef;
        ObservableCollection<Transaction> orderDataList;
        string _OrderDisplayDate;
        #endregion Variables

        #region Binding Properties
        /// <summary>
        /// Gets or sets the order data list.
        /// </summary>
        /// <value>The order data list.</value>
        public ObservableCollection<Transaction> OrderDataList
        {
            get
            {
                return orderDataList;
            }
            set
            {
                SetProperty(ref orderDataList, value);
            }
        }

        /// <summary>
        /// Gets or sets the order display date.
        /// </summary>
        /// <value>The order display date.</value>
        public string OrderDisplayDate
        {
            get { return _OrderDisplayDate; }
            set { SetProperty(ref _OrderDisplayDate, value); }
        }
        #endregion Binding Properties

        #region Constructor
        /// <summary>
        /// GetAllOrders is started here without being awaited, so the constructor returns before
        /// the orders arrive and OrderDataList stays null until then.
        /// </summary>
        public OrderHistoryViewModel(INavigation navigation, OrderHistoryPage orderHistoryPage)
        {
            this.navigationRef = navigation;
            this.orderHistoryPageRef = orderHistoryPage;

            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-navy.svg";
            IsHeaderTextVisible = true;
            HeaderText = "Order history";
            HeaderBgColor = Color.White;
            HeaderTextColor = (Color)Application.Current.Resources["NavyBlue"];

            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-navy.svg";
            // The lambdas capture the page parameter, so they call the same page the view model
            // was built for.
            ClickMenu = new Command(() => orderHistoryPage.ExecuteMenuClicked());
            ClickHome = new Command(() => orderHistoryPage.ExecuteHomeClicked());

            //Execute method on intialisation
            GetAllOrders();
        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// Gets all orders.
        /// </summary>
        /// <returns>The all orders.</returns>
        private async Task GetAllOrders()
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                // Loading View
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                // When no customer ID is stored, the empty string is sent to the service as it is.
                string customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                AllOrdersModel allOrdersModel = await IocHelper.Resolve<IServiceModule>().GetAllOrders(customerId);

                // The progress view is hidden in both branches before anything else runs, so an
                // alert never appears on top of it.
                if (allOrdersModel.StatusCode == HttpStatusCode.OK)
                {
                    //Stopping loading view
                    DependencyService.Get<IProgressService>().HideProgress();
                    // A 200 reply with Success false leaves the current list untouched and shows
                    // no alert.
                    if (allOrdersModel.Success)
                    { 
                        // A new collection is assigned rather than the old one refilled, so
                        // SetProperty raises a change notification for the whole list.
                        OrderDataList = new ObservableCollection<Transaction>(allOrdersModel.Transactions);
                    }
                }
                else
                {
                    //Stopping loading view
                    DependencyService.Get<IProgressService>().HideProgress();
                    await orderHistoryPageRef.DisplayAlert("", allOrdersModel.Status, strings.OK);
                }

            }
            else
            {
                // No progress view was shown on this path, so none needs hiding.
                await orderHistoryPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        #endregion Methods
    }
}
