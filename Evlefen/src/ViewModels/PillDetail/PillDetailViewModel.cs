/*
 * Drives a supplement detail screen that also lets the user add the supplement to a protocol pack
 * or remove it from one. The constructor sets the header's look, picks which action button shows
 * from the calling page and the protocol ID, and takes the price from the passed pill. It then
 * starts GetSupplementData, which fills the text, HTML, image and benefit properties and keeps the
 * returned Details in currentItem. ExecuteAddOrRemoveSupplement builds its request from
 * currentItem and the stored protocol ID, then either opens the right-side popup with the new
 * subtotal or pops back after a removal. The popup commands close it and pop one or two pages.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.DependencyInjection;
using Evlefen.Views;
using Evlefen.Views.PillDetail;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Plugin.StoreReview.Abstractions;
using Xamarin.Forms;

namespace Evlefen.ViewModels.PillDetail
{
    public class PillDetailViewModel : BaseViewModel
    {
        #region Variables        
        /// <summary>
        /// Protocol that add and remove requests target; the constructor also compares it to decide
        /// whether the remove button appears.
        /// </summary>
        string _ProtocolId;
        /// <summary>
        /// Set only by a successful GetSupplementData; until then it is null, so an add or remove
        /// tap throws NullReferenceException, which is caught in ExecuteAddOrRemoveSupplement.
        /// </summary>
        Details currentItem;
        readonly PillDetailPage pillDetailPageRef;
        string _ProductPrice;
        #endregion

        #region Declarations
        string _ProductName;
        public string ProductName
        {
            get { return _ProductName; }
            set { SetProperty(ref _ProductName, value); }
        }

        public string ProductPrice
        {
            get { return _ProductPrice; }
            set { SetProperty(ref _ProductPrice, value); }
        }

        string _PillImages;
        public string PillImages
        {
            get { return _PillImages; }
            set { SetProperty(ref _PillImages, value); }
        }

        string _WhyLoveText;
        public string WhyLoveText
        {
            get { return _WhyLoveText; }
            set { SetProperty(ref _WhyLoveText, value); }
        }

        string _HowItWorksText;
        public string HowItWorksText
        {
            get { return _HowItWorksText; }
            set { SetProperty(ref _HowItWorksText, value); }
        }

        string _WhatResearchSaysText;
        public string WhatResearchSaysText
        {
            get { return _WhatResearchSaysText; }
            set { SetProperty(ref _WhatResearchSaysText, value); }
        }

        List<string> _pillBenefits;
        public List<string> PillBenefitsList
        {
            get { return _pillBenefits; }
            set { SetProperty(ref _pillBenefits, value); }
        }

        string _SupplementFactImg;
        public string SupplementFactImg
        {
            get { return _SupplementFactImg; }
            set { SetProperty(ref _SupplementFactImg, value); }
        }

        string _SupplementGraphImg;
        public string SupplementGraphImg
        {
            get { return _SupplementGraphImg; }
            set { SetProperty(ref _SupplementGraphImg, value); }
        }

        string _IngredientsData;
        public string IngredientsData
        {
            get { return _IngredientsData; }
            set { SetProperty(ref _IngredientsData, value); }
        }

        bool _ShowRemoveBtn;
        public bool ShowRemoveBtn
        {
            get { return _ShowRemoveBtn; }
            set { SetProperty(ref _ShowRemoveBtn, value); }
        }

        bool _ShowAddBtn;
        public bool ShowAddBtn
        {
            get { return _ShowAddBtn; }
            set { SetProperty(ref _ShowAddBtn, value); }
        }

        Command _AddOrRemoveSupplementCommand;
        /// <summary>
        /// Created once on first read and then reused. The parameter must be the tapped Button,
        /// because its ClassId picks the action.
        /// </summary>
        public Command AddOrRemoveSupplementCommand => _AddOrRemoveSupplementCommand ?? (_AddOrRemoveSupplementCommand = new Command((x) => ExecuteAddOrRemoveSupplement(x)));

        bool _ShowWhyLoveSection;
        public bool ShowWhyLoveSection
        {
            get { return _ShowWhyLoveSection; }
            set { SetProperty(ref _ShowWhyLoveSection, value); }
        }

        //Right Side Popup
        bool _ShowRightPopup;
        /// <summary>
        /// Set to true only after a successful add; ExecuteClosePopup, ExecuteAddMoreClicked and
        /// ExecuteViewOrderClicked set it back to false.
        /// </summary>
        public bool ShowRightPopup
        {
            get { return _ShowRightPopup; }
            set { SetProperty(ref _ShowRightPopup, value); }
        }

        string _RightPopupProductName;
        public string PopupProductName
        {
            get { return _RightPopupProductName; }
            set { SetProperty(ref _RightPopupProductName, value); }
        }

        string _RightPopupSubtotal;
        public string SubtotalAmount
        {
            get { return _RightPopupSubtotal; }
            set { SetProperty(ref _RightPopupSubtotal, value); }
        }

        Command _ClosePopup;
        public Command ClosePopup => _ClosePopup ?? (_ClosePopup = new Command(ExecuteClosePopup));


        Command _AddMoreClicked;
        /// <summary>
        /// Like ClosePopup, this command and ViewOrderClicked are cached in their backing fields
        /// after the first read.
        /// </summary>
        public Command AddMoreClicked => _AddMoreClicked ?? (_AddMoreClicked = new Command(ExecuteAddMoreClicked));

        Command _ViewOrderClicked;
        public Command ViewOrderClicked => _ViewOrderClicked ?? (_ViewOrderClicked = new Command(ExecuteViewOrderClicked));

        /// <summary>
        /// fromPage selects the mode, protocolId controls the remove option, and sOPill supplies
        /// the price and the ID used to load details.
        /// </summary>
        public PillDetailViewModel(INavigation navigation, PillDetailPage pillDetailPage, Pill sOPill, string protocolId, string fromPage)
        {
            _ProtocolId = protocolId;
            navigationRef = navigation;
            pillDetailPageRef = pillDetailPage;

            ShowBackButton = true;
            ClickBack = new Command(ExecuteBack);
            IsHeaderLogoVisible = false;
            IsHeaderTextVisible = true;
            HeaderBgColor = Color.White;
            // An "AddSupplement" caller shows the add button. Any other caller, or an empty one,
            // gets the details title and a remove button only when the protocol ID is "10801";
            // otherwise neither button shows, since both flags default to false.
            if (!string.IsNullOrEmpty(fromPage) && fromPage.Equals("AddSupplement"))
            {
                HeaderText = "Add to pack";
                ShowAddBtn = true;
            }
            else
            {
                HeaderText = "Supplement Details";
                if (_ProtocolId.Equals("10801"))
                {
                    ShowRemoveBtn = true;
                }
            }
            // Reads the "NavyBlue" entry from application resources; the indexer throws
            // KeyNotFoundException if that key is absent.
            HeaderTextColor = (Color)Application.Current.Resources["NavyBlue"];
            ShowRightNavMenu = false;
            ProductPrice = sOPill.UnitPrice; 
            // Not awaited, so the constructor returns while the details load; any exception during
            // the load is handled inside GetSupplementData.
            GetSupplementData(sOPill.UniqueId);
        }

        async Task GetSupplementData(string uniqueid)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    // uniqueid identifies the supplement to the service, and on success the
                    // returned Data becomes currentItem.
                    var result = await IocHelper.Resolve<IServiceModule>().GetKCDetails(uniqueid);
                    if (result.StatusCode == HttpStatusCode.OK && result.Success)
                    {
                        currentItem = result.Data;
                        ProductName = result.Data.Name;
                        PillImages = result.Data.SupplementImage;
                        WhyLoveText = result.Data.SupplementDesc;
                        // The why-love section is turned on only when the description has visible
                        // text; nothing here turns it back off.
                        if (!string.IsNullOrWhiteSpace(result.Data.SupplementDesc))
                        {
                            ShowWhyLoveSection = true;
                        }
                        // Wraps the HTML from the service in a body with fixed font, size, color
                        // and line height; the same wrapper is used for the research text below.
                        HowItWorksText = "<body style=\"font-family:Gotham-Book; font-size:18px; color:#12284C; line-height: 1.5;\">" + result.Data.HowItWorks + "</body>";
                        WhatResearchSaysText = "<body style=\"font-family:Gotham-Book; font-size:18px; color:#12284C; line-height: 1.5;\">" + result.Data.ResearchSays + "</body>";
                        SupplementFactImg = result.Data.SupplementFactsImage;
                        SupplementGraphImg = result.Data.PillGraphImg;
                        PillBenefitsList = result.Data.PillBenefits;
                        // Joins the two ingredient strings with a single space; a null part
                        // concatenates as empty, so the result can begin or end with that space.
                        IngredientsData = result.Data.Ingredients + " " + result.Data.OtherIngredients;

                        // Progress is hidden on both success and failure, and a failure shows no
                        // alert and leaves the fields unset.
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                }
                else
                {
                    // Offline, progress was never shown, so nothing needs hiding.
                    await pillDetailPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // In this error path progress is hidden before the crash report and the generic
                // sync alert.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "PillDetailViewModel.cs"},
                    {"Where", "GetSupplementData()"}
                });
                await pillDetailPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }

        async Task ExecuteAddOrRemoveSupplement(object obj)
        {
            try
            {
                // Throws InvalidCastException, caught below, when the parameter is not a Button.
                Button btn = (Button)obj;
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    // An unset customer ID is sent as an empty string.
                    var CID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var client = IocHelper.Resolve<IServiceModule>();

                    AddRemoveProtocolSuppRequest request = new AddRemoveProtocolSuppRequest()
                    {
                        Cid = CID,
                        NdcCode = currentItem.NDCno,
                        ProtocolId = _ProtocolId,
                    };

                    AddRemoveProtocolSuppResponse response = null;
                    // Only ClassId "RemoveBtn" removes; any other ClassId adds.
                    if (btn.ClassId.Equals("RemoveBtn"))
                    {
                        response = await client.RemoveSupplement(request);
                    }
                    else
                    {
                        response = await client.AddSupplement(request);
                    }

                    // A non-OK HTTP status shows the response Status, while OK with Success false
                    // shows the service Message.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        if (response.Success && response != null)
                        {
                            // After a successful add the popup shows the current item's name and
                            // the returned subtotal prefixed with "$".
                            if (btn.ClassId.Equals("AddBtn"))
                            {
                                ShowRightPopup = true;
                                PopupProductName = currentItem.Name;
                                SubtotalAmount = "$" + response.SubTotal.ToString();
                            }
                            else
                            {
                                // After a successful removal the message is shown and two pages
                                // are popped, leaving both this page and the one beneath it.
                                await pillDetailPageRef.DisplayAlert("", response.Message, strings.OK);
                                navigationRef.PopAsync();
                                await navigationRef.PopAsync();
                            }
                        }
                        else
                        {
                            await pillDetailPageRef.DisplayAlert("", response.Message, strings.OK);
                        }
                    }
                    else
                    {
                        await pillDetailPageRef.DisplayAlert("", response.Status, strings.OK);
                    }

                    // Progress is hidden here after a response has been handled, or in the catch
                    // below. Offline, it was never shown.
                    DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    await pillDetailPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "KCDetailsViewModel.cs"},
                    {"Where", "ExecuteAddOrRemoveSupplement()"}
                });
                await pillDetailPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }

        void ExecuteClosePopup(object obj)
        {
            ShowRightPopup = false;
        }

        /// <summary>
        /// Closes the popup and pops only this page, returning to the previous screen.
        /// </summary>
        void ExecuteAddMoreClicked(object obj)
        {
            ShowRightPopup = false;
            navigationRef.PopAsync();
        }

        /// <summary>
        /// Closes the popup and pops two pages, going one screen further back than AddMoreClicked.
        /// </summary>
        void ExecuteViewOrderClicked(object obj)
        {
            ShowRightPopup = false;
            navigationRef.PopAsync();
            navigationRef.PopAsync();
        }

        /// <summary>
        /// Back command pops one page off the navigationRef stored in the constructor.
        /// </summary>
        void ExecuteBack()
        {
            navigationRef.PopAsync();
        }
        #endregion
    }
}
