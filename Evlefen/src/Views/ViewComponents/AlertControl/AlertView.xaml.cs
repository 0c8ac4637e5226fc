/*
 * A reusable alert panel that exposes a title, two message strings, OK and Cancel button texts,
 * and OK and Cancel commands as bindable properties, so a page can configure it from XAML or code.
 * Each value lives in the Xamarin.Forms property store and not in a field. The static
 * BindableProperty fields register the properties once per type, the instance wrappers read and
 * write through them, and the constructor loads the compiled XAML layout.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.ViewComponents.AlertControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertView : ContentView
    {
        /// <summary>
        /// The registered name must match the wrapper property's name, or XAML bindings and setters
        /// that use that name will not resolve to this property.
        /// </summary>
        public static readonly BindableProperty TitleLblProperty =
         BindableProperty.Create("TitleLbl", typeof(string),
              typeof(AlertView), 
string.Empty, BindingMode.TwoWay);
        public string TitleLbl
        {
            // Going through SetValue rather than a backing field is what lets bindings, styles and
            // change notification see the new value.
            set { SetValue(TitleLblProperty, value); }
            get { return (string)GetValue(TitleLblProperty); }
        }

        public static readonly BindableProperty PrimaryMsgLblProperty =
        BindableProperty.Create("PrimaryMsgLbl", typeof(string),
             typeof(AlertView), string.Empty, BindingMode.TwoWay);
        public string PrimaryMsgLbl
        {
            set { SetValue(PrimaryMsgLblProperty, value); }
            get { return (string)GetValue(PrimaryMsgLblProperty); }
        }


        public static readonly BindableProperty SecondaryMsgLblProperty =
         BindableProperty.Create("SecondaryMsgLbl", typeof(string),
              typeof(AlertView), string.Empty, BindingMode.TwoWay);
        public string SecondaryMsgLbl
        {
            set { SetValue(SecondaryMsgLblProperty, value); }
            get { return (string)GetValue(SecondaryMsgLblProperty); }
        }

        public static readonly BindableProperty OkBtnCommandProperty =
         BindableProperty.Create("OkBtnCommand", typeof(ICommand),
              typeof(AlertView), default(ICommand), BindingMode.TwoWay);
        public ICommand OkBtnCommand
        {
            set { SetValue(OkBtnCommandProperty, value); }
            get { return (ICommand)GetValue(OkBtnCommandProperty); }
        }


        public static readonly BindableProperty CancelBtnCommandProperty =
         BindableProperty.Create("CancelBtnCommand", typeof(ICommand),
              typeof(AlertView), default(ICommand), BindingMode.TwoWay);
        public ICommand CancelBtnCommand
        {
            set { SetValue(CancelBtnCommandProperty, value); }
            get { return (ICommand)GetValue(CancelBtnCommandProperty); }
        }

        public static readonly BindableProperty OkBtnTextProperty =
         BindableProperty.Create("OkBtnText", typeof(string),
              typeof(AlertView), string.Empty, BindingMode.TwoWay);
        public string OkBtnText
        {
            set { SetValue(OkBtnTextProperty, value); }
            get { return (string)GetValue(OkBtnTextProperty); }
        }


        public static readonly BindableProperty CancelBtnTextProperty =
         BindableProperty.Create("CancelBtnText", typeof(string),
              typeof(AlertView), string.Empty, BindingMode.TwoWay);
        public string CancelBtnText
        {
            set { SetValue(CancelBtnTextProperty, value); }
            get { return (string)GetValue(CancelBtnTextProperty); }
        }
        public AlertView()
        {
            // This builds the child elements from the compiled XAML, so none of them exist until
            // it has run.
            InitializeComponent();
        }
    }

}
