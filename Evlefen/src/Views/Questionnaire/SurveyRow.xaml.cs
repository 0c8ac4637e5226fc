/*
 * List row cell for a Xamarin.Forms list, with its layout built from XAML.
 */
using Evlefen.BusinessObjects.Model.CheckIn;
using Xamarin.Forms;

namespace Evlefen.Views.Questionnaire
{
    public partial class SurveyRow : ViewCell
    {
        public SurveyRow()
        {
            // Builds the cell's content from its XAML.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // Lets the base cell run its own binding-context handling first.
            base.OnBindingContextChanged();

            if (this.BindingContext is SectionQuestion Question)
            {
            }
        }
    }
}
