/*
 * Shows a pill's detail page, backed by a view model that gets the page's navigation, the page
 * itself, the pill, a protocol id and an optional source page name. Each time the page appears, it
 * asks platform services for a white status bar with dark styling.
 */
using Evlefen.BusinessObjects.Model;
using Evlefen.ViewModels.PillDetail;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.DependencyServices;

namespace Evlefen.Views.PillDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PillDetailPage : BaseContentPage
    {
        #region Private members
      

        readonly PillDetailViewModel pillDetailViewModel;
        #endregion 

        #region  Constructor
        /// <summary>
        ///  initializes a new instance of the <see cref="PillDetailPage"/> class.
        /// </summary>
        /// <param name="pill"></param>
        /// <param name="protocolId"></param>
        public PillDetailPage(Pill pill, string protocolId, string fromPage = null)
        {
            // The XAML controls are created here, before the view model is bound to them.
            InitializeComponent();
            this.pillDetailViewModel = new PillDetailViewModel(this.Navigation, this, pill, protocolId, fromPage);
            BindingContext = pillDetailViewModel;
        }
        #endregion 

        #region Override Methods 
        protected override void OnAppearing()
        {
            // This runs on every appearance rather than once in the constructor, so the colors are
            // set again when the user returns to this page.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }
        #endregion 
    }
}
