/*
 * Builds the slide-out menu: a fixed tree of sections is flattened into header groups for the
 * page's list view, and each sub-item names a page type to open. Only sections whose Expanded flag
 * is set contribute their sub-items, so a collapsed section appears as a bare header. Tapping a
 * header runs ShowDetailCommand, which flips that section's flag and rebuilds the whole list
 * through UpdateListContent. That lookup depends on the groups and the sections sharing the same
 * order. The view model also handles logout confirmation and opens the external assessment page,
 * showing an alert instead when offline.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.SlideMenu;
using Evlefen.DependencyInjection;
using Evlefen.Views;
using Evlefen.Views.Assessment;
using Evlefen.Views.Brochure;
using Evlefen.Views.ChangePassword;
using Evlefen.Views.CheckInPages;
using Evlefen.Views.History;
using Evlefen.Views.MasterDetail;
using Evlefen.Views.Medications;
using Evlefen.Views.Payment;
using Evlefen.Views.Pause;
using Evlefen.Views.TrackOrder;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.SlideMenu
{
    public class MenuPageMasterViewModel : BaseViewModel
    {
        /// <summary>
        /// The page this view model drives. It receives every rebuilt list and hosts the alerts, so
        /// it must be set before UpdateListContent first runs.
        /// </summary>
        MenuPageMaster menuPageRef;

        /// <summary>
        /// Source of truth for the menu. The order of its entries fixes the order of the headers
        /// and the index ExpandHeader uses to find a section, and each Expanded flag survives every
        /// rebuild.
        /// </summary>
        public ObservableCollection<Sections> AllSections { get; set; }
        /// <summary>
        /// Derived from AllSections and replaced by a new collection on every rebuild. As an
        /// auto-property it raises no change notification, so the page sees each new list only
        /// through SetListViewData.
        /// </summary>
        public ObservableCollection<SectionsGroup> ExpandedSections { get; set; }

        /// <summary>
        /// Bound to header taps; its parameter is the SectionsGroup that was tapped.
        /// </summary>
        public ICommand ShowDetailCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand AssessmentCommand { get; set; }

        public MenuPageMasterViewModel(MenuPageMaster menuPage)
        {
            menuPageRef = menuPage;

            // Four sections are declared here, all collapsed, so the first list shows four headers
            // and no items.
            AllSections = new ObservableCollection<Sections>(new Sections[]{
                new Sections
                {
                    // The section's header image, copied into its group on every rebuild.
                    CategoryImageSource = "resource://Evlefen.Images.navigation-orders.svg",
                    SectionName = "My Orders",
                    Expanded = false,
                    SubSections = new List<SubSections>
                    {
                        new SubSections
                        {
                            // Each sub-item pairs a display label with the page type to open when
                            // it is chosen.
                            ItemName = "View/Edit",
                            TargetType = typeof(MyProgramPage)
                        },

                        new SubSections
                        {
                            ItemName = "Ship date",
                            TargetType = typeof(SchedulePage)
                        },

                        new SubSections
                        {
                            ItemName = "Track",
                            TargetType = typeof(TrackingPage)
                        },

                        new SubSections
                        {
                            ItemName = "History",
                            TargetType = typeof(OrderHistoryPage)
                        },

                        new SubSections
                        {
                            ItemName = "My Medications",
                            TargetType = typeof(MedicationsPage)
                        },

                        new SubSections
                        {
                            ItemName = "My Brochure",
                            TargetType = typeof(BrochurePage)
                        }
                    }
                },

                new Sections
                {
                    CategoryImageSource = "resource://Evlefen.Images.navigation-account.svg",
                    SectionName = "My Account",
                    Expanded = false,
                    SubSections = new List<SubSections>
                    {
                        new SubSections
                        {
                            // Besides its target type, this item carries a string in Parameters;
                            // the other account items carry none.
                            ItemName = "Address",
                            TargetType = typeof(BillingShippingPage),
                            Parameters = "ShippingAddress"
                        },

                        new SubSections
                        {
                            ItemName = "Payment",
                            TargetType = typeof(PaymentsPage)
                        },

                        new SubSections
                        {
                            ItemName = "Password",
                            TargetType = typeof(ChangePasswordPage)
                        },

                        new SubSections
                        {
                            ItemName = "Credits",
                            TargetType = typeof(ReferAFriendPage)
                        },

                        new SubSections
                        {
                            ItemName = "Pause",
                            TargetType = typeof(PauseSubscriptionPage)
                        }
                    }
                },

                new Sections
                {
                    CategoryImageSource = "resource://Evlefen.Images.navigation-reminders.svg",
                    SectionName = "Reminders",
                    Expanded = false,
                    SubSections = new List<SubSections>
                    {
                        new SubSections
                        {
                            // All three reminder items target the same page type and carry no
                            // Parameters, so only ItemName tells them apart.
                            ItemName = "Morning",
                            TargetType = typeof(NotificationPage)
                        },

                        new SubSections
                        {
                            ItemName = "Evening",
                            TargetType = typeof(NotificationPage)
                        },

                        new SubSections
                        {
                            ItemName = "Bedtime",
                            TargetType = typeof(NotificationPage)
                        }
                    }
                },

                new Sections
                {
                    CategoryImageSource = "resource://Evlefen.Images.navigation-check-ins.svg",
                    SectionName = "Check-Ins",
                    Expanded = false,
                    SubSections = new List<SubSections>
                    {
                        new SubSections
                        {
                            // The three check-in items share one page type and differ only by the
                            // string in Parameters. Contact Us is also listed under this section.
                            ItemName = "Sleep",
                            TargetType = typeof(CheckInPageV2),
                            Parameters = "2"
                        },

                        new SubSections
                        {
                            ItemName = "Energy",
                            TargetType = typeof(CheckInPageV2),
                            Parameters = "3"
                        },

                        new SubSections
                        {
                            ItemName = "Digestion",
                            TargetType = typeof(CheckInPageV2),
                            Parameters = "1"
                        },
                        new SubSections
                        {
                            ItemName = "Contact Us",
                            TargetType = typeof(ContactUsPage)
                        }
                    }
                }
            });

            // Runs only after AllSections and menuPageRef are in place, since it reads the first
            // and hands its result to the second.
            UpdateListContent();

            ShowDetailCommand = new Command<SectionsGroup>(ExpandHeader);

            LogoutCommand = new Command(async () => await ExecuteLogout());

            AssessmentCommand = new Command(async () => await ExecuteAssessment());
        }

        //=========================================================================================
        private async Task ExecuteAssessment()
        {
            // The page opens only when a connection is reported; otherwise the user gets the
            // lost-connection alert and nothing opens.
            if(DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                // On iOS the page opens through the in-app Safari view service; every other
                // platform hands the URI to Device.OpenUri.
                if(Device.RuntimePlatform == "iOS")
                    DependencyService.Get<ISafariVCService>().ShowSafariPage("https://www.supplements.example/advisor/");
                else
                    Device.OpenUri(new System.Uri("https://www.supplements.example/advisor/"));
            }
            else
            {
                await menuPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        //=========================================================================================
        private async Task ExecuteLogout()
        {
            // The event is logged before the confirmation prompt, so it is recorded even when the
            // user answers No.
            IocHelper.Resolve<IAnalytics>().LogEvent(
                       "Home Page",
                        "Logout Button",
                       "User Actions/Clicks");

            // A two-button DisplayAlert returns true for the first button, "Yes", and false for
            // "No".
            var response = await menuPageRef.DisplayAlert("", "Are you sure you want to logout?", "Yes", "No");
            if (response)
            {
                // The login page is pushed on top of the current navigation stack.
                await navigationRef.PushAsync(new LoginPage());
            }
        }

        //================================================================================
        public void UpdateListContent()
        {
            // Rebuilds from scratch on each call, adding one group per section in AllSections
            // order, so group index i always corresponds to AllSections[i].
            ExpandedSections = new ObservableCollection<SectionsGroup>();

            foreach (Sections section in AllSections)
            {
                // Copies the header image, name and current expanded state from the section into
                // its group.
                SectionsGroup expandableSection = new SectionsGroup(section.CategoryImageSource, section.SectionName, section.Expanded);

                // Collapsed sections add no children, but the group is still added below so its
                // header remains in the list.
                if (section.Expanded)
                {
                    foreach (SubSections subSection in section.SubSections)
                    {
                        expandableSection.Add(subSection);
                    }
                }
                ExpandedSections.Add(expandableSection);
            }
            // Hands the new collection to the page; without this call the page keeps showing the
            // previous list.
            menuPageRef.SetListViewData(ExpandedSections);
        }

        //================================================================================
        public void ExpandHeader(object obj)
        {
            // Relies on the one-to-one order between ExpandedSections and AllSections. For
            // example, tapping the third header, Reminders, gives index 2 and toggles
            // AllSections[2]. The argument must be a group in the current collection; otherwise
            // IndexOf returns -1 and the indexer throws ArgumentOutOfRangeException.
            int index = ExpandedSections.IndexOf((SectionsGroup)obj);
            AllSections[index].Expanded = !AllSections[index].Expanded;
            // The rebuild adds or removes the toggled section's items.
            UpdateListContent();
        }

        //================================================================================
        public void ExpandAccounts()
        {
            // Leaves only the section named "My Account" open and collapses every other section.
            // The match is by display name, so renaming that section in the constructor means no
            // section is opened here.
            foreach (Sections section in AllSections)
            {
                if (section.SectionName.Equals("My Account"))
                    section.Expanded = true;
                else
                    section.Expanded = false;
            }
            UpdateListContent();
        }
    }
}
