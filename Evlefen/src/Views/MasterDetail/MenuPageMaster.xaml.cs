/*
 * Code-behind for a menu page that shows section groups in a list; the view model is built with
 * this page as its owner and set as the binding context, and tapping a section header toggles that
 * section's expanded flag and asks the view model to rebuild the list.
 */
using Evlefen.Helpers;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using ListView = Xamarin.Forms.ListView;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Evlefen.ViewModels.SlideMenu;
using XF = Xamarin.Forms.PlatformConfiguration;

namespace Evlefen.Views.MasterDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPageMaster : ContentPage
    {
        public ListView ListView;
        public readonly MenuPageMasterViewModel MenuViewModel;

        
        public MenuPageMaster()
        {
            InitializeComponent();


            // remove navigation bar 

            NavigationPage.SetHasNavigationBar(this, false);


            // This only needs to be done for iPhone X. The rest is controlling by the background
            On<XF.iOS>().SetUseSafeArea(true);
            MenuViewModel = new MenuPageMasterViewModel(this);
            this.BindingContext = MenuViewModel;
            // Exposes the list declared in the XAML through the public field.
            ListView = ListViewMenu;
        }

        void HeaderTapped(object sender, EventArgs args)
        {

            // The index found in ExpandedSections is used on AllSections, so both must keep
            // sections in the same order; an unmatched parameter gives -1 and the next line
            // throws.
            var index = MenuViewModel.ExpandedSections.IndexOf(((Xamarin.Forms.Button)sender).CommandParameter as Evlefen.BusinessObjects.Model.SlideMenu.SectionsGroup);
            MenuViewModel.AllSections[index].Expanded = !MenuViewModel.AllSections[index].Expanded;

            MenuViewModel.UpdateListContent();
        }


        internal void SetListViewData(ObservableCollection<BusinessObjects.Model.SlideMenu.SectionsGroup> expandedSections)
        {
            // Replaces the whole item source rather than editing the current one.
            this.ListViewMenu.ItemsSource = expandedSections;
        }
    }
}
