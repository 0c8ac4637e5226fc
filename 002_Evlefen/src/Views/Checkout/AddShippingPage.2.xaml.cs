using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddShippingPage : BaseContentPage
    {

    }
}
