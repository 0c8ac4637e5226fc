/*
 * Backs a tappable category tile whose icon, caption, border colour and tap command are bindable
 * properties that the XAML layout reads through bindings. The constructor builds the layout and
 * points those bindings at the tile itself, so a tap passes the tile to the command.
 */
using FFImageLoading.Svg.Forms;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;




namespace Evlefen.Views.SupplementCategoriesPopup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoryView : ContentView
    {

        #region Bindable Property
        /// <summary>
        /// All four properties default to two-way binding, so a value set on the tile can flow back
        /// to a bound source.
        /// </summary>
        public static readonly BindableProperty CategoryNameProperty = BindableProperty.Create(propertyName: nameof(CategoryName),
returnType: typeof(string),
declaringType: typeof(CategoryView),
defaultValue: string.Empty,
defaultBindingMode: BindingMode.TwoWay);


        public static readonly BindableProperty CategoryImageProperty = BindableProperty.Create(propertyName: nameof(CategoryImage),
returnType: typeof(string),
declaringType: typeof(CategoryView),
defaultValue: string.Empty,
defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty CategoryClickedProperty = BindableProperty.Create(propertyName: nameof(CategoryClicked),
returnType: typeof(ICommand),
declaringType: typeof(CategoryView),
defaultValue: null,
defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Transparent by default, so the frame shows no visible border until a colour is bound.
        /// </summary>
        public static readonly BindableProperty CategoryBorderColorProperty = BindableProperty.Create(propertyName: nameof(CategoryBorderColor),
returnType: typeof(Color),
declaringType: typeof(CategoryView),
defaultValue: Color.Transparent,
defaultBindingMode: BindingMode.TwoWay);
        #endregion
        #region Control Parameter
        public string CategoryName
        {
            get { return (string)GetValue(CategoryNameProperty); }
            set { SetValue(CategoryNameProperty, value); }
        }

        public string CategoryImage
        {
            get { return (string)GetValue(CategoryImageProperty); }
            set { SetValue(CategoryImageProperty, value); }
        }

        public ICommand CategoryClicked
        {
            get { return (ICommand)GetValue(CategoryClickedProperty); }
            set { SetValue(CategoryClickedProperty, value); }
        }

        public Color CategoryBorderColor
        {
            get { return (Color)GetValue(CategoryBorderColorProperty); }
            set { SetValue(CategoryBorderColorProperty, value); }
        }

        #endregion

        public CategoryView()
        {
            // The binding context goes on the inner StackLayout, not on the view, so the tile
            // keeps its parent's context for outside bindings while the layout resolves against
            // this tile.
            InitializeComponent();
            (Content as StackLayout).BindingContext = this;
        }
    }


}
