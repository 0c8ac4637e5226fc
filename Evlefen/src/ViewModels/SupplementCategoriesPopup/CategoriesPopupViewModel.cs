/*
 * Configures the header of the supplement categories popup, showing a close icon on the right and
 * closing the modal through ClickHome.
 */
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.Views.SupplementCategoriesPopup;
using Xamarin.Forms;

namespace Evlefen.ViewModels.SupplementCategoriesPopup
{
    public class CategoriesPopupViewModel : BaseViewModel
    {
        private readonly CategoriesPopup categoriesPopupRef;

        public CategoriesPopupViewModel(INavigation navigation, CategoriesPopup categoriesPopup, SupplementCategoriesResponse supplementCategoriesResponse)
        {
            navigationRef = navigation;
            categoriesPopupRef = categoriesPopup;

            ShowDummyBackButton = true;
            IsHeaderTextVisible = true;
            HeaderText = "Categories";
            HeaderTextColor = (Color)Application.Current.Resources["NavyBlue"];
            HeaderBgColor = Color.White;
            ShowRefreshBtn = false;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.close.svg";

            ClickHome = new Command(ExecuteClosePopup);
        }

        private void ExecuteClosePopup(object obj)
        {
            // PopModalAsync is not awaited, so ShouldNotRefresh is reset as soon as the pop starts
            // rather than after it finishes.
            navigationRef.PopModalAsync();
            ShouldNotRefresh = false;
        }
    }
}
