/*
 * Shows one recommended protocol: the constructor loads the XAML layout, builds a view model from
 * the page's navigation, the page and the protocol, then binds to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.ViewModels.Recommendations;

namespace Evlefen.Views.Recommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProtocolDetailsPage : BaseContentPage
    {
        ProtocolDetailsViewModel ProtocolDetailsViewModel;
        public ProtocolDetailsPage(RecommendedProtocols protocol)
        {
            InitializeComponent();
            ProtocolDetailsViewModel = new ProtocolDetailsViewModel(Navigation, this, protocol);
            // Set after InitializeComponent so the bindings declared in XAML resolve against this
            // view model.
            BindingContext = ProtocolDetailsViewModel;
        }
    }
}
