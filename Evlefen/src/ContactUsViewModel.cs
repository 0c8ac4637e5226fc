/*
 * Backs the contact screen. The constructor sets up a white-text "Contact" header with menu and
 * home buttons wired to page handlers, then queues loading support details on the main thread. When
 * the service answers OK and reports success, the phone, email, chat, referral and video values
 * replace the placeholder strings, and change notifications update the screen. Any other answer
 * shows the service's message and pops the page.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.Views;
using Evlefen.Views.Landing;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace Evlefen
{
    public class ContactUsViewModel : BaseViewModel
    {

        private readonly ContactUsPage contactUsPageRef;

        private bool _isZoomShown;

        public bool IsZoomShown
        {
            get => _isZoomShown;
            set => SetProperty(ref _isZoomShown, value, nameof(IsZoomShown));
        }


        /// <summary>
        /// Placeholder text, shown until GetContactInfo replaces it with the service values.
        /// </summary>
        private string _PhoneNumber = "PhoneNumber";
		
        public string PhoneNumber
        {
            get => _PhoneNumber;
            set => SetProperty(ref _PhoneNumber, value, nameof(PhoneNumber));
        }

        private string _email = "Email";
		
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, nameof(Email));
        }

        private string _ChatData = "ChatData";
		
        public string ChatData
        {
            get => _ChatData;
            set => SetProperty(ref _ChatData, value, nameof(ChatData));
        }

        private string _ChatUrl = "ChatUrl";
		
        public string ChatUrl
        {
            get => _ChatUrl;
            set => SetProperty(ref _ChatUrl, value, nameof(ChatUrl));
        }

        private string _FriendBuy = "FriendBuy";
		
        public string FriendBuy
        {
            get => _FriendBuy;
            set => SetProperty(ref _FriendBuy, value, nameof(FriendBuy));
        }

        private string _VideoURL = "VideoURL";
		
        public string VideoURL
        {
            get => _VideoURL;
            set => SetProperty(ref _VideoURL, value, nameof(VideoURL));
        }



        public ContactUsViewModel(INavigation navigation, ContactUsPage contactUsPage)
        {
            contactUsPageRef = contactUsPage;
            navigationRef = navigation;
            
            //Adding Menu
            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-white.svg";
            // Menu and home taps are handled by the page itself, so this view model needs the page
            // reference passed to its constructor.
            ClickMenu = new Command(contactUsPageRef.ExecuteMenuClicked);
            
            //Logo and Title section
            IsHeaderTextVisible = true;
            HeaderText = "Contact";
            HeaderTextColor = Color.White;

            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            ClickHome = new Command(contactUsPageRef.ExecuteHomeClicked);

            // Queued on the main thread without awaiting: the constructor returns before any data
            // arrives, and results reach the screen only through the property setters' notifications.
            Device.BeginInvokeOnMainThread(async () => await GetContactInfo());
        }

        /// <summary>
        /// Method to fetch contact info
        /// </summary>
        private async Task GetContactInfo()
        {
            // When offline, only the lost-connection alert appears. No progress indicator is
            // shown, and the page stays open with its placeholder values.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                ContactUsModel response = await Evlefen.DependencyInjection.IocHelper.Resolve<IServiceModule>().GetContactInfo();
                // Both failure branches hide the progress indicator first, then wait for the alert
                // to be dismissed, then pop the page, returning the user to the previous screen.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    if (response.Success)
                    {
                        // All six values come from response.Data; the progress indicator is hidden
                        // only after they are assigned.
                        PhoneNumber = response.Data.Phone;
                        Email = response.Data.Email;
                        ChatData = response.Data.ZendeskCode;
                        ChatUrl = response.Data.ZendeskUrl;
                        FriendBuy = response.Data.FriendBuy;
                        VideoURL = response.Data.PromotionVideo;
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await contactUsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                        await contactUsPageRef.Navigation.PopAsync();
                    }
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    await contactUsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                    await contactUsPageRef.Navigation.PopAsync();
                }
            }
            else
            {
                await contactUsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }

        }
    }
}
