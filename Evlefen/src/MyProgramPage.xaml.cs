/*
 * Shows a program list with a horizontal upsell row in its footer, both bound to a view model that
 * receives the page and its navigation; every appearance reloads standing order data.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProgramPage : Views.BaseContentPage
    {
        readonly MyProgramViewModel myProgramViewModel;

        public MyProgramPage()
        {
            InitializeComponent();
            myProgramViewModel = new MyProgramViewModel(Navigation, this);
            BindingContext = myProgramViewModel;

            // The best-selling products follow the program, each card from CreateUpsellProductTemplate.
            var upsellList = new CollectionView { ItemsLayout = LinearItemsLayout.Horizontal, ItemTemplate = CreateUpsellProductTemplate() };
            // The binding's source is the page, so UpsellItems resolves through the current
            // BindingContext, which here is myProgramViewModel.
            upsellList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("BindingContext.UpsellItems", source: this));
            // Index 0 puts the upsell row before the footer's existing children.
            ProgramFooter.Children.Insert(0, upsellList);
        }

        internal Task ScrollToTop()
        {
            // Scrolls to the first item synchronously, so an already completed task is returned.
            ProgramList.ScrollTo(0);
            return Task.CompletedTask;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await myProgramViewModel.GetStandingOrderData();
        }
    }
}
