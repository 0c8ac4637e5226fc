using Evlefen.Helpers;
using Evlefen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Recommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendationPage : BaseContentPage
    {
        public RecommendationPage()
        {
            InitializeComponent();
        }
    }
}
