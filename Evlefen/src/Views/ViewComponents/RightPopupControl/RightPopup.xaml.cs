/*
 * A Xamarin.Forms view with compiled XAML whose state lives in five bindable properties: two
 * display strings and three commands. Each CLR property only forwards to GetValue or SetValue, so
 * values from bindings, styles or code share one store and raise change notification.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.ViewComponents.RightPopupControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RightPopup : ContentView
    {
        /// <summary>
        /// When nothing is set, the getter returns "The product" rather than null.
        /// </summary>
        public static readonly BindableProperty ProductNameProperty =
            BindableProperty.Create("ProductName", typeof(string), typeof(RightPopup), "The product");
		        
        public static readonly BindableProperty SubtotalAmountProperty =
            BindableProperty.Create("SubtotalAmount", typeof(string), typeof(RightPopup), string.Empty);
        
         /// <summary>
         /// All three commands default to null until a consumer supplies one.
         /// </summary>
         public static readonly BindableProperty ClosePopupCommandProperty =
            BindableProperty.Create("ClosePopupCommand", typeof(ICommand), typeof(RightPopup), null);
        
        public static readonly BindableProperty ViewOrderCommandProperty =
            BindableProperty.Create("ViewOrderCommand", typeof(ICommand), typeof(RightPopup), null);

        public static readonly BindableProperty AddMoreCommandProperty =
	        BindableProperty.Create("AddMoreCommand", typeof(ICommand), typeof(RightPopup), null);

        /// <summary>
        /// Bindings write through SetValue directly and skip these setters, so logic added to a
        /// setter would not run on bound updates.
        /// </summary>
        public string ProductName
        {
            get { return (string)GetValue(ProductNameProperty); }
            set { SetValue(ProductNameProperty, value); }
        }
        
        public string SubtotalAmount
        {
            get { return (string)GetValue(SubtotalAmountProperty); }
            set { SetValue(SubtotalAmountProperty, value); }
        }
        
        public ICommand ClosePopupCommand
        {
            get { return (ICommand)GetValue(ClosePopupCommandProperty); }
            set { SetValue(ClosePopupCommandProperty, value); }
        }

        public ICommand ViewOrderCommand
        {
            get { return (ICommand)GetValue(ViewOrderCommandProperty); }
            set { SetValue(ViewOrderCommandProperty, value); }
        }

        public ICommand AddMoreCommand
        {
	        get { return (ICommand)GetValue(AddMoreCommandProperty); }
	        set { SetValue(AddMoreCommandProperty, value); }
        }

        public RightPopup()
        {
            // Loads the compiled XAML layout; it must run before any named child element is used.
            InitializeComponent();
        }
    }
}
