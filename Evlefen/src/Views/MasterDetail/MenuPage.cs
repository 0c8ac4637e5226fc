using System;
using Evlefen.BusinessObjects.Model.SlideMenu;
using Xamarin.Forms;

namespace Evlefen.Views.MasterDetail
{
    /// <summary>
    /// The signed-in customer's home: the side menu (MenuPageMaster) over the landing page. A chosen
    /// menu row opens its page, with the row's parameters, as the new detail and closes the menu.
    /// </summary>
    public class MenuPage : MasterDetailPage
    {
        readonly MenuPageMaster menuPageMaster;

        public MenuPage()
        {
            Master = menuPageMaster = new MenuPageMaster();
            Detail = new NavigationPage(new LandingPage());
            menuPageMaster.ListView.ItemSelected += ListView_ItemSelected;
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is SubSections item))
                return;

            var page = item.Parameters == null
                ? (Page)Activator.CreateInstance(item.TargetType)
                : (Page)Activator.CreateInstance(item.TargetType, item.Parameters);
            Detail = new NavigationPage(page);
            IsPresented = false;

            menuPageMaster.ListView.SelectedItem = null;
        }
    }
}
