/*
 * Swaps each tab's icon between a selected and an unselected image as its page appears or
 * disappears. Each handler casts the sender to ContentPage, so it only works for pages of that
 * type. The account and program tabs switch on every platform, while the chat tab switches only on
 * iOS.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Landing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingTabbedPage : Evlefen.CustomRenderers.CustomTabbedPage
    {
        public LandingTabbedPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reverts to the unselected image when the page leaves view; the Appearing handler below
        /// restores the selected one.
        /// </summary>
        void MyAccountPage_Disappearing(object sender, System.EventArgs e)
        {
            ((ContentPage)sender).IconImageSource = "account_unselected.png";
        }

        void MyAccountPage_Appearing(object sender, System.EventArgs e)
        {
            ((ContentPage)sender).IconImageSource = "account_selected.png";
        }

        void MyProgramPage_Disappearing(object sender, System.EventArgs e)
        {
            ((ContentPage)sender).IconImageSource = "order_unselected.png";
        }

        void MyProgramPage_Appearing(object sender, System.EventArgs e)
        {
            ((ContentPage)sender).IconImageSource = "order_selected.png";
        }

        void ChatContainerPage_Appearing(object sender, System.EventArgs e)
        {
            var containerPage = (ContentPage)sender;

            if(Device.RuntimePlatform == Device.iOS)
            {
                containerPage.IconImageSource = "nutritionist_selected.png";
                // Also resets ProgramPage to its unselected icon here, separately from that page's
                // own Disappearing handler.
                ProgramPage.IconImageSource = "order_unselected.png";
            }
        }

        void ChatContainerPage_Disappearing(object sender, System.EventArgs e)
        {
            var containerPage = (ContentPage)sender;

            // Off iOS the chat icon is left unchanged.
            if (Device.RuntimePlatform == Device.iOS)
            {
                containerPage.IconImageSource = "nutritionist_unselected.png";
            }
        }
    }
}
