/*
 * Loads one past order by transaction ID and presents it: the totals as dollar text, optional
 * discount, referral, refund and duties rows, and a grouped list of protocols with their pills.
 * GetData fetches through GetOrderDetails, which stores the protocols in _allGroups, and then
 * UpdateListContent turns them into OrderGroup items for OrderDataList. The amount properties add
 * their own currency prefix, so callers assign bare numbers from the server. A failed fetch shows
 * an alert and leaves earlier values in place.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Evlefen
{
    public class OrderDetailViewModel : BaseViewModel
    {
        

        private OrderDetailPage orderDetailPageRef;
        /// <summary>
        /// Raw protocols from the last successful fetch; null until then, and while it is null
        /// UpdateListContent does nothing.
        /// </summary>
        public ObservableCollection<Protocol> _allGroups;
        /// <summary>
        /// Groups built from _allGroups; each UpdateListContent call replaces this with a new
        /// collection.
        /// </summary>
        public ObservableCollection<OrderGroup> _expandedGroups;

        private String _ordernumber = string.Empty;
        private String _orderDate = string.Empty;
        /// <summary>
        /// The defaults are written straight to the fields already formatted, bypassing the
        /// prefixing setters.
        /// </summary>
        private String _subtotal = "$0.00";
        private String _shipping = "$0.00";
        private String _taxamount = "$0.00";
        private String _discountamount = "$0.00";
        private String _grandtotal = "$0.00";
        private String _refundamount = "$0.00";
        private String _discountrate = string.Empty;
        private String _referraldiscount = "$0.00";
        private String _DutiesAmount = "$0.00";
        private bool _ShowDiscountLbl;
        private bool _ShowAddDiscountLbl;
        private bool _ShowRefundLbl;
        private bool _ShowDutiesLbl;

        private ObservableCollection<OrderGroup> orderDataList;
        public ObservableCollection<OrderGroup> OrderDataList { get => orderDataList; set => SetProperty(ref this.orderDataList, value, "OrderDataList"); }
        public String OrderNumber { get => _ordernumber; set => SetProperty(ref this._ordernumber, value,"OrderNumber"); }
        public String OrderDate { get => _orderDate; set => SetProperty(ref this._orderDate, value, "OrderDate"); }
        /// <summary>
        /// These setters prefix what they are given: assigning 12.50 stores $12.50. Reading a value
        /// and assigning it back adds a second prefix, giving $$12.50, so only raw server amounts
        /// should be assigned.
        /// </summary>
        public String Subtotal { get => _subtotal; set => SetProperty(ref this._subtotal, "$"+ value, "Subtotal"); }
        public String Shipping { get => _shipping; set => SetProperty(ref this._shipping, "$"+ value, "Shipping"); }
        public String TaxAmount { get => _taxamount; set => SetProperty(ref this._taxamount, "$"+value, "TaxAmount"); }
        /// <summary>
        /// Discounts read as negative: 5.00 becomes -$5.00.
        /// </summary>
        public String DiscountAmount { get => _discountamount; set => SetProperty(ref this._discountamount, "-$"+value, "DiscountAmount"); }
        public String GrandTotal { get => _grandtotal; set => SetProperty(ref this._grandtotal, "$"+value, "GrandTotal"); }
        public String RefundAmount { get => _refundamount; set => SetProperty(ref this._refundamount, "$"+value, "RefundAmount"); }
        /// <summary>
        /// The rate gets a leading space and a trailing percent sign: 10 becomes ' 10%'.
        /// </summary>
        public String DiscountRate { get => _discountrate; set => SetProperty(ref this._discountrate, " "+value+"%", "DiscountRate"); }
        public String ReferralDiscount { get => _referraldiscount; set => SetProperty(ref this._referraldiscount, "$"+value, "ReferralDiscount"); }
        public String DutiesAmount { get => _DutiesAmount; set => SetProperty(ref this._DutiesAmount, "$" + value, "DutiesAmount"); }
        public bool ShowDiscountLbl { get => _ShowDiscountLbl; set => SetProperty(ref this._ShowDiscountLbl, value, "ShowDiscountLbl"); }
        public bool ShowAddDiscountLbl { get => _ShowAddDiscountLbl; set => SetProperty(ref this._ShowAddDiscountLbl, value, "ShowAddDiscountLbl"); }
        public bool ShowRefundLbl { get => _ShowRefundLbl; set => SetProperty(ref this._ShowRefundLbl, value, "ShowRefundLbl"); }
        public bool ShowDutiesLbl { get => _ShowDutiesLbl; set => SetProperty(ref this._ShowDutiesLbl, value, "ShowDutiesLbl"); }




        public OrderDetailViewModel(INavigation navigation, OrderDetailPage orderDetailPage)
        {
            this.navigationRef = navigation;
            this.orderDetailPageRef = orderDetailPage;

            // Configures the shared header for this page: back arrow, white background, navy title
            // and no right-hand menu.
            ShowBackButton = true;
            BackLogoSource = "resource://Evlefen.Images.arrow-light-blue-back.svg";
            IsHeaderTextVisible = true;
            HeaderBgColor = Color.White;
            HeaderText = "Order history";
            HeaderTextColor = (Color)Application.Current.Resources["NavyBlue"];
            ShowRightNavMenu = false;
            ClickBack = new Command( ExecuteBack);
        }

        /// <summary>
        /// The fetch has to finish before the list is built, because UpdateListContent reads the
        /// _allGroups that GetOrderDetails fills.
        /// </summary>
        internal async Task GetData(String transactionID)
        {
            await GetOrderDetails(transactionID);
            UpdateListContent();
        }

        private async Task GetOrderDetails(String transactionID)
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                // With no customer ID stored, the empty default is sent to the service unchanged.
                string customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("CustomerID", string.Empty) !;
                CurrentOrderModel currentOrderModel = await IocHelper.Resolve<IServiceModule>().GetOrder(customerId,transactionID);
                // Both the HTTP status and the response's Success flag have to hold; otherwise the
                // server's Status text is shown.
                if (currentOrderModel.StatusCode == HttpStatusCode.OK && currentOrderModel.Success)
                {
                    this._allGroups = new ObservableCollection<Protocol>(currentOrderModel.Data.Protocols);


                    // An unparseable order date leaves OrderDate at its previous value, which is
                    // empty on first load. A parsed date shows as the abbreviated month, the day
                    // and the four-digit year.
                    if (DateTime.TryParse(currentOrderModel.Data.OrderDate, out DateTime date))
                    {
                        OrderDate = date.ToString("MMM d, yyyy");
                    }
                    OrderNumber = currentOrderModel.Data.OrderNo;
                    Subtotal = currentOrderModel.Data.SubTotal;
                    Shipping = currentOrderModel.Data.Shipping;
                    TaxAmount = currentOrderModel.Data.TaxAmount;
                    GrandTotal = currentOrderModel.Data.GrandTotal;
                    // Each optional row is shown only when its amount is above zero; a missing or
                    // non-numeric amount hides it.
                    if (Double.TryParse(currentOrderModel.Data.DiscountAmount, out double discountAmount) && discountAmount > 0)
                    {
                        ShowDiscountLbl = true;
                        DiscountAmount = currentOrderModel.Data.DiscountAmount;
                        // The rate is written only when the discount row is shown.
                        DiscountRate = currentOrderModel.Data.DiscountRate;
                    }
                    else
                    {
                        ShowDiscountLbl = false;
                    }
                    if (Double.TryParse(currentOrderModel.Data.ReferralDiscount, out double referralDiscount) && referralDiscount > 0)
                    {
                        ReferralDiscount = currentOrderModel.Data.ReferralDiscount;
                        ShowAddDiscountLbl = true;
                    }
                    else
                    {
                        ShowAddDiscountLbl = false;
                    }
                    if (Double.TryParse(currentOrderModel.Data.RefundAmount, out double refundAmount) && refundAmount > 0)
                    {
                        RefundAmount = currentOrderModel.Data.RefundAmount;
                        ShowRefundLbl = true;
                    }
                    else
                    {
                        ShowRefundLbl = false;
                    }

                    if (Double.TryParse(currentOrderModel.Data.DutiesAmount, out double dutiesAmount) && dutiesAmount > 0)
                    {
                        DutiesAmount = currentOrderModel.Data.DutiesAmount;
                        ShowDutiesLbl = true;
                    }
                    else
                    {
                        ShowDutiesLbl = false;
                    }

                    // On success the progress indicator stays up until every field is set; the
                    // failure branch hides it before its alert.
                    DependencyService.Get<IProgressService>().HideProgress();

                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    await orderDetailPageRef.DisplayAlert("", currentOrderModel.Status, strings.OK);
                }
            }
            else
            {
                await orderDetailPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        /// <summary>
        /// Builds one OrderGroup per protocol, carrying its name, price and expanded flag. Pills
        /// are added only for expanded protocols, so a collapsed one appears as a header with no
        /// rows. Assigning a fresh collection to OrderDataList replaces the whole list instead of
        /// editing it in place.
        /// </summary>
        public void UpdateListContent()
        {
                if (_allGroups == null)
                    return;
                _expandedGroups = new ObservableCollection<OrderGroup>();
                foreach (var group in _allGroups)
                {
                    var newGroup = new OrderGroup(group.ProtocolName, group.Price, group.Expanded);
                    if (group.Expanded)
                    {
                        foreach (var item in group.Pills)
                            newGroup.Add(item);
                    }
                    _expandedGroups.Add(newGroup);
                }
                OrderDataList = _expandedGroups;
        }
        void ExecuteBack()
        {
            // The pop is started and not awaited, so this method returns before the navigation
            // completes.
            navigationRef.PopAsync();

        }


    }
}
