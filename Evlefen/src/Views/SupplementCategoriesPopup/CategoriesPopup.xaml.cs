/*
 * Shows supplement categories from a response as a four-column grid of tappable category tiles on
 * a modal page. The constructor builds the view model, binds it, then fills the grid. Tapping a
 * tile highlights it, broadcasts the category name through MessagingCenter under
 * "SupplementsFilterCriteria", and closes the modal. Errors in building or tapping are reported to
 * App Center rather than thrown.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects.Model.AddToPack;
using Evlefen.ViewModels.SupplementCategoriesPopup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.Helpers;
using System.Collections.Generic;

namespace Evlefen.Views.SupplementCategoriesPopup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoriesPopup : BaseContentPage
    {
        readonly CategoriesPopupViewModel categoriesPopupViewModel;

        public CategoriesPopup(SupplementCategoriesResponse supplementCategoriesResponse)
        {
            InitializeComponent();
            categoriesPopupViewModel = new CategoriesPopupViewModel(Navigation, this, supplementCategoriesResponse);
            BindingContext = categoriesPopupViewModel;
            SetupCategoriesGrid(supplementCategoriesResponse);
        }

        private void SetupCategoriesGrid(SupplementCategoriesResponse supplementCategoriesResponse)
        {
            try
            {
                double totalColumnCount = 4;
                var totalCategories = supplementCategoriesResponse.Categories.Count;
                // Dividing the int count by the double column count keeps the fraction, so Ceiling
                // adds a partial last row: 10 categories give ceil(2.5) = 3 rows, the last holding
                // 2 tiles.
                double rowCount = Math.Ceiling(totalCategories / totalColumnCount);
                int categoryIndex = 0;
                for (int row = 0; row < rowCount; row++)
                {
                    for (int column = 0; column < totalColumnCount; column++)
                    {
                        // Stops the partial last row once the categories run out; on an empty list
                        // rowCount is 0 and no tile is made.
                        if (categoryIndex >= totalCategories)
                            break;

                        // A null category entry still gets a tile, with a null name and image.
                        CategoryView categoryView = new CategoryView()
                        {
                            CategoryName = supplementCategoriesResponse.Categories[categoryIndex]?.CategoryName,
                            CategoryImage = supplementCategoriesResponse.Categories[categoryIndex]?.ImagePath,
                            CategoryClicked = new Command((obj) => ExecuteCategoryClicked(obj))
                        };
                        categoryIndex++;
                        // Tiles fill left to right, then top to bottom.
                        CategoriesGridView.Children.Add(categoryView, column, row);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure, such as a null Categories list, is logged and leaves the grid partly
                // or wholly empty.
                Crashes.TrackError(exc, new Dictionary<string, string> {
                    { "Filename", "CategoriesPopup.xaml.cs" },
                    { "Where", "SetupCategoriesGrid()" }
                });
            }
        }

        void ExecuteCategoryClicked(object obj)
        {
            try
            {
                // The command parameter is taken to be the tapped tile; any other object throws
                // here and is logged.
                var categoryView = (CategoryView)obj;
                categoryView.CategoryBorderColor = (Color)Application.Current.Resources["NavyBlue"];
                MessagingCenter.Send(categoryView.CategoryName, "SupplementsFilterCriteria");
                // The pop is not awaited, so the message above is sent before the page closes.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "CategoriesPopup.xaml.cs" },
                    { "Where", "ExecuteCategoryClicked()" }
                });
            }
        }
    }
}
