/*
 * Code-behind for the order history list: it binds an OrderHistoryViewModel, opens a detail page
 * for a tapped transaction, sets a white status bar with dark style on each appearance, and sends
 * the back button to the home action.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.History;
using Xamarin.Forms;

namespace Evlefen.Views.History
{
	public partial class OrderHistoryPage : BaseContentPage
	{
		public OrderHistoryPage()
		{
			InitializeComponent();
            BindingContext = new OrderHistoryViewModel(Navigation, this);
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection removes the highlight and lets the same row be tapped again.
            orderList.SelectedItem = null;
            Transaction transaction = (Transaction)e.Item;
            Navigation.PushAsync(new OrderDetailPage(transaction.TransactionId));
        }

        protected override void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            ExecuteHomeClicked();
            // Returning true marks the press as handled, so the default back navigation does not
            // also run.
            return true;
        }
    }
}
