/*
 * Sets up the medications header, with a menu button, white title text and a white home icon on
 * the right, and hands both taps to the page's own handlers.
 */
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Medications;
using Evlefen.DependencyInjection;
using Evlefen.Views.Medications;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Medications
{
    public class MedicationsViewModel : BaseViewModel
    {
        readonly MedicationsPage medicationsPageRef;
        public MedicationsViewModel(MedicationsPage medicationsPage)
        {
            medicationsPageRef = medicationsPage;
            ShowMenuButton = true;
            IsHeaderTextVisible = true;
            HeaderText = "My Medications";
            HeaderTextColor = Color.White;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            // The delegates bind to the page instance, so the page passed in must not be null or
            // these lines throw.
            ClickMenu = new Command(medicationsPageRef.ExecuteMenuClicked);
            ClickHome = new Command(medicationsPageRef.ExecuteHomeClicked);
        }
    }
}
