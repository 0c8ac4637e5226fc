/*
 * Sets up the refer-a-friend header, with a white back arrow and white title, and makes the back
 * tap pop the current page.
 */
using Evlefen.Views.FriendBuy;
using Xamarin.Forms;

namespace Evlefen.ViewModels.FriendBuy
{
    public class FriendBuyViewModel : BaseViewModel
    {
        readonly FriendBuyPage friendBuyPageRef;
        public FriendBuyViewModel(INavigation navigation, FriendBuyPage friendBuyPage)
        {
            // ExecuteBack reads navigationRef, so it must be set before ClickBack can fire.
            navigationRef = navigation;
            friendBuyPageRef = friendBuyPage;

            ShowBackButton = true;
            BackLogoSource = "resource://Evlefen.Images.arrow-white-back.svg";
            IsHeaderTextVisible = true;
            HeaderText = "Refer A Friend";
            HeaderTextColor = Color.White;
            ClickBack = new Command(ExecuteBack);
        }

        void ExecuteBack(object obj)
        {
            navigationRef.PopAsync();
        }
    }
}
