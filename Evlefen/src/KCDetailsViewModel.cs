/*
 * Backs the supplement detail screen for one protocol. The constructor picks add or detail mode
 * from the fromPage argument, fills name, price, pill list and the optional "why" text from the
 * passed Protocol, and wires the back command to the page. Tapping a pill opens its detail page.
 * The add-or-remove command sends an add (in add mode) or a removal request for the tapped pill
 * under the current protocol and customer id. The popup commands close the right-hand popup and pop one or two pages off the
 * navigation stack.
 */
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.Views;
using Evlefen.Views.PillDetail;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace Evlefen
{
    public class KCDetailsViewModel : BaseViewModel
    {
       readonly KCDetailsPage KcDetailsPageRef;

        public KCDetailsViewModel(INavigation navigation, KCDetailsPage kCDetailsPage, Protocol selectedItem, string fromPage = null)
        {
            currentItem = selectedItem;
            navigationRef = navigation;
            KcDetailsPageRef = kCDetailsPage;

            // Only the exact text "AddProtocol" selects add mode; null, empty or any other value
            // falls through to detail mode.
            if (!string.IsNullOrEmpty(fromPage) && fromPage.Equals("AddProtocol"))
            {
                HeaderText = "Add to pack";
                ShowAddBtn = true;
            }
            else
            {
                HeaderText = "Supplement Details";

                // In detail mode the remove button shows for every protocol whose id does not
                // equal "10801". In add mode the remove button is never shown.
                if (!selectedItem.ProtocolId.Equals("10801"))
                {
                    ShowRemoveBtn = true;
                }
            }

            ClickBack = new Command(async () => await kCDetailsPage.ExecuteBack());

            // The text is always copied, but the section flag is only raised for non-whitespace
            // text. It is never lowered, so an empty "why" keeps the section hidden.
            WhyLoveText = selectedItem.TheWhy;
            if (!string.IsNullOrWhiteSpace(selectedItem.TheWhy))
            {
                ShowWhyLoveSection = true;
            }
            ProtocolName = selectedItem.ProtocolName;
            ProtocolPrice = selectedItem.Price;
            ProtocolPillsList = selectedItem.Pills;
        }

        /// <summary>
        /// Protocol Name
        /// </summary>
        private string _ProtocolName;
        public string ProtocolName
        {
            get => _ProtocolName;
            set => SetProperty(ref _ProtocolName, value, nameof(ProtocolName));
        }

        /// <summary>
        /// Protocol Price
        /// </summary>
        private string _ProtocolPrice;
        public string ProtocolPrice
        {
            get => _ProtocolPrice;
            set => SetProperty(ref _ProtocolPrice, value, nameof(ProtocolPrice));
        }

        /// <summary>
        /// Pill Images
        /// </summary>
        private string _PillImages;
        public string PillImages
        {
            get => _PillImages;
            set => SetProperty(ref _PillImages, value, nameof(PillImages));
        }

        /// <summary>
        /// The Why text
        /// </summary>
        private string _WhyLoveText;
        public string WhyLoveText
        {
            get => _WhyLoveText;
            set => SetProperty(ref _WhyLoveText, value, nameof(WhyLoveText));
        }

        /// <summary>
        /// Pills in the Protocol List
        /// </summary>
        private List<Pill> _ProtocolPillsList;
        public List<Pill> ProtocolPillsList
        {
            get => _ProtocolPillsList;
            set => SetProperty(ref _ProtocolPillsList, value, nameof(ProtocolPillsList));
        }

        private Command _PillTappedCommand;
        /// <summary>
        /// Created once on first read. The command parameter must be a Pill, because the handler
        /// casts it directly.
        /// </summary>
        public Command PillTappedCommand => _PillTappedCommand ?? (_PillTappedCommand = new Command(ExecutePillTappedCommand));

        /// <summary>
        /// Hide/Show add/remove btn.
        /// </summary>
        private bool _ShowRemoveBtn;
        public bool ShowRemoveBtn
        {
            get => _ShowRemoveBtn;
            set => SetProperty(ref _ShowRemoveBtn, value, nameof(ShowRemoveBtn));
        }

        /// <summary>
        /// Hide/Show add/remove btn.
        /// </summary>
        private bool _ShowAddBtn;
        public bool ShowAddBtn
        {
            get => _ShowAddBtn;
            set => SetProperty(ref _ShowAddBtn, value, nameof(ShowAddBtn));
        }

        /// <summary>
        /// Add Or Remove Btn Command
        /// </summary>
        private Command _AddOrRemovePackCommand;
        /// <summary>
        /// Both the add and the remove button bind here. In add mode the handler sends an
        /// AddSupplement request, otherwise a RemoveSupplement request.
        /// </summary>
        public Command AddOrRemovePackCommand => _AddOrRemovePackCommand ?? (_AddOrRemovePackCommand = new Command( async x=> await ExecuteAddOrRemoveSupplement(x)));

        /// <summary>
        /// PopUp Property
        /// </summary>
        private bool _ShowRightPopup;
        public bool ShowRightPopup
        {
            get => _ShowRightPopup;
            set => SetProperty(ref _ShowRightPopup, value, nameof(ShowRightPopup));
        }

        private string _RightPopupProductName;
        public string ProductName
        {
            get => _RightPopupProductName;
            set => SetProperty(ref _RightPopupProductName, value, nameof(ProductName));
        }

        private string _RightPopupSubtotal;
        public string SubtotalAmount
        {
            get => _RightPopupSubtotal;
            set => SetProperty(ref _RightPopupSubtotal, value, nameof(SubtotalAmount));
        }

        private Command _ClosePopup;
        public Command ClosePopup => _ClosePopup ?? (_ClosePopup = new Command(ExecuteClosePopup));

        private Command _AddMoreClicked;
        public Command AddMoreClicked => _AddMoreClicked ?? (_AddMoreClicked = new Command(ExecuteAddMoreClicked));

        private Command _ViewOrderClicked;
        public Command ViewOrderClicked => _ViewOrderClicked ?? (_ViewOrderClicked = new Command(ExecuteViewOrderClicked)); 

        /// <summary>
        /// Set once in the constructor. Its ProtocolId is passed to the pill detail page and to the
        /// removal request.
        /// </summary>
        private readonly Protocol currentItem;

        #region "WHY WE LOVE"

		private bool _ShowWhyLoveSection;
		public bool ShowWhyLoveSection
		{
			get => _ShowWhyLoveSection;
			set => SetProperty(ref _ShowWhyLoveSection, value, nameof(ShowWhyLoveSection));
		}

		private string _Desc1;
		public string Desc1
		{
			get => _Desc1;
			set => SetProperty(ref _Desc1, value, nameof(Desc1));
		}

		private string _Desc2;
		public string Desc2
		{
			get => _Desc2;
			set => SetProperty(ref _Desc2, value, nameof(Desc2));
		}

		private string _Desc3;
		public string Desc3
		{
			get => _Desc3;
			set => SetProperty(ref _Desc3, value, nameof(Desc3));
		}
        #endregion

        #region - Methods -

		/// <summary>
		/// Execute PillTappedCommand
		/// </summary>
		/// <param name="obj"></param>
		private void ExecutePillTappedCommand(object obj)
        {
            // The push is not awaited, and the cast sits outside any try, so a non-Pill parameter
            // throws in the command handler.
            KcDetailsPageRef.Navigation.PushAsync(new PillDetailPage((Pill)obj, currentItem.ProtocolId, null));
        }

        /// <summary>
        /// ExecuteAddOrRemoveSupplement
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private async Task ExecuteAddOrRemoveSupplement(object obj)
        {
            try
            {
                // Inside the try, so a non-Pill parameter here is reported to crash tracking
                // rather than thrown.
                Pill selectedItem = (Pill)obj;

                //Check Internet Availability
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    // Falls back to an empty string when no customer id is stored; the request is
                    // still sent with that value.
                    string customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    IServiceModule serviceModule = Evlefen.DependencyInjection.IocHelper.Resolve<IServiceModule>();

                    // The pill's UniqueId becomes NdcCode, pairing the supplement with the
                    // protocol being viewed and the current customer.
                    AddRemoveProtocolSuppRequest request = new AddRemoveProtocolSuppRequest
                    {
                        Cid = customerId,
                        NdcCode = selectedItem.UniqueId,
                        ProtocolId = currentItem.ProtocolId
                    };

                    AddRemoveProtocolSuppResponse response = ShowAddBtn ? await serviceModule.AddSupplement(request) : await serviceModule.RemoveSupplement(request);
                    // A non-OK status shows response.Status. An OK status shows response.Message
                    // and, only when Success is true, pops this page after the alert is dismissed;
                    // a successful add opens the right popup with the new subtotal instead.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        if (response.Success && response != null && ShowAddBtn)
                        {
                            ShowRightPopup = true;
                            ProductName = selectedItem.PillName;
                            SubtotalAmount = "$" + response.SubTotal.ToString();
                        }
                        else if (response.Success && response != null)
                        {
                            await KcDetailsPageRef.DisplayAlert("", response.Message, strings.OK);
                            await navigationRef.PopAsync();
                        }
                        else
                        {
                            await KcDetailsPageRef.DisplayAlert("", response.Message, strings.OK);
                        }
                    }
                    else
                    {
                        await KcDetailsPageRef.DisplayAlert("", response.Status, strings.OK);
                    }

					// Reached only after the awaited alert, and in the success case after the pop,
					// so the progress indicator stays up until then.
					DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    // When offline, nothing is sent and no progress indicator was shown, so only
                    // the alert appears.
                    await KcDetailsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from the service call or an alert, is logged with file
                // and method names; the progress indicator is hidden and the sync-problem alert shown.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "KCDetailsViewModel.cs" },
                    {"Where","ExecuteAddOrRemoveSupplement()" }
                });
                await KcDetailsPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }

        /// <summary>
        /// Commond To ClosePopup 
        /// </summary>
        private void ExecuteClosePopup(object obj)
        {
            ShowRightPopup = false;
        }
        /// <summary>
        /// Add More Command
        /// </summary>
        private void ExecuteAddMoreClicked(object obj)
        {
            // Pops only this page, returning to the page beneath it.
            ShowRightPopup = false;
            navigationRef.PopAsync();
        }
        /// <summary>
        /// View Order Command
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteViewOrderClicked(object obj)
        {
            ShowRightPopup = false;
            // Two pops in a row, not awaited, remove this page and the add-protocol page below it.
            // This relies on this page having been pushed on top of the add-protocol page.
            navigationRef.PopAsync(); //close current page
            navigationRef.PopAsync(); //close add protocol page
        }
        /// <summary>
        /// Navigate Back
        /// </summary>
        private void ExecuteBack()
        {
            navigationRef.PopAsync();
        }
        #endregion
    }
}
