/*
 * Shared base for the app's screen models. It holds the bindable state of the page header
 * (buttons, logos, colours, text), the alert popup and the "why we ask" popup, a cached copy of
 * stored sign-up data and an email check. Every bindable property goes through SetProperty, which
 * skips equal values, raises PropertyChanging before the store and PropertyChanged after it, and
 * reports any exception to App Center instead of throwing. Subclass constructors set the header
 * flags and assign the ClickBack, ClickMenu and ClickHome commands. The name passed to SetProperty
 * is what listeners receive, so it must match the property's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Command = Xamarin.Forms.Command;

namespace Evlefen
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Public field with no change notification, null until a subclass constructor assigns it.
        /// Members such as the popup commands in subclasses call PopAsync on it, so it must be set
        /// before those commands can run.
        /// </summary>
        public INavigation? navigationRef;

        /// <summary>
        /// Show Dummy back button on page header
        /// </summary>
        private bool _ShowDummyBackButton;
        public bool ShowDummyBackButton
        {
            get => _ShowDummyBackButton;
            set => SetProperty(ref _ShowDummyBackButton, value, nameof(ShowDummyBackButton));
        }

        /// <summary>
        /// Command to change the click event of back button
        /// </summary>
        public ICommand? ClickBack { get; set; }

        /// <summary>
        /// Command to change the click event of menu button
        /// </summary>
        public ICommand? ClickMenu { get; set; }

        /// <summary>
        /// Command to change the click event of home button
        /// </summary>
        public ICommand? ClickHome { get; set; }



        /// <summary>
        /// Default menu icon used unless a subclass assigns MenuImageSource; the value is an
        /// embedded-resource path in the app assembly.
        /// </summary>
        private string _MenuImageSource = "resource://Evlefen.Images.menu-white.svg";

        private bool _ShowBackButton;
        /// <summary>
        /// Hide back button on page header
        /// </summary>
        public bool ShowBackButton
        {
            get => _ShowBackButton;
            set => SetProperty(ref _ShowBackButton, value, nameof(ShowBackButton));
        }

        /// <summary>
        /// Hides menu button on page header
        /// </summary>
        private bool _ShowMenuButton;
        public bool ShowMenuButton
        {
            get => _ShowMenuButton;
            set => SetProperty(ref _ShowMenuButton, value, nameof(ShowMenuButton));
        }

        /// <summary>
        /// Hides logo on headern in pages
        /// </summary>
        private bool _isHeaderLogoVisible;
        public bool IsHeaderLogoVisible
        {
            get => _isHeaderLogoVisible;
            set => SetProperty(ref _isHeaderLogoVisible, value, nameof(IsHeaderLogoVisible));
        }

        /// <summary>
        /// Back logo svg source
        /// </summary>
        private string _BackLogoSource = "resource://Evlefen.Images.arrow-light-blue-back.svg";
		
        public string BackLogoSource
        {
            get => _BackLogoSource;
            set => SetProperty(ref _BackLogoSource, value, nameof(BackLogoSource));
        }

        /// <summary>
        /// Logo svg source
        /// </summary>
        private string _HeaderLogoSource = string.Empty;


        public string HeaderLogoSource
        {
            get => _HeaderLogoSource;
            set => SetProperty(ref _HeaderLogoSource, value, nameof(HeaderLogoSource));
        }
        public string MenuImageSource
        {
            get => _MenuImageSource;
            set => SetProperty(ref _MenuImageSource, value, nameof(MenuImageSource));
        }



        /// <summary>
        /// Header text color
        /// </summary>
        private Color _HeaderTextColor = (Color)Application.Current.Resources["NavyBlue"];
		
        /// <summary>
        /// The colour fields are filled from Application.Current.Resources["NavyBlue"] while the
        /// object is being built. The application and that resource must therefore exist before any
        /// view model is created, or construction fails.
        /// </summary>
        public Color HeaderTextColor
        {
            get => _HeaderTextColor;
            set => SetProperty(ref _HeaderTextColor, value, nameof(HeaderTextColor));
        }

        /// <summary>
        /// Header BG color
        /// </summary>
        private Color _HeaderBgColor = (Color)Application.Current.Resources["NavyBlue"];
		
        public Color HeaderBgColor
        {
            get => _HeaderBgColor;
            set => SetProperty(ref _HeaderBgColor, value, nameof(HeaderBgColor));
        }

        /// <summary>
        /// Hides text on header in pages
        /// </summary>
        private bool _isHeaderTextVisible;
		
        public bool IsHeaderTextVisible
        {
            get => _isHeaderTextVisible;
            set => SetProperty(ref _isHeaderTextVisible, value, nameof(IsHeaderTextVisible));
        }

        /// <summary>
        /// Page header text
        /// </summary>
        private string _headerText = string.Empty;
		
        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value, nameof(HeaderText));
        }
        /// <summary>
        /// On the Landing Page data will be refreshed everytime. To avoid this making it false
        /// </summary>
        public bool RefreshLandingData=true;
        private bool _showRightNavMenu;
        public bool ShowRightNavMenu
        {
            get => _showRightNavMenu;
            set => SetProperty(ref _showRightNavMenu, value, nameof(ShowRightNavMenu));
        }

        private string _rightNavImageSource = "resource://Evlefen.Images.home-white.svg";
        public string RightNavImageSource
        {
            get => _rightNavImageSource;
            set => SetProperty(ref _rightNavImageSource, value, nameof(RightNavImageSource));
        }


        private bool _ShowRefreshBtn;
		
        public bool ShowRefreshBtn
        {
            get => _ShowRefreshBtn;
            set => SetProperty(ref _ShowRefreshBtn, value, nameof(ShowRefreshBtn));
        }

        /// <summary> Shows the styled datepicker control. This is mainly for iOS. </summary>
        private bool showDatePicker;
		
        public bool ShowDatePicker
        {
            get => showDatePicker;
            set => SetProperty(ref showDatePicker, value, nameof(ShowDatePicker));
        }
        /// <summary>
        /// Plain auto-property: changing it raises no notification, so only code that reads it
        /// later sees the new value.
        /// </summary>
        public  bool ShouldNotRefresh { get; set; }

        /// <summary>
        /// Show Alert POPUP
        /// </summary>        
        private bool _showAlertPopup;
		
        public bool ShowAlertPopup
        {
            get => _showAlertPopup;
            set => SetProperty(ref _showAlertPopup, value, nameof(ShowAlertPopup));
        }
        
        /// <summary>
        /// Grey out and disable all buttons
        /// </summary>
        private bool _GrayOutPagesDueToCancelledSubscription;
		
        /// <summary>
        /// The backing field has a different name, but the change is announced as GrayOutPages, the
        /// name bound by listeners.
        /// </summary>
        public bool GrayOutPages
        {
            get => _GrayOutPagesDueToCancelledSubscription;
            set => SetProperty(ref _GrayOutPagesDueToCancelledSubscription, value, nameof(GrayOutPages));

        }

        /// <summary>
        /// Alert Title Text
        /// </summary>
        private string _AlertTitleText;
		
        public string AlertTitleText
        {
            get => _AlertTitleText;
            set => SetProperty(ref _AlertTitleText, value, nameof(AlertTitleText));
        }

        /// <summary>
        /// PopUp Message Text
        /// </summary>
        private string _AlertPrimaryMsgText;
		
        public string AlertPrimaryMsgText
        {
            get => _AlertPrimaryMsgText;
            set => SetProperty(ref _AlertPrimaryMsgText, value, nameof(AlertPrimaryMsgText));
        }

        /// <summary>
        /// PopUp Message Text
        /// </summary>
        private string _AlertSecondaryMsgText;
		
        public string AlertSecondaryMsgText
        {
            get => _AlertSecondaryMsgText;
            set => SetProperty(ref _AlertSecondaryMsgText, value, nameof(AlertSecondaryMsgText));
        }

        private Command _AlertCancelCommand;
		
        /// <summary>
        /// The command is created on first read and then reused. Both it and CloseAlertPopup only
        /// clear ShowAlertPopup, so title, message and button texts stay in place until the next
        /// alert overwrites them.
        /// </summary>
        public Command AlertCancelCommand => _AlertCancelCommand ?? (_AlertCancelCommand = new Command(ExecuteAlertCancelCommand));
		
        /// <summary>
        /// Ok Btn Text
        /// </summary>
        private string _AlertOkBtnText;
		
        public string AlertOkBtnText
        {
            get => _AlertOkBtnText;
            set => SetProperty(ref _AlertOkBtnText, value, nameof(AlertOkBtnText));
        }

        /// <summary>
        /// Cancel Text
        /// </summary>
        private string _AlertCancelBtnText;
		
        public string AlertCancelBtnText
        {
            get => _AlertCancelBtnText;
            set => SetProperty(ref _AlertCancelBtnText, value, nameof(AlertCancelBtnText));
        }

        public void CloseAlertPopup()
        {
            ShowAlertPopup = false;
        }

        private void ExecuteAlertCancelCommand(object obj)
        {
            ShowAlertPopup = false;
        }

        /// <summary>
        /// Returns false at once for null, empty or whitespace input; otherwise the trimmed text
        /// must match the pattern from start to end.
        /// </summary>
        public bool IsValidEmail(string email)
        {
            bool isValid = false;
            if (String.IsNullOrWhiteSpace(email))
                return isValid;

            isValid = System.Text.RegularExpressions.Regex.IsMatch(email.Trim(),
                        @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                        @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                        @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

            return isValid;
        }

        private SignupRequestModel _SignupRequestModel;
		
        /// <summary>
        /// Lazy cache: the first read deserializes the JSON stored under "SignupData" and keeps the
        /// result. While the cache is still null, every read goes back to settings.
        /// </summary>
        public SignupRequestModel GetSignUpData
        {
            get
            {
                if (_SignupRequestModel == null)
                {
                    _SignupRequestModel = JsonConvert.DeserializeObject<SignupRequestModel>(DependencyService.Get<ISettingsService>().GetValueOrDefault("SignupData", string.Empty));

                }
                return _SignupRequestModel;
            }
            // Replaces the cached object and raises a change for GetSignUpData. Nothing is written
            // back to settings here.
            set => SetProperty(ref _SignupRequestModel, value, nameof(GetSignUpData));

        }


        #region "Why We Ask"

        /// <summary>
        /// Closes the Why We Ask Popup
        /// </summary>
        public ICommand CloseWhyWeAskPopup => new Command(x => ExecuteCloseWhyWeAskPopup(x));

        /// <summary>
        /// ExecuteCloseWhyWeAskPopup
        /// </summary>
        /// <param name="x"></param>
        public virtual void ExecuteCloseWhyWeAskPopup(object x)
        {
            // Virtual so subclasses can add work on close. An override that does not call this
            // base method leaves the popup visible.
            ShowWhyWeAsk = false;
        }

        /// <summary>
        /// Shows the Why We Ask Popup
        /// </summary>
        private bool _ShowWhyWeAsk;
		
        public bool ShowWhyWeAsk
        {
            get => _ShowWhyWeAsk;
            set => SetProperty(ref _ShowWhyWeAsk, value, nameof(ShowWhyWeAsk));
        }

        /// <summary>
        /// Shows the Why We Ask label
        /// </summary>
        private bool _ShowWhyWeAskLabel;
		
        public bool ShowWhyWeAskLabel
        {
            get => _ShowWhyWeAskLabel;
            set => SetProperty(ref _ShowWhyWeAskLabel, value, nameof(ShowWhyWeAskLabel));
        }

        /// <summary>
        /// Hold Why we ask text
        /// </summary>
        private string _WhyWeAskText;
		
        public string WhyWeAskText
        {
            get => _WhyWeAskText;
            set => SetProperty(ref _WhyWeAskText, value, nameof(WhyWeAskText));
        }

        /// <summary>
        /// Hold why we ask title
        /// </summary>
        private string _WhyWeAskTitle = "Why We Ask";
		
        public string WhyWeAskTitle
        {
            get => _WhyWeAskTitle;
            set => SetProperty(ref _WhyWeAskTitle, value, nameof(WhyWeAskTitle));
        }

        private string _WhyWeAskYesButton;
		
        public string WhyWeAskYesButton
        {
            get => _WhyWeAskYesButton;
            set => SetProperty(ref _WhyWeAskYesButton, value, nameof(WhyWeAskYesButton));
        }

        private string _WhyWeAskNoButton;
		
        public string WhyWeAskNoButton
        {
            get => _WhyWeAskNoButton;
            set => SetProperty(ref _WhyWeAskNoButton, value, nameof(WhyWeAskNoButton));
        }

        /// <summary>
        /// Together with _ShowGotIt = true and _ShowWhyWeAskYesNo = false, the popup starts in
        /// single-button mode. A subclass must flip both flags to show the yes/no pair instead.
        /// </summary>
        private string _WhyWeAskSingleButtonText = "GOT IT";
		
        public string WhyWeAskSingleButtonText
        {
            get => _WhyWeAskSingleButtonText;
            set => SetProperty(ref _WhyWeAskSingleButtonText, value, nameof(WhyWeAskSingleButtonText));
        }

        private bool _ShowWhyWeAskYesNo;
		
        public bool ShowWhyWeAskYesNo
        {
            get => _ShowWhyWeAskYesNo;
            set => SetProperty(ref _ShowWhyWeAskYesNo, value, nameof(ShowWhyWeAskYesNo));
        }

        private bool _ShowGotIt = true;
		
        public bool ShowGotIt
        {
            get => _ShowGotIt;
            set => SetProperty(ref _ShowGotIt, value, nameof(ShowGotIt));
        }         
        #endregion

        /// <summary>
        /// Set Observable Property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        protected void SetObservableProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
        // CallerMemberName fills propertyName when this is called from a setter. Unlike
        // SetProperty, it raises no PropertyChanging and has no exception handling.
        if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            field = value;
        OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Set Property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="backingStore"></param>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        /// <param name="onChanged"></param>
        /// <param name="onChanging"></param>
        protected void SetProperty<T>(
            ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action? onChanged = null,
            Action<T>? onChanging = null)
        {
            try
            {
                // Equal values return early, so setting a property to its current value raises
                // neither event. With strings, assigning "Contact" twice notifies only once.
                if (EqualityComparer<T>.Default.Equals(backingStore, value))
                    return;
                // Order matters: the onChanging callback sees the new value before the store, the
                // field is written between the two events, and onChanged runs before
                // PropertyChanged. Listeners of PropertyChanged therefore already read the new
                // value.
                onChanging?.Invoke(value);
                OnPropertyChanging(propertyName);
                backingStore = value;
                onChanged?.Invoke();
                OnPropertyChanged(propertyName);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the callbacks, is reported with the file and
                // method name and then swallowed. The caller never sees a failure, and the field
                // may or may not have been updated depending on where the exception was thrown.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "BaseViewModel.cs" },
                    {"Where","SetProperty()" }

                });
            }
        }

        /// <summary>
        /// Event on Changing Property
        /// </summary>
        public event System.ComponentModel.PropertyChangingEventHandler? PropertyChanging;
        
        /// <summary>
        /// Executes on Changing Property
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanging(string propertyName)
        {
            try
            {
                // An exception from a subscriber is discarded. In a multicast invocation it also
                // stops any later subscribers in the list from being called.
                PropertyChanging?.Invoke(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Event on Property Changed
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        
        /// <summary>
        /// Execute on Property Changed
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            try
            {
                // Same handling as OnPropertyChanging: a throwing handler is silenced, and
                // handlers after it in the list do not run.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (Exception)
            {
            }
        }
    }
}
